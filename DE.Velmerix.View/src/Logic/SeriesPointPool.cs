/*
 * Keeps a process-wide stock of chart SeriesPoint objects in two linked lists, one for points
 * ready to hand out and one for handed-out points. InitializePool fills the stock. GetObject takes
 * points from its front, and releasing resets a point's X and Y to NaN and appends it to the
 * stock's end for reuse.
 */
namespace DE.Velmerix.View.Logic
{
    using System;
    using System.Collections.Generic;
    using Arction.LightningChartUltimate;

    public static class SeriesPointPool
    {
        private static readonly LinkedList<SeriesPoint> availableObjects = new LinkedList<SeriesPoint>();
        private static readonly LinkedList<SeriesPoint> inUseObjects = new LinkedList<SeriesPoint>();

        public static void InitializePool(int count)
        {
            // A count of zero or less adds nothing; each call adds to whatever the stock already
            // holds.
            for (int i = 1; i <= count; i++)
            {
                availableObjects.AddLast(new SeriesPoint());
            }
        }

        public static SeriesPoint GetObject()
        {
            if (availableObjects.Count > 0)
            {
                SeriesPoint seriesPoint = availableObjects.First.Value;
                inUseObjects.AddLast(seriesPoint);
                availableObjects.RemoveFirst();

                return seriesPoint;
            }

            // When the stock is empty, a new point is created and tracked as in use, so the pool
            // grows past its initial size.
            SeriesPoint sp = new SeriesPoint();
            inUseObjects.AddLast(sp);

            return sp;
        }

        public static void ReleaseObjects(SeriesPoint[] seriesPoints)
        {
            foreach (var seriesPoint in seriesPoints)
            {
                ReleaseObject(seriesPoint);
            }
        }

        public static void ReleaseObject(SeriesPoint seriesPoint)
        {
            var availableObject = CleanUp(seriesPoint);
            availableObjects.AddLast(availableObject);
            inUseObjects.RemoveFirst();
        }

        private static SeriesPoint CleanUp(SeriesPoint seriesPoint)
        {
            // X and Y are set to NaN so a reused point carries no coordinates from its last use.
            seriesPoint.X = Double.NaN;
            seriesPoint.Y = Double.NaN;

            return seriesPoint;
        }
    }
}
