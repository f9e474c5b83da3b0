using System;
using System.ComponentModel;
using System.Diagnostics;

using Genea.Tools.Logging;

namespace Genea.Tools.Help
{
	/// <summary>
	/// Opens pages of the online documentation in the user's browser.
	/// </summary>
	public static class HelpLauncher
	{
		/// <summary>
		/// Page is a file of the documentation, for example a HelpPages entry; "" opens the start page.
		/// </summary>
		public static void OpenPage( string Page )
		{
			System.Diagnostics.Process process = new System.Diagnostics.Process();
			process.StartInfo.FileName = String.Format( "{0}/{1}", LibGuiMessages.DocumentationWebsiteBase, Page );
			process.StartInfo.Verb = "open";
			Trace.WriteLine( String.Format( LogMessages.OpeningHelpPage, process.StartInfo.FileName ) );
			try
			{
				Start( process );
			}
			catch( Win32Exception e )
			{
				// Without a browser the help is simply not shown.
				Trace.WriteLine( e );
			}
		}

		/// <summary>
		/// Starts a process with the shell verb "open". Mono 6.8 hands no URL to the desktop's
		/// opener itself, so on Unix a failed start is passed to xdg-open.
		/// </summary>
		public static void Start( System.Diagnostics.Process Process )
		{
			try
			{
				Process.Start();
			}
			catch( Win32Exception ) when( Environment.OSVersion.Platform == PlatformID.Unix )
			{
				System.Diagnostics.Process.Start( "xdg-open", "\"" + Process.StartInfo.FileName + "\"" );
			}
		}
	}
}
