using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Genea_Backup
{
	[DebuggerNonUserCode]
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	internal class HelpPages
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal HelpPages()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					ResourceManager temp = new ResourceManager("Genea_Backup.HelpPages", typeof(HelpPages).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string CreateBackup
		{
			get { return ResourceManager.GetString("CreateBackup", resourceCulture); }
		}

		internal static string RestoreBackup
		{
			get { return ResourceManager.GetString("RestoreBackup", resourceCulture); }
		}

		internal static string SettingsfileNeededForBackup
		{
			get { return ResourceManager.GetString("SettingsfileNeededForBackup", resourceCulture); }
		}
	}
}
