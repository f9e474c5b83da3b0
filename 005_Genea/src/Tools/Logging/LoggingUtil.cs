/*
 * Sends Trace output to a numbered log file in the data directory and keeps the logs of earlier
 * runs by shifting their numbers up by one. InititializeLogging must run once before
 * ShutdownLogging, and a second call throws. DeleteOldLogFiles trims logs beyond a given count.
 */
using System;
using System.Diagnostics;
using System.IO;

using Genea.Tools.Files;

namespace Genea.Tools.Logging
{
	public static class LoggingUtil
	{
		private static TraceListener logger;
		
		public static void InititializeLogging()
		{
			if( logger != null )
			{
				throw new InvalidOperationException( "Logging already initialized" );
			}
			
			if( !Directory.Exists( Path.GetDirectoryName( Filenames.LogFileBaseName ) ) )
			{
				Directory.CreateDirectory( Path.GetDirectoryName( Filenames.LogFileBaseName ) );
			}
			else
			{
				moveOldLogFiles();
			}
			
			// Others may read the current log while it is written, e.g. to copy it for an error report.
			Stream stream = new FileStream( Filenames.GetLogFile( 0 ), FileMode.Create, FileAccess.Write, FileShare.Read );
			logger = new TextWriterTraceListener( stream, "General Log" );
			Trace.Listeners.Add( logger );
		}
		
		private static void moveOldLogFiles()
		{
			int emptyLog = 0;
			// Finds the first unused number, so any files after a gap in the numbering are not
			// shifted.
			for( int i = 0; i < int.MaxValue; i++ )
			{
				string logFile = Filenames.GetLogFile( i );
				if( !File.Exists( logFile ) )
				{
					emptyLog = i;
					break;
				}
			}
			// Renames from the highest number down so no move lands on a file still in place: with
			// logs 0 and 1, log 1 becomes 2, then 0 becomes 1, which frees 0 for the new log.
			for( int i = emptyLog - 1; i >= 0; i-- )
			{
				string from = Filenames.GetLogFile( i );
				string to = Filenames.GetLogFile( i + 1 );
				File.Move( from, to );
			}
		}
		
		public static void DeleteOldLogFiles( int MaxNumber )
		{
			Trace.WriteLine( string.Format( LogMessages.DeletingLogFiles, MaxNumber ) );
			// Deletes upward from MaxNumber until the first missing number, so MaxNumber 5 keeps
			// logs 0 to 4.
			for( int i = MaxNumber; i < int.MaxValue; i++ )
			{
				string logFile = Filenames.GetLogFile( i );
				if( !File.Exists( logFile ) )
				{
					break;
				}
				
				File.Delete( logFile );
			}
		}
		
		public static void ShutdownLogging()
		{
			if( logger == null )
			{
				throw new InvalidOperationException( "Logger has already been shutdown" );
			}
			
			Trace.Flush();
			logger.Close();
		}
	}
}
