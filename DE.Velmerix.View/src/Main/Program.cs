/*
 * Starts the desktop application. It reads the measurement configuration named on the command
 * line, sets the UI culture, registers the measurement system, and then runs the main form with
 * exception logging for the whole application. Startup failures end in a message box.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DE.Velmerix.Library.MeasureDataProvider;
using DE.Velmerix.View.Common;
using DE.Velmerix.View.Configuration;
using DE.Velmerix.View.Logic;
using DE.Velmerix.View.Properties;

using log4net;

namespace DE.Velmerix.View.Main
{
	internal static class Program
	{
		private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()!.DeclaringType);

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		private static void Main(string[] arguments)
		{
			try
			{
				// The first two arguments are required. With fewer, the indexing throws, and the
				// general catch below shows the missing-parameter message and exits with code 1.
				FileInfo measurementConfigFile = new (arguments[0]);
				FileInfo configurationDirectory = new (arguments[1]);
				try
				{
					// A missing third argument or an unknown culture name falls into the catch,
					// which sets en-US.
					string locale = arguments[2];
					Thread.CurrentThread.CurrentUICulture = new (locale);
				}
				catch (Exception ex)
				{
					Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
				}
				// The configuration must be read first, because registration takes the parsed
				// MeasurementConfiguration from the same manager.
				Singleton<MeasurementConfigurationFileManager>.Instance.ReadMeasurementConfiguration(configurationDirectory, measurementConfigFile);

				Singleton<DiagramController>.Instance.RegisterMeasurementSystem(Singleton<MeasurementConfigurationFileManager>.Instance.MeasurementConfiguration);

				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				// Attached before Run. These handlers only log, so the UI keeps running after a
				// UI-thread exception.
				Application.ThreadException += Application_ThreadException;
				AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
				Application.Run(new LorvaToForm());
			}
			catch (MeasureDataProviderErrorException measureDataProviderErrorException)
			{
				string captionStartApplication = Resources.MsgBox_Error_RegisteringMeasurement;
				// Main returns here without calling Environment.Exit, unlike the general catch.
				MessageBox.Show(string.Format(Resources.MsgBox_Error_MeasurementSystemNotRegistered, measureDataProviderErrorException.Error()), captionStartApplication, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception ex)
			{
				Logger.Error("LorvaTo can not be started!", ex);
				string captionStartApplication = Resources.MsgBox_Error_StartingLorvaTo;
				// Any other exception inside the try, including one from constructing the form,
				// shows this missing-parameter message.
				MessageBox.Show(Resources.MsgBox_Error_MissingParameter, captionStartApplication, MessageBoxButtons.OK, MessageBoxIcon.Error);
				Environment.Exit(1);
			}
		}

		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			Logger.Error("Current domain unhandled exception!" + e.ExceptionObject);
		}

		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			Logger.Error("Application thread exception!", e.Exception);
		}
	}
}
