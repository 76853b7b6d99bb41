/*
 * Turns the periodic, session and automatic-time user settings into DownloadOptions flags, and
 * Settings is always included. With only GetPeriodic set, the result is Periodic | Settings.
 */
using MELVATIA.StellarSeries;

namespace Elronex.Link.Configuration
{
    static class DownloadSettings
    {
		public static DownloadOptions GetDownloadSettings()
		{
			DownloadOptions options = 0;

			if( Properties.Settings.Default.GetPeriodic )
			{
				options |= DownloadOptions.Periodic;
			}
			if( Properties.Settings.Default.GetSession )
			{
				options |= DownloadOptions.Session;
			}
			if( Properties.Settings.Default.AutomaticTimeUpdate )
			{
				options |= DownloadOptions.SetTime;
			}

		    options |= DownloadOptions.Settings;

		    return options;
		}        
    }
}
