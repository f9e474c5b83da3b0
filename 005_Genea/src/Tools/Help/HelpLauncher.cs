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
				process.Start();
			}
			catch( Win32Exception e )
			{
				// Without a browser the help is simply not shown.
				Trace.WriteLine( e );
			}
		}
	}
}
