/*
 * Holds four header strings describing the approved system and the application that produced a
 * GEDCOM file; every string starts out null.
 */
namespace Genea.ImExport.GEDCOM
{
	public struct GedcomHeaderInformation
	{
		/// <summary>
		/// A default-constructed value, so all four strings are null; as a struct it is returned by
		/// copy, and setting properties on what EmptyHeaderInformation returns never changes this
		/// field.
		/// </summary>
		private static readonly GedcomHeaderInformation emptyHeaderInformation = new GedcomHeaderInformation();
		
		private string approvedSystemId;
		private string applicationName;
		private string applicationVendor;
		private string applicationVersionNumber;

		public static GedcomHeaderInformation EmptyHeaderInformation
		{
			get { return emptyHeaderInformation; }
		}

		public string ApprovedSystemId
		{
			get { return approvedSystemId; }
			set { approvedSystemId = value; }
		}

		public string ApplicationName
		{
			get { return applicationName; }
			set { applicationName = value; }
		}

		public string ApplicationVendor
		{
			get { return applicationVendor; }
			set { applicationVendor = value; }
		}

		public string ApplicationVersionNumber
		{
			get { return applicationVersionNumber; }
			set { applicationVersionNumber = value; }
		}
	}
}
