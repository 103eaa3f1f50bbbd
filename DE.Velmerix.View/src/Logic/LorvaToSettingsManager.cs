/*
 * Moves display and printout options between a settings object and the application's persisted
 * user settings, and also supplies a set of defaults. Each field passes through a getter whose
 * flag chooses between a hard-coded default and the stored value, so loading and resetting share
 * one path per field. Loading and saving log failures instead of throwing. Defaults are built
 * outside any try, so exceptions from the directory lookup reach the caller. The PDF folder getter
 * can create directories and writes into the stored settings as a side effect.
 */
using DE.Velmerix.View.Common;
using DE.Velmerix.View.Configuration;
using DE.Velmerix.View.Data;
using DE.Velmerix.View.Properties;
using DE.Velmerix.View.Utilities;

using log4net;

using System;
using System.IO;
using System.Reflection;

namespace DE.Velmerix.View.Logic
{
	/// <summary>
	/// Maps LorvaToSettings to the user settings and supplies default values.
	/// </summary>
	public sealed class LorvaToSettingsManager : Singleton<LorvaToSettingsManager>
	{
		/// <summary>
		/// Read from the resources once, when the type is initialised. Because it is a public,
		/// non-readonly static, other code can replace it, and GetDocumentTitle then returns the
		/// replacement.
		/// </summary>
		public static string DefaultDocumentTitle = Resources.Config_Protocol;
		private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()!.DeclaringType);

		public LorvaToSettings GetLorvaToSettings()
		{
			LorvaToSettings lorvatoSettings = new ();

			try
			{
				Logger.Debug("Trying to load 'LorvaToSettings' from user settings!");
				lorvatoSettings.ScrollMode = GetScrollMode(false);
				lorvatoSettings.TimeInterval = GetTimeInterval(false);
				lorvatoSettings.TimeMode = GetTimeMode(false);
				lorvatoSettings.ShowDigitalDisplay = GetShowDigitalDisplay(false);
				lorvatoSettings.ShowLegend = GetShowLegend(false);
				lorvatoSettings.DocumentTitle = GetDocumentTitle(false);
				lorvatoSettings.DocumentEditor = GetDocumentEditor(false);
				lorvatoSettings.CompanyImageFileName = GetCompanyImageFileName(false);
				lorvatoSettings.PDFDirectory = GetPDFDirectory(false);
				Logger.Debug("Loading 'LorvaToSettings' from settings succeeded!");
			}
			catch (Exception ex)
			{
				// If a getter throws, the fields after it keep the values of a freshly constructed
				// settings object instead of stored ones.
				Logger.Error("Loading 'LorvaToSettings' failed!", ex);
			}

			return lorvatoSettings;
		}

		public void SaveLorvaToSettings(LorvaToSettings lorvatoSettings)
		{
			try
			{
				Logger.Debug("Trying to save 'LorvaToSettings' in user settings!");
				Settings.Default.ScrollMode = lorvatoSettings.ScrollMode;
				Settings.Default.TimeInterval = lorvatoSettings.TimeInterval;
				Settings.Default.TimeMode = lorvatoSettings.TimeMode;
				Settings.Default.ShowDigitalDisplay = lorvatoSettings.ShowDigitalDisplay;
				Settings.Default.ShowLegend = lorvatoSettings.ShowLegend;
				Settings.Default.DocumentTitle = lorvatoSettings.DocumentTitle;
				Settings.Default.DocumentEditor = lorvatoSettings.DocumentEditor;
				Settings.Default.CompanyImageFileName = lorvatoSettings.CompanyImageFileName;
				Settings.Default.PDFDirectory = lorvatoSettings.PDFDirectory;
				// The assignments above only change the in-memory settings, and nothing is
				// persisted until Save. A failure here is logged and not rethrown.
				Settings.Default.Save();
				Logger.Debug("Saving 'LorvaToSettings' in user settings succeeded!");
			}
			catch (Exception ex)
			{
				Logger.Error("'LorvaToSettings'can not be saved!", ex);
			}
		}

		public LorvaToSettings GetLorvaToDefaultSettings()
		{
			return new LorvaToSettings
			{
				ScrollMode = GetScrollMode(true),
				TimeInterval = GetTimeInterval(true),
				TimeMode = GetTimeMode(true),
				ShowDigitalDisplay = GetShowDigitalDisplay(true),
				ShowLegend = GetShowLegend(true),
				DocumentTitle = GetDocumentTitle(true),
				DocumentEditor = GetDocumentEditor(true),
				CompanyImageFileName = GetCompanyImageFileName(true),
				PDFDirectory = GetPDFDirectory(true)
			};
		}

		private static ScrollModeType GetScrollMode(bool returnDefaultValue)
		{
			return returnDefaultValue ? ScrollModeType.Sweeping : Settings.Default.ScrollMode;
		}

		private static TimeIntervalType GetTimeInterval(bool returnDefaultValue)
		{
			return returnDefaultValue ? TimeIntervalType.TimeInterVal_10s : Settings.Default.TimeInterval;
		}

		private static TimeModeType GetTimeMode(bool returnDefaultValue)
		{
			return returnDefaultValue ? TimeModeType.Absolute : Settings.Default.TimeMode;
		}

		private static bool GetShowDigitalDisplay(bool returnDefaultValue)
		{
			// In default mode the result is true; otherwise the stored flag is returned unchanged.
			// GetShowLegend follows the same rule.
			return returnDefaultValue || Settings.Default.ShowDigitalDisplay;
		}

		private static bool GetShowLegend(bool returnDefaultValue)
		{
			return returnDefaultValue || Settings.Default.ShowLegend;
		}

		private static string GetDocumentTitle(bool returnDefaultValue)
		{
			// Parsed as (returnDefaultValue || title == string.Empty) ? default : stored. Only an
			// empty string falls back to the default; a null stored title is returned as null.
			return returnDefaultValue || Settings.Default.DocumentTitle == string.Empty ? DefaultDocumentTitle : Settings.Default.DocumentTitle;
		}

		private static string GetDocumentEditor(bool returnDefaultValue)
		{
			// An empty stored editor yields the login name in both modes, so the default is always
			// the current user name, and the flag only matters when a non-empty name is stored.
			if (Settings.Default.DocumentEditor == string.Empty)
			{
				return Environment.UserName;
			}

			return returnDefaultValue ? Environment.UserName : Settings.Default.DocumentEditor;
		}

		private static string GetCompanyImageFileName(bool returnDefaultValue)
		{
			return returnDefaultValue ? string.Empty : Settings.Default.CompanyImageFileName;
		}

		private static string GetPDFDirectory(bool returnDefaultValue)
		{
			if (Settings.Default.PDFDirectory == string.Empty)
			{
				// Writes the computed folder into the in-memory settings so the next save persists
				// it, even when only the default was requested.
				Settings.Default.PDFDirectory = GetDefaultPDFDirectory();
			}

			// In default mode GetDefaultPDFDirectory runs again, so with an empty stored value it
			// is called twice.
			return returnDefaultValue ? GetDefaultPDFDirectory() : Settings.Default.PDFDirectory;
		}

		/// <summary>
		/// Uses LorvaToPDF below the configuration directory, or below the Documents folder if that
		/// directory is not writable, and creates the folder when it is missing.
		/// </summary>
		private static string GetDefaultPDFDirectory()
		{
			DirectoryInfo applicationDirectoryInfo = Singleton<MeasurementConfigurationFileManager>.Instance.GetConfigurationDirectory();
			DirectoryInfo pdfDirectoryInfo = new DirectoryInfo(Path.Combine(applicationDirectoryInfo.FullName, "LorvaToPDF"));

			if (!FileDirectoryHelper.CheckDirectoryWriteAccess(applicationDirectoryInfo.FullName))
			{
				pdfDirectoryInfo = new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "LorvaToPDF"));
			}

			if (!pdfDirectoryInfo.Exists)
			{
				pdfDirectoryInfo.Create();
			}

			return pdfDirectoryInfo.FullName;
		}
	}
}
