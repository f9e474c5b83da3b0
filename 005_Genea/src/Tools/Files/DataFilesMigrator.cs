/*
 * Moves the per-user data directory from its old location to the new one, returning false when
 * there is nothing to move and throwing IOException when the target already exists.
 */
using System.IO;

namespace Genea.Tools.Files
{
	public static class DataFilesMigrator
	{
		public static bool MigrateDataFiles()
		{
			if( !Filenames.OldDataDirectory.Exists )
			{
				return false;
			}
			if( Filenames.DataDirectory.Exists )
			{
				throw new IOException( string.Format( LibGuiMessages.NewDataDirectoryExists, Filenames.DataDirectory.FullName ) );
			}
			Filenames.OldDataDirectory.MoveTo( Filenames.DataDirectory.FullName );
			return true;
		}
	}
}
