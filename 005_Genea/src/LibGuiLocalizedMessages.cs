/*
 * Exposes three strings from LibGuiMessages as read-only static properties, and each access reads
 * the underlying value again.
 */
namespace Genea
{
	public static class LibGuiLocalizedMessages
	{
		public static string ReleaseWebsiteBase
		{
			get { return LibGuiMessages.ReleaseWebsiteBase; }
		}
		
		public static string MailinglistUser
		{
			get { return LibGuiMessages.MailinglistUser; }
		}
		
		public static string ErrorReportFile
		{
			get { return LibGuiMessages.ErrorReportFile; }
		}
	}
}
