// Stand-in for the outside GEDCOM object-model library "GeneaGedcom" that LibGenea's GEDCOM
// import and export are written against (not in the repository, served by no registry). Only the
// types and members LibGenea calls, written from its callers. This file: the record model.
using System.Collections.Generic;

namespace GeneaGedcom
{
	public abstract class GedcomLine
	{
		public string Tag { get; set; }
	}

	/// <summary>A level-0 record; the XRef is kept without the surrounding @.</summary>
	public abstract class Record : GedcomLine
	{
		protected Record(string XRef, string Tag)
		{
			this.XRef = XRef;
			this.Tag = Tag;
		}

		public string XRef { get; }
	}

	public class LineageLinkedGedcom
	{
		public Header Header { get; set; }
		public Trailer Trailer { get; set; }
		public List<Record> Records { get; } = new List<Record>();
	}

	public class Trailer
	{
	}

	public class Header
	{
		public HeadSource HeadSource { get; set; }
		public Language LanguageOfText { get; set; }
	}

	public class HeadSource
	{
		public string ApprovedSystemId { get; set; }
		public string ProductName { get; set; }
		public string VersionNumber { get; set; }
		public Corporation_ Corporation { get; set; }

		public class Corporation_
		{
			public string Name { get; set; }
		}
	}

	public class IndividualRecord : Record
	{
		public IndividualRecord(string XRef) : base(XRef, "INDI") { }

		public List<PersonalName> PersonalNames { get; set; } = new List<PersonalName>();
		public Sex Sex { get; set; }
		public List<IndividualEvent> IndividualEvents { get; set; } = new List<IndividualEvent>();
		public List<IndividualAttribute> Attributes { get; set; } = new List<IndividualAttribute>();
		public List<ChildToFamilyLink> ChildToFamilyLinks { get; set; } = new List<ChildToFamilyLink>();
		public List<SpouseToFamilyLink> SpouseToFamilyLinks { get; set; } = new List<SpouseToFamilyLink>();
		public List<MultimediaLink> Multimedia { get; set; } = new List<MultimediaLink>();
		public List<NoteStructure> Notes { get; set; } = new List<NoteStructure>();
	}

	public class FamilyRecord : Record
	{
		public FamilyRecord(string XRef) : base(XRef, "FAM") { }

		public string HusbandXRef { get; set; }
		public string WifeXRef { get; set; }
		public List<string> Children { get; set; } = new List<string>();
		public List<FamilyEvent> FamilyEvents { get; set; } = new List<FamilyEvent>();
		public List<MultimediaLink> Multimedia { get; set; } = new List<MultimediaLink>();

		public class FamilyEvent_ : FamilyEvent
		{
		}
	}

	public class MultimediaRecord : Record
	{
		public MultimediaRecord(string XRef) : base(XRef, "OBJE") { }

		public Blob_ Blob { get; set; }
		public List<NoteStructure> Notes { get; set; } = new List<NoteStructure>();

		public class Blob_
		{
			public byte[] BinaryData { get; set; }
		}
	}

	public class EventDetail : GedcomLine
	{
		public string Type { get; set; }
		public DateValue Date { get; set; }
		public Address Address { get; set; }
		public string Cause { get; set; }
		public List<MultimediaLink> Multimedia { get; } = new List<MultimediaLink>();
		public List<NoteStructure> Notes { get; } = new List<NoteStructure>();
	}

	public class FamilyEvent : EventDetail
	{
	}

	public class IndividualEvent : EventDetail
	{
	}

	public class IndividualEventBirth : IndividualEvent
	{
		public string FamilyXref { get; set; }
	}

	public class IndividualEventAdoption : IndividualEvent
	{
		public AdoptionFamily_ AdoptionFamily { get; set; }

		public class AdoptionFamily_
		{
			public string FamilyXRef { get; set; }
			public AdoptedByWhichParent AdoptedByWhichParent { get; set; }
		}
	}

	public class IndividualAttribute : EventDetail
	{
		public string Text { get; set; }
	}

	public class ChildToFamilyLink
	{
		public string FamilyXRef { get; set; }
	}

	public class SpouseToFamilyLink
	{
		public string FamilyXRef { get; set; }
	}

	public class MultimediaLink
	{
		public string MultimediaXRef { get; set; }
		public List<NoteStructure> Notes { get; } = new List<NoteStructure>();
	}

	public class NoteStructure
	{
		public NoteStructure(string SubmitterText)
		{
			this.SubmitterText = SubmitterText;
		}

		public string SubmitterText { get; }
		public List<AdditionalLine> AdditionalLines { get; } = new List<AdditionalLine>();
	}

	/// <summary>A CONT line of a note, with its CONC parts joined.</summary>
	public class AdditionalLine
	{
		public AdditionalLine(string String)
		{
			this.String = String;
		}

		public string String { get; }
	}

	public class PersonalName
	{
		public PersonalName(string Name)
		{
			this.Name = Name;
		}

		public string Name { get; }
		public string NamePiecePrefix { get; set; }
		public string NamePieceGiven { get; set; }
		public string NamePieceNickname { get; set; }
		public string NamePieceSurnamePrefix { get; set; }
		public string NamePieceSurname { get; set; }
		public string NamePieceSuffix { get; set; }

		public bool HasSeperatedNamePieces
		{
			get
			{
				return NamePiecePrefix != null || NamePieceGiven != null || NamePieceNickname != null
					|| NamePieceSurnamePrefix != null || NamePieceSurname != null || NamePieceSuffix != null;
			}
		}
	}

	public class Address
	{
		public Address(string AddressLine)
		{
			this.AddressLine = AddressLine;
		}

		public string AddressLine { get; set; }
		public string AddressLine1 { get; set; }
		public string AddressLine2 { get; set; }
		public string City { get; set; }
		public string State { get; set; }
		public string PostalCode { get; set; }
		public string Country { get; set; }
	}

	public enum Sex
	{
		Unknown,
		Male,
		Female,
		Undefined
	}

	public enum AdoptedByWhichParent
	{
		Unknown,
		Couple,
		Husband,
		Wife
	}
}
