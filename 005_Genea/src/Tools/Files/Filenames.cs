/*
 * Builds every path the program uses. Per-user data files (settings, database, logs and backups)
 * sit under a Genea folder in the application-data folder, and icons and helper files sit under
 * the application directory given to the constructor. Two user-chosen locations are read from and
 * written to the Settings object, with a default when no value is stored. Static members need no
 * instance, while the instance members need the constructor's directory and Settings.
 */
using System;
using System.IO;

using Genea.Tools.Settings;

namespace Genea.Tools.Files
{
	public class Filenames
	{
		private string applicationDirectory;
		private Settings.Settings settings;
		
		public Filenames(string ApplicationDirectory, Settings.Settings Settings)
		{
			applicationDirectory = ApplicationDirectory;
			settings = Settings;
		}

		public string FamilyTreeImageLocation
		{
			// Falls back to the user's Pictures folder when the setting node is absent, and a
			// write goes through PutSetting, which saves the settings file at once.
			get { return settings.GetSetting( SettingsPaths.FamilyTreeImageLocation, DefaultFamilyTreeImageLocation ); }
			set { settings.PutSetting( SettingsPaths.FamilyTreeImageLocation, value ); }
		}
		
		public static string DefaultFamilyTreeImageLocation
		{
			get { return Environment.GetFolderPath( Environment.SpecialFolder.MyPictures ); }
		}
		
		public static string DefaultGedcomFileLocation
		{
			get
			{ 
				// Default folder for GEDCOM files, a subfolder of the user's documents folder
				// whose name comes from LibGuiMessages.
				return Path.Combine( 
					Environment.GetFolderPath( Environment.SpecialFolder.Personal ), 
					LibGuiMessages.GedcomFilesDirectoryName );
			}
		}
		
		public string GedcomFileLocation
		{
			// Returns DefaultGedcomFileLocation while no value is stored, and the setter saves the
			// settings file immediately.
			get { return settings.GetSetting( SettingsPaths.GedcomFilesDirectory, DefaultGedcomFileLocation ); }
			set { settings.PutSetting( SettingsPaths.GedcomFilesDirectory, value ); }
		}
		
		public static string LogFileBaseName
		{
			get { return Path.Combine( DataDirectory.FullName, "genea.log" ); }
		}
		
		private static string LogFileFormat
		{
			// Yields numbered log names, so GetLogFile(0) is genea.log.0, the current log, and
			// GetLogFile(3) is genea.log.3; the plain genea.log name itself is never produced
			// here.
			get { return LogFileBaseName + ".{0}"; }
		}
		
		public static string GetLogFile( int Number )
		{
			return string.Format( LogFileFormat, Number );
		}
				
		public string ApplicationDirectory
		{
			get { return applicationDirectory; }
		}
		
		public string LicenseFilename
		{
			get { return Path.Combine( ApplicationDirectory, "LICENSE.txt" ); }
		}
		
		public string IconMaleFilename
		{
			get { return Path.Combine( ApplicationDirectory, "gender-male.png" ); }
		}
		
		public string IconFemaleFilename
		{
			get { return Path.Combine( ApplicationDirectory, "gender-female.png" ); }
		}
		
		public string IconGenderUnknownFilename
		{
			get { return Path.Combine( ApplicationDirectory, "gender-unknown.png" ); }
		}		
				
		public string IconMarriageFilename
		{
			get { return Path.Combine( ApplicationDirectory, "eheringe.png" ); }
		}

		public string IconPartnershipUnmarriedFilename
		{
			get { return Path.Combine( ApplicationDirectory, "partnerschaft.png" ); }
		}

		public string DatabaseMigratorFilename
		{
			get { return Path.Combine( ApplicationDirectory, "DatabaseMigrator.exe" ); }
		}
		
		public static DirectoryInfo DataDirectory
		{
			// A new DirectoryInfo is created on every access, so Exists and FullName are read
			// fresh each time rather than kept from an earlier call.
			get { return new DirectoryInfo( Path.Combine(
				                                Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ),
				                                "Genea" ) ); }
		}

		public static DirectoryInfo OldDataDirectory
		{
			// The same Genea folder name, but under the documents folder, and DataFilesMigrator
			// moves it to DataDirectory.
			get { return new DirectoryInfo( Path.Combine( 
				                                Environment.GetFolderPath( Environment.SpecialFolder.Personal ), 
				                                "Genea" ) ); }
		}
		
		public static FileInfo SettingsFile
		{
			get { return new FileInfo( Path.Combine( DataDirectory.FullName, "genea.conf" ) ); }
		}

		public static FileInfo DefaultDatabaseFile
		{
			get { return new FileInfo( Path.Combine( DataDirectory.FullName, "genea.fdb" ) ); }
		}
		
		public static DirectoryInfo BackupDirectory
		{
			get { return new DirectoryInfo( Path.Combine( DataDirectory.FullName, "Backups" ) ); }
		}
	}
}
