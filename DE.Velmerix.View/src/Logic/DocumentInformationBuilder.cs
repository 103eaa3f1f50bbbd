using DE.Velmerix.View.Data;
using DE.Velmerix.View.PDF.Data;
using DE.Velmerix.View.Properties;

using log4net;

using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;

namespace DE.Velmerix.View.Logic
{
	public static class DocumentInformationBuilder
	{
		private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod()!.DeclaringType);

		public const string CompanyName = "VELMERIX GmbH Musterstadt";
		/// <summary>
		/// Shared by every GetCopyRight call, so it is cleared before each use.
		/// </summary>
		private static readonly StringBuilder stringBuilder = new ();

		public const string CompanyURL = "http://www.velmerix.example";
		public const char CopyrightCharacter = '©';
		public const char Space = ' ';
		public const string Creator = "LorvaTo";
		public const string Subject = "Automatically generated diagram printout by LorvaTo";
		public const string Keywords = "Supported devices: ADMM, ADScan, CNTMM, DualScan, HV_THMM, LambdaCAN, NOxCAN, PTMM, ThermoScan, STGMM";

		public static DocumentInformation BuildDocumentInformation(LorvaToSettings lorvaToSettings)
		{
			return new DocumentInformation()
			{
				ApplicationImage = GetApplicationImage(),
				Author = lorvaToSettings.DocumentEditor,
				CompanyImage = GetCompanyImage(lorvaToSettings.CompanyImageFileName),
				CompanyURL = CompanyURL,
				CopyRight = GetCopyRight(),
				Creator = Creator,
				Keywords = Keywords,
				Subject = Subject,
				Title = lorvaToSettings.DocumentTitle,
				Version = GetVersion()
			};
		}

		private static string GetVersion()
		{
			return Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		/// <summary>
		/// A null or empty name, or a path to a file that does not exist, returns the embedded icon
		/// without logging. A file that exists but cannot be loaded as a bitmap is logged, and the
		/// embedded icon is returned because the assignment never took place.
		/// </summary>
		private static Image GetCompanyImage(string companyImageFileName)
		{
			Bitmap velmerixIcon = Resources.icon_velmerix;
			try
			{
				if (string.IsNullOrEmpty(companyImageFileName))
				{
					return velmerixIcon;
				}

				if (new FileInfo(companyImageFileName).Exists)
				{
					velmerixIcon = new (companyImageFileName);
				}
			}
			catch (Exception ex)
			{
				Logger.Error("The user defined company image could not be loaded!", ex);
			}

			return velmerixIcon;
		}

		private static Image GetApplicationImage()
		{
			return Resources.icon_lorvato;
		}

		/// <summary>
		/// Builds "© &lt;current year&gt; &lt;CompanyName&gt;", for example "© 2030 VELMERIX GmbH
		/// Musterstadt" when the year is 2030.
		/// </summary>
		private static string GetCopyRight()
		{
			stringBuilder.Clear();
			stringBuilder.Append(CopyrightCharacter);
			stringBuilder.Append(Space);
			stringBuilder.Append(DateTime.Now.Year);
			stringBuilder.Append(Space);
			stringBuilder.Append(CompanyName);
			return stringBuilder.ToString();
		}
	}
}
