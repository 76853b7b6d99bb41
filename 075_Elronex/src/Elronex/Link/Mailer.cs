/*
 * Static helper holding a support email address and a debug-report method that takes an exception.
 */
using System;

namespace Elronex.Link
{
	/// <summary>
    /// DesktopApp mailer helper
	/// </summary>
	internal static class Mailer
	{
		#region Const

		private const string Email = @"desk.support@vendor.example";

		#endregion

		#region Interface

		public static void MailDebugReport(Exception exc)
		{
		}

		#endregion
	}
}
