using System;
using System.Text;

namespace DE.Velmerix.View.Logic
{
	/// <summary>
	/// Helper for the time axe labels.
	/// </summary>
	public static class TimeLabelGenerator
	{
		/// <summary>
		/// Hour seconds.
		/// </summary>
		public const int HourTotalSeconds = 3600;

		/// <summary>
		/// Minute seconds.
		/// </summary>
		public const int MinuteTotalSeconds = 60;

		/// <summary>
		/// TIme delimiter.
		/// </summary>
		public const string Delimiter = ":";

		/// <summary>
		/// Decimal format string.
		/// </summary>
		public const string DecimalFormatString = "D2";
		/// <summary>
		/// Shared builder, so GetTimeLabelBySeconds must not run on two threads at once.
		/// </summary>
		private static readonly StringBuilder stringBuilder = new ();

		/// <summary>
		/// Returns a string with the passed totalSeconds. The format contains of hh:mm:ss.
		/// </summary>
		/// <param name="totalSeconds">Total seconds of measurement.</param>
		/// <returns>Time label.</returns>
		public static string GetTimeLabelBySeconds(int totalSeconds)
		{
			// Hours are not wrapped at 24; for example 90061 s gives "25:01:01", and 3725 s gives
			// "01:02:05".
			int hours = totalSeconds / HourTotalSeconds;
			totalSeconds -= hours * HourTotalSeconds;
			int minutes = totalSeconds / MinuteTotalSeconds;
			totalSeconds -= minutes * MinuteTotalSeconds;
			// Negative input gives negative parts, such as -61 s giving "00:-01:-01".
			int seconds = totalSeconds;
			stringBuilder.Clear();
			stringBuilder.Append(hours.ToString(DecimalFormatString));
			stringBuilder.Append(Delimiter);
			stringBuilder.Append(minutes.ToString(DecimalFormatString));
			stringBuilder.Append(Delimiter);
			stringBuilder.Append(seconds.ToString(DecimalFormatString));
			return stringBuilder.ToString();
		}
	}
}
