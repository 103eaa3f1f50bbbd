/*
 * Exercises live measurement by starting the DiagramController directly and reading back what the
 * diagrams' charts hold. A DiagramJobTests object serves as the helper, and creating it clears
 * every diagram, so each test starts with an empty container. Points copies a series' point list,
 * and the tests check point counts, value ranges, rising time stamps, how the scroll modes move
 * the axis range, and when a pixel-time ratio is computed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Arction.LightningChartUltimate;
using Arction.LightningChartUltimate.SeriesXY;
using DE.Velmerix.Interfaces.MeasureDataProvider;
using DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes;
using DE.Velmerix.View.Common;
using DE.Velmerix.View.GUI.Controls;
using DE.Velmerix.View.Logic;
using DE.Velmerix.View.Main;
using Xunit;

namespace DE.Velmerix.View.Tests
{
    /// <summary>
    /// Measuring behind the licence check: the stand-in refuses, so the tests start the DiagramController directly.
    /// </summary>
    [Collection("Program")]
    public class LiveMeasurementTests
    {
        private readonly DiagramJobTests jobs;

        public LiveMeasurementTests(ProgramFixture program)
        {
            // Creating the helper runs its reset of all diagrams.
            jobs = new DiagramJobTests(program);
        }

        private static List<SeriesPoint> Points(DiagramControl diagram, int series = 0)
        {
            // ToList makes a copy, so later chart updates cannot change the points a test has
            // already taken.
            return Ui.Run(() => Ui.Property<List<SeriesPoint>>(diagram.Chart.ViewXY.PointLineSeries[series], "Points").ToList());
        }

        [Fact]
        public void StartedControllerMovesTheLinesOfEveryDiagramUntilStop()
        {
            DiagramControl engine = jobs.NewDiagramWith("ECU.Speed", "BCU.WheelSpeed");
            DiagramControl brake = jobs.NewDiagramWith("BCU.Pressure");
            DiagramController controller = Singleton<DiagramController>.Instance;

            Ui.Run(() => controller.Start());
            // About 1.2 s at one value every 10 ms gives close to 120 points, and the range of 50
            // to 130 leaves room for timing.
            Ui.Wait(1200);
            Ui.Run(() => controller.Stop());

            List<SeriesPoint> speed = Points(engine);
            List<SeriesPoint> pressure = Points(brake);
            Assert.InRange(speed.Count, 50, 130);
            Assert.All(speed, point => Assert.InRange(point.Y, 0, 7000));
            Assert.All(Points(engine, 1), point => Assert.InRange(point.Y, 0, 2500));
            Assert.All(pressure, point => Assert.InRange(point.Y, 0, 200));
            // Pairing each point with the next checks that X rises strictly along the series.
            Assert.True(speed.Zip(speed.Skip(1), (a, b) => a.X < b.X).All(rising => rising));
            double now = Ui.Run(() => engine.Chart.ViewXY.XAxes[0].DateTimeToAxisValue(DateTime.Now));
            // The last point lies at most 2 axis units before the present moment.
            Assert.InRange(speed.Last().X, now - 2, now);
            string shown = Ui.Run(() => engine.DynamicDataPanels.Values.First().ValueLabel.Text);
            // The value panel shows the last value rounded to three decimals in invariant
            // formatting, for example 1234.5 as 1234.500.
            Assert.Equal(Math.Round(speed.Last().Y, 3).ToString("f3", CultureInfo.InvariantCulture), shown);

            Ui.Wait(300);
            // A further 300 ms after Stop adds no points, which shows that updates end with Stop.
            Assert.Equal(speed.Count, Points(engine).Count);
        }

        [Fact]
        public void F9DoesNothingWhileStartIsDisabled()
        {
            jobs.NewDiagramWith("ECU.Speed");
            // F9 goes through the form's key handler, but start is disabled, so measuring stays
            // stopped.
            jobs.Handler("customKeysHandler", jobs.Form, new KeyEventArgs(Keys.F9));

            Assert.Equal(MeasuringMode.IsStopped, LorvaToForm.MeasuringMode);
            Assert.False(Singleton<DiagramController>.Instance.IsDiagramControllerStarted);
        }

        [Fact]
        public void ScrollModesMoveTheVisibleRangeWithTheHead()
        {
            DiagramControl diagram = jobs.NewDiagramWith("ECU.Speed");
            Func<ScrollModeType, (double minimum, double maximum, double head)> run = mode => Ui.Run(() =>
            {
                diagram.ScrollMode = mode;
                // The start lies 25 s back and the interval is 10 s. The empty update moves the
                // axis without adding data.
                diagram.SetMeasurementStartValues(DateTime.Now.AddSeconds(-25), 0, TimeIntervalType.TimeInterVal_10s);
                diagram.UpdateDiagram(new Dictionary<int, IList<IEnumerable<MeasurementValue>>>());
                var axis = diagram.Chart.ViewXY.XAxes[0];
                return (axis.Minimum, axis.Maximum, axis.DateTimeToAxisValue(DateTime.Now));
            });

            var scrolling = run(ScrollModeType.Scrolling);
            Assert.InRange(scrolling.head - scrolling.maximum, 0, 0.5);
            // Scrolling keeps a window exactly 10 s wide, checked to six decimal places.
            Assert.Equal(10, scrolling.maximum - scrolling.minimum, 6);

            // Stepping by 20 % of 10 s moves the range on in steps of 2 s.
            var stepping = run(ScrollModeType.Stepping20);
            Assert.InRange(stepping.maximum - stepping.head, 0, 2);

            // Sweeping keeps the previous page while the head sweeps over the next one.
            var sweeping = run(ScrollModeType.Sweeping);
            Assert.InRange(sweeping.head - sweeping.maximum, 0, 10);
        }

        [Fact]
        public void PixelTimeRatioIsAskedForOnlyAboveThePointLimit()
        {
            DiagramControl diagram = jobs.NewDiagramWith();
            ChannelBaseType speed = (ChannelBaseType)jobs.Node("ECU.Speed").Tag;

            // ECU.Speed sends every 10 ms: 10 s hold 1,000 values, 10 min 60,000, above the limit of 20,000.
            Assert.Equal(0U, Ui.Run(() => diagram.CalculatePixelTimeRatio(speed)));
            Ui.Run(() => diagram.TimeInterval = TimeIntervalType.TimeInterVal_600s);
            // At 600 s the channel's value count passes the point limit, so a ratio above zero is
            // returned.
            Assert.True(Ui.Run(() => diagram.CalculatePixelTimeRatio(speed)) > 0);
        }
    }
}
