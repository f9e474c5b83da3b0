// Stand-in for the outside GEDCOM library "GeneaGedcom" (see Model.cs). This file: the writer of
// the record model as a GEDCOM 5.5 file in UTF-8.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GeneaGedcom.Writer
{
	public class GedcomWriter
	{
		/// <summary>Longest value on one line; longer ones go on in CONC lines.</summary>
		private const int maxValueLength = 246;

		private TextWriter output;

		/// <summary>Writes HEAD, the records in their order and TRLR; the stream is flushed, not closed.</summary>
		public void Write(LineageLinkedGedcom Gedcom, Stream Stream)
		{
			using (output = new StreamWriter(Stream, new UTF8Encoding(false), 4096, true))
			{
				output.NewLine = "\r\n";
				writeHeader(Gedcom.Header ?? new Header());
				foreach (Record record in Gedcom.Records)
				{
					if (record is IndividualRecord)
						writeIndividual((IndividualRecord)record);
					else if (record is FamilyRecord)
						writeFamily((FamilyRecord)record);
					else if (record is MultimediaRecord)
						writeMultimedia((MultimediaRecord)record);
				}
				line(0, "TRLR");
			}
			Stream.Flush();
		}

		private void writeHeader(Header Header)
		{
			HeadSource source = Header.HeadSource ?? new HeadSource();
			line(0, "HEAD");
			string systemId = !string.IsNullOrEmpty(source.ApprovedSystemId) ? source.ApprovedSystemId
				: !string.IsNullOrEmpty(source.ProductName) ? source.ProductName : "GeneaGedcom";
			line(1, "SOUR", systemId);
			if (source.VersionNumber != null) text(2, "VERS", source.VersionNumber);
			if (source.ProductName != null) text(2, "NAME", source.ProductName);
			if (source.Corporation?.Name != null) text(2, "CORP", source.Corporation.Name);
			line(1, "GEDC");
			line(2, "VERS", "5.5");
			line(2, "FORM", "LINEAGE-LINKED");
			line(1, "CHAR", "UTF-8");
			if (Header.LanguageOfText != Language.Undefined)
				line(1, "LANG", LanguageWords.ToWord(Header.LanguageOfText));
		}

		private void writeIndividual(IndividualRecord Record)
		{
			line(0, "@" + Record.XRef + "@", "INDI", null);
			foreach (PersonalName name in Record.PersonalNames)
			{
				text(1, "NAME", name.Name);
				if (name.NamePiecePrefix != null) text(2, "NPFX", name.NamePiecePrefix);
				if (name.NamePieceGiven != null) text(2, "GIVN", name.NamePieceGiven);
				if (name.NamePieceNickname != null) text(2, "NICK", name.NamePieceNickname);
				if (name.NamePieceSurnamePrefix != null) text(2, "SPFX", name.NamePieceSurnamePrefix);
				if (name.NamePieceSurname != null) text(2, "SURN", name.NamePieceSurname);
				if (name.NamePieceSuffix != null) text(2, "NSFX", name.NamePieceSuffix);
			}
			line(1, "SEX", Record.Sex == Sex.Male ? "M" : Record.Sex == Sex.Female ? "F" : "U");
			foreach (IndividualEvent individualEvent in Record.IndividualEvents)
			{
				if (individualEvent.Tag == null)
					continue;
				line(1, individualEvent.Tag);
				var birth = individualEvent as IndividualEventBirth;
				if (birth?.FamilyXref != null)
					line(2, "FAMC", pointer(birth.FamilyXref));
				var adoption = individualEvent as IndividualEventAdoption;
				if (adoption?.AdoptionFamily?.FamilyXRef != null)
				{
					line(2, "FAMC", pointer(adoption.AdoptionFamily.FamilyXRef));
					AdoptedByWhichParent by = adoption.AdoptionFamily.AdoptedByWhichParent;
					if (by != AdoptedByWhichParent.Unknown)
						line(3, "ADOP", by == AdoptedByWhichParent.Husband ? "HUSB" : by == AdoptedByWhichParent.Wife ? "WIFE" : "BOTH");
				}
				writeEventDetail(2, individualEvent);
			}
			foreach (IndividualAttribute attribute in Record.Attributes)
			{
				if (attribute.Tag == null)
					continue;
				text(1, attribute.Tag, attribute.Text);
				writeEventDetail(2, attribute);
			}
			foreach (ChildToFamilyLink link in Record.ChildToFamilyLinks)
				line(1, "FAMC", pointer(link.FamilyXRef));
			foreach (SpouseToFamilyLink link in Record.SpouseToFamilyLinks)
				line(1, "FAMS", pointer(link.FamilyXRef));
			writeMultimediaLinks(1, Record.Multimedia);
			writeNotes(1, Record.Notes);
		}

		private void writeFamily(FamilyRecord Record)
		{
			line(0, "@" + Record.XRef + "@", "FAM", null);
			if (Record.HusbandXRef != null) line(1, "HUSB", pointer(Record.HusbandXRef));
			if (Record.WifeXRef != null) line(1, "WIFE", pointer(Record.WifeXRef));
			foreach (string child in Record.Children)
				line(1, "CHIL", pointer(child));
			foreach (FamilyEvent familyEvent in Record.FamilyEvents)
			{
				// an event without tag has no place in GEDCOM
				if (familyEvent.Tag == null)
					continue;
				line(1, familyEvent.Tag);
				writeEventDetail(2, familyEvent);
			}
			writeMultimediaLinks(1, Record.Multimedia);
		}

		private void writeMultimedia(MultimediaRecord Record)
		{
			line(0, "@" + Record.XRef + "@", "OBJE", null);
			if (Record.Blob?.BinaryData != null)
			{
				line(1, "BLOB");
				string blob = Blob.Encode(Record.Blob.BinaryData);
				for (int i = 0; i < blob.Length; i += 72)
					line(2, "CONT", blob.Substring(i, Math.Min(72, blob.Length - i)));
			}
			if (Record.Notes != null)
				writeNotes(1, Record.Notes);
		}

		private void writeEventDetail(int Level, EventDetail Detail)
		{
			if (Detail.Type != null) text(Level, "TYPE", Detail.Type);
			if (Detail.Date != null) line(Level, "DATE", Detail.Date.ToString());
			if (Detail.Address != null)
			{
				Address address = Detail.Address;
				text(Level, "ADDR", address.AddressLine ?? "");
				if (address.AddressLine1 != null) text(Level + 1, "ADR1", address.AddressLine1);
				if (address.AddressLine2 != null) text(Level + 1, "ADR2", address.AddressLine2);
				if (address.City != null) text(Level + 1, "CITY", address.City);
				if (address.State != null) text(Level + 1, "STAE", address.State);
				if (address.PostalCode != null) text(Level + 1, "POST", address.PostalCode);
				if (address.Country != null) text(Level + 1, "CTRY", address.Country);
			}
			if (Detail.Cause != null) text(Level, "CAUS", Detail.Cause);
			writeMultimediaLinks(Level, Detail.Multimedia);
			writeNotes(Level, Detail.Notes);
		}

		private void writeMultimediaLinks(int Level, IEnumerable<MultimediaLink> Links)
		{
			foreach (MultimediaLink link in Links)
			{
				if (link.MultimediaXRef == null)
					continue;
				line(Level, "OBJE", pointer(link.MultimediaXRef));
				writeNotes(Level + 1, link.Notes);
			}
		}

		private void writeNotes(int Level, IEnumerable<NoteStructure> Notes)
		{
			foreach (NoteStructure note in Notes)
			{
				if (note == null)
					continue;
				var lines = new List<string> { note.SubmitterText ?? "" };
				foreach (AdditionalLine additionalLine in note.AdditionalLines)
					lines.Add(additionalLine.String ?? "");
				text(Level, "NOTE", string.Join("\n", lines));
			}
		}

		private static string pointer(string XRef)
		{
			return "@" + XRef + "@";
		}

		/// <summary>A text value: @ doubled, line feeds as CONT lines, long lines cut into CONC lines.</summary>
		private void text(int Level, string Tag, string Value)
		{
			string[] lines = (Value ?? "").Replace("\r\n", "\n").Replace('\r', '\n').Replace("@", "@@").Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				string rest = lines[i];
				string tag = i == 0 ? Tag : "CONT";
				int level = i == 0 ? Level : Level + 1;
				while (rest.Length > maxValueLength)
				{
					// cut neither beside a blank (readers may trim it) nor inside a doubled @
					int cut = maxValueLength;
					while (cut > 1 && (rest[cut - 1] == ' ' || rest[cut] == ' ' || rest[cut - 1] == '@'))
						cut--;
					line(level, tag, rest.Substring(0, cut));
					rest = rest.Substring(cut);
					tag = "CONC";
					level = Level + 1;
				}
				line(level, tag, rest);
			}
		}

		private void line(int Level, string Tag, string Value = null)
		{
			line(Level, null, Tag, Value);
		}

		private void line(int Level, string XRef, string Tag, string Value)
		{
			var gedcomLine = new StringBuilder();
			gedcomLine.Append(Level);
			if (XRef != null)
				gedcomLine.Append(' ').Append(XRef);
			gedcomLine.Append(' ').Append(Tag);
			if (!string.IsNullOrEmpty(Value))
				gedcomLine.Append(' ').Append(Value);
			output.WriteLine(gedcomLine.ToString());
		}
	}
}
