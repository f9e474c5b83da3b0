using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Genea_Backup
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	[DebuggerNonUserCode]
	internal class Messages
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal Messages()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					ResourceManager temp = new ResourceManager("Genea_Backup.Messages", typeof(Messages).Assembly);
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

		internal static string BackupCreatedSuccessfully
		{
			get { return ResourceManager.GetString("BackupCreatedSuccessfully", resourceCulture); }
		}

		internal static string BackupCreatedSuccessfullyTitle
		{
			get { return ResourceManager.GetString("BackupCreatedSuccessfullyTitle", resourceCulture); }
		}

		internal static string BackupFrom
		{
			get { return ResourceManager.GetString("BackupFrom", resourceCulture); }
		}

		internal static string Database
		{
			get { return ResourceManager.GetString("Database", resourceCulture); }
		}

		internal static string DBStatusClosed
		{
			get { return ResourceManager.GetString("DBStatusClosed", resourceCulture); }
		}

		internal static string DBStatusOpen
		{
			get { return ResourceManager.GetString("DBStatusOpen", resourceCulture); }
		}

		internal static string DocURL
		{
			get { return ResourceManager.GetString("DocURL", resourceCulture); }
		}

		internal static string ExitGeneaFirst
		{
			get { return ResourceManager.GetString("ExitGeneaFirst", resourceCulture); }
		}

		internal static string ExitGeneaFirstTitle
		{
			get { return ResourceManager.GetString("ExitGeneaFirstTitle", resourceCulture); }
		}

		internal static string FileDoesntExist
		{
			get { return ResourceManager.GetString("FileDoesntExist", resourceCulture); }
		}

		internal static string FilterAllFiles
		{
			get { return ResourceManager.GetString("FilterAllFiles", resourceCulture); }
		}

		internal static string FilterGeneaBackup
		{
			get { return ResourceManager.GetString("FilterGeneaBackup", resourceCulture); }
		}

		internal static string LocateSettingsFile
		{
			get { return ResourceManager.GetString("LocateSettingsFile", resourceCulture); }
		}

		internal static string NoEmptyFBDB
		{
			get { return ResourceManager.GetString("NoEmptyFBDB", resourceCulture); }
		}

		internal static string NoEmptyFBDBTitle
		{
			get { return ResourceManager.GetString("NoEmptyFBDBTitle", resourceCulture); }
		}

		internal static string ReallyRestore
		{
			get { return ResourceManager.GetString("ReallyRestore", resourceCulture); }
		}

		internal static string ReallyRestoreTitle
		{
			get { return ResourceManager.GetString("ReallyRestoreTitle", resourceCulture); }
		}

		internal static string SaveBackupLocation
		{
			get { return ResourceManager.GetString("SaveBackupLocation", resourceCulture); }
		}

		internal static string SelectVersion
		{
			get { return ResourceManager.GetString("SelectVersion", resourceCulture); }
		}

		internal static string SelectVersionTitle
		{
			get { return ResourceManager.GetString("SelectVersionTitle", resourceCulture); }
		}

		internal static string SettingsFileDoesntExist
		{
			get { return ResourceManager.GetString("SettingsFileDoesntExist", resourceCulture); }
		}

		internal static string SettingsFileDoesntExistTitle
		{
			get { return ResourceManager.GetString("SettingsFileDoesntExistTitle", resourceCulture); }
		}

		internal static string UninstallModeNote
		{
			get { return ResourceManager.GetString("UninstallModeNote", resourceCulture); }
		}

		internal static string UninstallModeNoteTitle
		{
			get { return ResourceManager.GetString("UninstallModeNoteTitle", resourceCulture); }
		}

		internal static string WhichBackupRestore
		{
			get { return ResourceManager.GetString("WhichBackupRestore", resourceCulture); }
		}
	}
}
