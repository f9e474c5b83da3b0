using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace DatabaseMigrator
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	[DebuggerNonUserCode]
	internal class LogMessages
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal LogMessages()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					ResourceManager temp = new ResourceManager("DatabaseMigrator.LogMessages", typeof(LogMessages).Assembly);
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

		internal static string DBMigratorStarting
		{
			get { return ResourceManager.GetString("DBMigratorStarting", resourceCulture); }
		}

		internal static string FinishedReadingObjects
		{
			get { return ResourceManager.GetString("FinishedReadingObjects", resourceCulture); }
		}

		internal static string ReadImage
		{
			get { return ResourceManager.GetString("ReadImage", resourceCulture); }
		}

		internal static string ReadImageLink
		{
			get { return ResourceManager.GetString("ReadImageLink", resourceCulture); }
		}

		internal static string ReadMarriage
		{
			get { return ResourceManager.GetString("ReadMarriage", resourceCulture); }
		}

		internal static string ReadPerson
		{
			get { return ResourceManager.GetString("ReadPerson", resourceCulture); }
		}

		internal static string ReadTown
		{
			get { return ResourceManager.GetString("ReadTown", resourceCulture); }
		}
	}
}
