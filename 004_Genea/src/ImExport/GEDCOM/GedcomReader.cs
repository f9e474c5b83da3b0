/*
 * Imports a GEDCOM stream into the program's stores of individuals, individual events and
 * multimedia, then announces the stored objects through the migrator's read events. Load parses
 * the stream and makes two passes over the records. The first pass saves an empty placeholder for
 * each individual and multimedia record and maps each family xref to its husband and wife ids. The
 * second pass fills in individuals, multimedia objects and families. It depends on the first,
 * because births, adoptions and marriages look up couples in xRefToCouple and test whether a
 * parent was already saved. xrefToId turns every xref into the numeric id that links these
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GeneaGedcom;
using GeneaGedcom.Parser;
using Genea.Tools.Migration;

namespace Genea.ImExport.GEDCOM
{
	/// <summary>
	/// Migrator that reads one GEDCOM stream; Load is its single entry point and runs once per
	/// stream.
	/// </summary>
	public class GedcomReader : Migrator
	{
		/// <summary>
		/// Maps a family record's xref to a two-element array holding the husband id at index 0 and
		/// the wife id at index 1, with 0 for a missing spouse; filled in the first pass and read
		/// by the birth, adoption and child-to-family lookups.
		/// </summary>
		private Dictionary<String, Int64[]> xRefToCouple;
		/// <summary>
		/// Child id and family xref of every FAMC link: such a child's own record makes its birth.
		/// </summary>
		private HashSet<string> childFamilies = new HashSet<string>();
		/// <summary>
		/// Source of the GEDCOM text; it is only read when Load runs, not in the constructor.
		/// </summary>
		private Stream stream;
		/// <summary>
		/// Copied into SourceOrigin of each multimedia object read from this stream.
		/// </summary>
		private readonly string sourceName;
		/// <summary>
		/// Gives access to an importer and an exporter per object kind; the exporters' SaveObject
		/// returns the id under which an object was stored, and this class writes that id back onto
		/// the object.
		/// </summary>
		private readonly ImExporterSet imExporterSet;

		/// <summary>
		/// Only stores its arguments; parsing and saving are left to Load.
		/// </summary>
		public GedcomReader(Stream Stream, string SourceName, ImExporterSet ImExporter)
		{
			this.stream = Stream;
			this.sourceName = SourceName;
			this.imExporterSet = ImExporter;
			this.xRefToCouple = new Dictionary<string, Int64[]>();
		}

		/// <summary>
		/// Parses the whole stream, runs both record passes and then fires the read events from
		/// what the stores hold. The id pass must run before readObjects, or parent lookups in
		/// births and adoptions would find no couple and no saved parent.
		/// </summary>
		public override void Load(MigrationStatistics Stats)
		{
			Trace.WriteLine(LogMessages.GedcomReaderStart, TraceCategories.Gedcom);

			var parser = new GedcomParser();
			var gedcom = parser.Parse(stream);

			Trace.WriteLine(LogMessages.GedcomReaderOccuringIds, TraceCategories.Gedcom);
			// First pass: creates placeholder individuals and multimedia objects and fills
			// xRefToCouple.
			readOccuringIds(gedcom.Records);

			Trace.WriteLine(LogMessages.GedcomReaderReadObjects, TraceCategories.Gedcom);
			// Second pass: replaces the placeholders with full objects and saves the events that
			// link them.
			readObjects(gedcom.Records);

			//fire onReadIndividual events
			foreach(Individual indi in imExporterSet.Individuals.Importer.LoadAllObjects())
			{
				Trace.WriteLine(String.Format(LogMessages.GedcomReaderReadIndividual, indi, indi.Id), TraceCategories.Gedcom);
				fireReadIndividualEvent(indi);
			}

			//fire onReadIndividualEvent
			foreach (IndividualEvent ievent in imExporterSet.IndividualEvents.Importer.LoadAllObjects())
			{
				// Events whose participant ids are all 0 are not announced.
				if (this.eventHasKnownParticipants(ievent))
				{
					Trace.WriteLine(String.Format(LogMessages.GedcomReaderReadIndividualEvent, ievent, ievent.Id), TraceCategories.Gedcom);
					fireReadIndividualEventEvent(ievent);
				}
			}

			//fire onReadMultimediaObject
			foreach(MultimediaObject mo in imExporterSet.MultimediaObjects.Importer.LoadAllObjects())
			{
				Trace.WriteLine(string.Format(LogMessages.GedcomReaderReadMultimediaObject, mo, mo.Id), TraceCategories.Gedcom);
				fireReadMultimediaObjectEvent(mo);
			}
			
			//fire onReadMultimediaLinks
			foreach(MultimediaLink ml in imExporterSet.MultimediaLinks.Importer.LoadAllObjects())
			{
				Trace.WriteLine(string.Format(LogMessages.GedcomReaderReadMultimediaLink, ml, ml.Id), TraceCategories.Gedcom);
				fireReadMultimediaLinksEvent(ml);
			}
		}

		/// <summary>
		/// Returns true as soon as one participant id is not 0. With ids {0, 0} it returns false,
		/// and with no participants at all it also returns false.
		/// </summary>
		private bool eventHasKnownParticipants(IndividualEvent ievent)
		{
			foreach (long id in ievent.ParticipantIds)
			{
				if (!id.Equals(0))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Saves a bare Individual or MultimediaObject under the id derived from each record's
		/// xref, so that later records can refer to people and media that come later in the file.
		/// It also records each family's couple and each child-to-family link.
		/// </summary>
		private void readOccuringIds(IEnumerable<Record> Records)
		{
			foreach (var record in Records)
			{
				if(record is IndividualRecord)
				{
					IndividualRecord ir = record as IndividualRecord;
					Individual indi = new Individual();
					// The placeholder is saved without events; its real events are attached in
					// readIndividual.
					indi.AutoloadEvents = false;
					indi.Id = xrefToId(ir.XRef);

					// If two records map to the same id, only the first one saves a placeholder.
					if (!imExporterSet.Individuals.Importer.ObjectAlreadySaved(indi.Id))
					{
						imExporterSet.Individuals.Exporter.SaveObject(indi);
					}
					foreach (ChildToFamilyLink link in ir.ChildToFamilyLinks)
						childFamilies.Add(indi.Id + " " + removeXRefTags(link.FamilyXRef));

					continue;
				}


				if (record is FamilyRecord)
				{
					FamilyRecord fr = record as FamilyRecord;
					Int64[] couple = new Int64[2];
					// Husband and wife xrefs are stripped of their @ signs first; a missing spouse
					// gives id 0 through xrefToId.
					Int64 husband = xrefToId(removeXRefTags(fr.HusbandXRef));
					Int64 wife = xrefToId(removeXRefTags(fr.WifeXRef));
					
					couple[0] = husband;
					couple[1] = wife;

					// For a repeated family xref the first couple stays in the map.
					if (!xRefToCouple.ContainsKey(fr.XRef))
					{
						xRefToCouple.Add(fr.XRef, couple);
					}

					continue;
				}

				if (record is MultimediaRecord)
				{
					MultimediaRecord mr = record as MultimediaRecord;
					MultimediaObject mo = new MultimediaObject();
					mo.Id = xrefToId(mr.XRef);

					if (!imExporterSet.MultimediaObjects.Importer.ObjectAlreadySaved(mo.Id))
					{
						imExporterSet.MultimediaObjects.Exporter.SaveObject(mo);
					}
					continue;
				}
			}
		}

		/// <summary>
		/// Dispatches each record to its reader by type; record types not handled here are passed
		/// over.
		/// </summary>
		private void readObjects(IEnumerable<Record> Records)
		{
			foreach (Record rec in Records)
			{
				if (rec is IndividualRecord)
				{
					readIndividual(rec as IndividualRecord);
					continue;
				}
				
				if (rec is MultimediaRecord)
				{
					readMultimediaObject(rec as MultimediaRecord, this.sourceName);
					continue;
				}

				if (rec is FamilyRecord)
				{
					readFamily(rec as FamilyRecord);
					continue;
				}
			}
		}

		/// <summary>
		/// A null or empty xref becomes 0, which the rest of the class treats as no person. A
		/// purely numeric xref is used as its own value, so "12" gives 12. Any other text, such as
		/// "I12", gives the absolute value of the string's hash code, so equal strings always give
		/// equal ids within one run.
		/// </summary>
		private Int64 xrefToId(string XRefId)
		{
			if (String.IsNullOrEmpty(XRefId))
			{
				return 0;
			}
			
			Int64 id;
			if (Int64.TryParse(XRefId, out id))
			{
				return id;
			}

			return Math.Abs(XRefId.GetHashCode());
		}

		/// <summary>
		/// Builds the events that a FAM record adds: marriages, divorces, and a birth for each
		/// listed child that is not already handled through that child's own record.
		/// </summary>
		private void readFamily(FamilyRecord FamilyRecord)
		{
			imExporterSet.ImportersEnabled = false;
			List<IndividualEvent> FamilyEvents = new List<IndividualEvent>();
			List<MultimediaLink> FamilyMultimediaLinks = new List<MultimediaLink>();

			Int64[] couple = new Int64[2];
			Int64 husband = xrefToId(removeXRefTags(FamilyRecord.HusbandXRef));
			Int64 wife = xrefToId(removeXRefTags(FamilyRecord.WifeXRef));
			couple[0] = husband;
			couple[1] = wife;

			foreach (GeneaGedcom.MultimediaLink mlink in FamilyRecord.Multimedia)
			{
				// Family media links get target id 0 and the IndividualEvent link type.
				MultimediaLink ml = readMultimediaLink(mlink, MultimediaLinkType.IndividualEvent, 0);
				FamilyMultimediaLinks.Add(ml);
			}

			foreach (FamilyEvent fevent in FamilyRecord.FamilyEvents)
			{
				switch (fevent.Tag)
				{
					case "DIV": //divorce
						IndividualEvent div = readDivorce(fevent, couple);
							if(div != null) FamilyEvents.Add(div);
						break;

					case "MARR": //marriage
						IndividualEvent marr = readMarriage(fevent, couple);
						if(marr != null)	FamilyEvents.Add(marr);
						break;

					// Family events other than DIV and MARR are passed over.
					default: continue; //other family event should be handled separately 
				}
			}

			//get the children
			foreach (string child in FamilyRecord.Children)
			{
				// Builds the same id-plus-xref key that readOccuringIds stored for the child's
				// FAMC links; a match means the child's own record makes this birth.
				if (childFamilies.Contains(xrefToId(removeXRefTags(child)) + " " + FamilyRecord.XRef))
					continue;
				Birth childBirth = new Birth();

				// Parents and child are loaded only if already saved, so an id of 0 or an unknown
				// xref leaves that role unset.
				if (imExporterSet.Individuals.Importer.ObjectAlreadySaved(husband) )
				{
					childBirth.Father = imExporterSet.Individuals.Importer.LoadObject(husband);
					childBirth.Father.Id = husband;
				}

				if (imExporterSet.Individuals.Importer.ObjectAlreadySaved(wife))
				{
					childBirth.Mother = imExporterSet.Individuals.Importer.LoadObject(wife);
					childBirth.Mother.Id = wife;
				}

				long childId = xrefToId(this.removeXRefTags(child));
				if (imExporterSet.Individuals.Importer.ObjectAlreadySaved(childId))
				{
					childBirth.Child = imExporterSet.Individuals.Importer.LoadObject(childId);
					childBirth.Child.Id = childId;
				}

				// A birth is stored only if at least one of child, father and mother is not
				// Individual.UnknownIndividual; a child entry that resolves to nobody at all gives
				// no event.
				if ((childBirth.Child != Individual.UnknownIndividual) || (childBirth.Father != Individual.UnknownIndividual) || (childBirth.Mother != Individual.UnknownIndividual))
				{
					// Births are saved here and get their id, so the loop below saves only events
					// whose id is still 0.
					childBirth.Id = imExporterSet.IndividualEvents.Exporter.SaveObject(childBirth);
					FamilyEvents.Add(childBirth);
				}
			}

			foreach (var ievent in FamilyEvents)
			{
				// marriages and divorces are not saved yet, the births are
				if (ievent.Id == 0) ievent.Id = imExporterSet.IndividualEvents.Exporter.SaveObject(ievent);
				foreach(long parti in ievent.ParticipantIds)
				{
					if (imExporterSet.Individuals.Importer.ObjectAlreadySaved(parti))
					{
						Individual indi = imExporterSet.Individuals.Importer.LoadObject(parti);
						indi.Id = parti;
					}
				}
			}

			imExporterSet.ImportersEnabled = true;
		}

		/// <summary>
		/// Makes a Divorce from a DIV event for the couple at index 0 (husband) and 1 (wife). Both
		/// spouses are loaded without first testing whether they were saved, so the divorce is
		/// built even when an id is 0.
		/// </summary>
		private IndividualEvent readDivorce(FamilyEvent IEvent, Int64[] Couple)
		{
			imExporterSet.ImportersEnabled = false;

			// Tag check: a FamilyEvent with any other tag throws ArgumentException.
			if (IEvent.Tag != "DIV")
			{
				throw new ArgumentException("IEvent must be a divorce (Tag DIV)");
			}

			Divorce divorce = new Divorce();
			divorce.Cause = IEvent.Cause;
			divorce.Date = readDateValue(IEvent.Date);
			divorce.Description = readNoteStructures(IEvent.Notes);

			divorce.Husband = imExporterSet.Individuals.Importer.LoadObject(Couple[0]);
			divorce.Husband.Id = Couple[0];
			divorce.Wife = imExporterSet.Individuals.Importer.LoadObject(Couple[1]);
			divorce.Wife.Id = Couple[1];

			imExporterSet.ImportersEnabled = true;
			return divorce;
		}

		/// <summary>
		/// Makes a Marriage from a MARR event. It returns null when either spouse id has no saved
		/// individual, for instance when the family lacks a wife and her id is 0, and readFamily
		/// then leaves that marriage out.
		/// </summary>
		private IndividualEvent readMarriage(FamilyEvent IEvent, Int64[] Couple)
		{
			imExporterSet.ImportersEnabled = false;

			if (IEvent.Tag != "MARR")
			{
				throw new ArgumentException("IEvent must be a marriage (Tag MARR)");
			}

			if (!imExporterSet.Individuals.Importer.ObjectAlreadySaved(Couple[0]) || !imExporterSet.Individuals.Importer.ObjectAlreadySaved(Couple[1]))
				return null;

			Marriage marriage = new Marriage();
			marriage.Husband = imExporterSet.Individuals.Importer.LoadObject(Couple[0]);
			marriage.Husband.Id = Couple[0];
			marriage.Wife = imExporterSet.Individuals.Importer.LoadObject(Couple[1]);
			marriage.Wife.Id = Couple[1];
			marriage.Date = readDateValue(IEvent.Date);
			marriage.Description = readNoteStructures(IEvent.Notes);

			imExporterSet.ImportersEnabled = true;
			return marriage;
		}

		/// <summary>
		/// Builds the full individual and its events from an INDI record, loading the placeholder
		/// from the first pass under the same id. The first name goes into a birth that is held
		/// back until a BIRT tag is seen. Later names become Renaming events. Tagged events and
		/// attributes are mapped to their event types, and the person is saved once to obtain its
		/// id. Then births per child-to-family link are added, the events and their media links are
		/// saved, and the person is saved again with its events.
		/// </summary>
		private Individual readIndividual(IndividualRecord IndiRecord)
		{
			imExporterSet.ImportersEnabled = false;

			Int64 id = xrefToId(IndiRecord.XRef);
			Individual indi = imExporterSet.Individuals.Importer.LoadObject(id);
			indi.Id = id;

			Birth birth = null;
			// The person's own birth, from BIRT or for the name; it takes the parents of the first family.
			Birth ownBirth = null;
			List<IndividualEvent> IndividualEvents = new List<IndividualEvent>();
			
			// Collects, per event object, the media links found under that event; they get the
			// event's id only after the event is saved further down.
			Dictionary<IndividualEvent, List<MultimediaLink>> IndividualEventMultimediaLinks = new Dictionary<IndividualEvent, List<MultimediaLink>>();
			
			//get names
			if (IndiRecord.PersonalNames.Count > 0)
			{
				if (birth == null) birth = new Birth();
				birth.NewName = readIndividualName(IndiRecord.PersonalNames[0]);
				birth.Child = indi;
			}
			// Index 0 already went into the birth, so names 1 and up are each a renaming.
			for (int i = 1; i < IndiRecord.PersonalNames.Count; i++ )
			{
				Renaming rn = new Renaming();
				rn.Individual = indi;
				rn.NewName = readIndividualName(IndiRecord.PersonalNames[i]);
				IndividualEvents.Add(rn);
			}

			//get gender
			switch (IndiRecord.Sex)
			{
				case Sex.Unknown:
					indi.Gender = Gender.Unknown;
					break;

				case Sex.Female:
					indi.Gender = Gender.Female;
					break;

				case Sex.Male:
					indi.Gender = Gender.Male;
					break;
			}

			//get individual event records
			foreach (GeneaGedcom.IndividualEvent indiEvent in IndiRecord.IndividualEvents)
			{
				IndividualEvent de;
				switch (indiEvent.Tag)
				{
					case "DEAT": //death
						de = readDeath(indiEvent, indi);
						break;
					
					case "BIRT": //birth
						Birth bi = readBirth(indiEvent as IndividualEventBirth, indi);
						// A BIRT event takes over the name from the pending birth. Clearing birth
						// keeps the name-only birth from also being added after the loop.
						if (birth != null)
						{
							bi.NewName = birth.NewName;
							birth = null;
						}
						
						// ownBirth marks the person's own birth for the family-link step below.
						de = ownBirth = bi;
						break;
					
					case "ADOP": //adoption
						de = readAdoption(indiEvent as IndividualEventAdoption, indi);
						break;
					
					case "BAPM": //baptism
						de = readBaptism(indiEvent, indi);
						break;
						
					case "IMMI":
						de = readImmigration(indiEvent, indi);
						break;
					
					case "EMIG":
						de = readEmmigration(indiEvent, indi);
						break;

					case "RETI":
						de = readRetirement(indiEvent, indi);
						break;
					case "BURI":
						de = readBurrial(indiEvent, indi);
						break;
					
					case "CREM":
						de = readCremation(indiEvent, indi);
						break;
					
					case "EVEN":
						de = readEvent(indiEvent, indi);
						break;


					// Individual event tags not listed here produce no event.
					default:
						continue;
				}

				// readEvent returns null for EVEN types other than Funeral, so null here means
				// nothing to store.
				if (de != null)
				{
					IndividualEvents.Add(de);
					processMultimediaLinks(indiEvent.Multimedia, de, IndividualEventMultimediaLinks);
				}
			}

			//if the BIRT-Tag was not found
			if (birth != null)
				IndividualEvents.Add(ownBirth = birth);
			
			//get most attributes
			foreach (GeneaGedcom.IndividualAttribute indiAttri in IndiRecord.Attributes)
			{
				IndividualEvent oc;
				switch (indiAttri.Tag)
				{
					case "OCCU": //occupation
						oc = readOccupation(indiAttri, indi);
						break;
					
					case "RESI": //residence
						oc = readResidence(indiAttri, indi);
						break;
					
					// Attributes other than OCCU and RESI are passed over.
					default:
						continue;
				}

				IndividualEvents.Add(oc);
				processMultimediaLinks(indiAttri.Multimedia, oc, IndividualEventMultimediaLinks);
			}

			indi.Description = readNoteStructures(IndiRecord.Notes);

			//save the individual to create a foreign key for individualEvents
			indi.Id = imExporterSet.Individuals.Exporter.SaveObject(indi);

			//birth
			foreach (ChildToFamilyLink bt in IndiRecord.ChildToFamilyLinks)
			{
				// The own birth takes the first family's parents, unless BIRT named them already;
				// every further family this person is a child of gives one more birth event.
				if (bt == null)
					continue;

				// The couple is looked up by the family xref without its @ signs.
				string xref = removeXRefTags(bt.FamilyXRef);
				Int64[] couple = xRefToCouple[xref];
				// A family whose husband and wife ids already match the own birth's parents, for
				// instance one named by BIRT's FAMC, adds nothing.
				if (ownBirth != null && ownBirth.FatherId == couple[0] && ownBirth.MotherId == couple[1])
					continue;

				// Reuses the own birth only while both its parent ids are 0; for the second and
				// later families a new Birth is made. Example: with links to families A and B and
				// a BIRT without a family, A fills the own birth and B creates one extra birth
				// event.
				Birth birthindi = ownBirth != null && ownBirth.FatherId == 0 && ownBirth.MotherId == 0 ? ownBirth : new Birth();
				birthindi.Child = indi;

				// A parent is set only if its id was saved; the parent is saved again after
				// loading.
				if (imExporterSet.Individuals.Importer.ObjectAlreadySaved(couple[0]))
				{
					Individual father = imExporterSet.Individuals.Importer.LoadObject(couple[0]);
					birthindi.Father = father;
					birthindi.Father.Id = couple[0];
					imExporterSet.Individuals.Exporter.SaveObject(father);
				}

				if (imExporterSet.Individuals.Importer.ObjectAlreadySaved(couple[1]))
				{
					Individual mother = imExporterSet.Individuals.Importer.LoadObject(couple[1]);
					birthindi.Mother = mother;
					birthindi.Mother.Id = couple[1];
					imExporterSet.Individuals.Exporter.SaveObject(mother);
				}
		
				//save the individual event and fix the individual id
				birthindi.Id = imExporterSet.IndividualEvents.Exporter.SaveObject(birthindi);
			}

			// Each event is saved, stored in indi.Events under its new id, and then its media
			// links are saved pointing at that id.
			foreach (IndividualEvent ie in IndividualEvents)
			{
				ie.Id = imExporterSet.IndividualEvents.Exporter.SaveObject(ie);
				indi.Events.Add(ie.Id, ie);

				if (IndividualEventMultimediaLinks.ContainsKey(ie))
				foreach (MultimediaLink ml in IndividualEventMultimediaLinks[ie])
				{
					ml.IndividualEventId = ie.Id;
					ml.Id = imExporterSet.MultimediaLinks.Exporter.SaveObject(ml);
				}
			}

			foreach (GeneaGedcom.MultimediaLink mlink in IndiRecord.Multimedia)
			{
				// Record-level media links point at the person's own id with the Individual link
				// type.
				MultimediaLink ml = readMultimediaLink(mlink, MultimediaLinkType.Individual, indi.Id);
				ml.Id = imExporterSet.MultimediaLinks.Exporter.SaveObject(ml);
			}
			// The stored person keeps its events, so a search compares its name, dates and places.
			imExporterSet.Individuals.Exporter.SaveObject(indi);

			imExporterSet.ImportersEnabled = true;
			return indi;
		}

		/// <summary>
		/// Adds an entry for Ev even when it has no links, and converts each GEDCOM link with
		/// target id 0, which readIndividual later replaces with the saved event's id.
		/// </summary>
		private void processMultimediaLinks(IEnumerable<GeneaGedcom.MultimediaLink> Links, IndividualEvent Ev, IDictionary<IndividualEvent, List<MultimediaLink>> Dict)
		{
			if (!Dict.ContainsKey(Ev))
				Dict.Add(Ev, new List<MultimediaLink>());

			foreach (GeneaGedcom.MultimediaLink ml in Links)
			{
				MultimediaLink link = readMultimediaLink(ml, MultimediaLinkType.IndividualEvent, 0);
				Dict[Ev].Add(link);
			}
		}

		/// <summary>
		/// Converts one GEDCOM media link into the program's link. The multimedia id comes from the
		/// link's xref through xrefToId, so it matches the placeholder only when both xrefs are
		/// written in the same form.
		/// </summary>
		private MultimediaLink readMultimediaLink(GeneaGedcom.MultimediaLink MLink, MultimediaLinkType LinkType, Int64 TargetId)
		{
			imExporterSet.ImportersEnabled = false;
			Int64 id = xrefToId(MLink.MultimediaXRef);

			MultimediaLink link = new MultimediaLink();
			link.LinkTo = LinkType;
			link.RecordId = TargetId;
			link.MultimediaId = id;
			link.Description = readNoteStructures(MLink.Notes);


			imExporterSet.ImportersEnabled = true;
			return link;
		}

		/// <summary>
		/// Joins the lines of each note with single newlines and the notes with three newlines;
		/// null notes are skipped, and no notes give an empty string. Example: one note "a" with
		/// extra lines "b" and "c" gives "a\nb\nc".
		/// </summary>
		private String readNoteStructures(IEnumerable<NoteStructure> Notes)
		{
			List<string> Items = new List<string>();
			foreach (NoteStructure note in Notes)
			{
				if (note == null)
					continue;
				
				string noteText = note.SubmitterText;
				if (note.AdditionalLines.Count > 0)
				{
					string[] additionalLines = new string[note.AdditionalLines.Count];
					int pos = 0;
					foreach (AdditionalLine al in note.AdditionalLines)
					{
						additionalLines[pos++] = al.String;
					}
					noteText = noteText + '\n' + String.Join("\n", additionalLines);
				}
				Items.Add(noteText);
			}
			return String.Join("\n\n\n", Items.ToArray());
		}

		/// <summary>
		/// OCCU attribute to ChangeOccupation; a null cause or text becomes an empty string.
		/// </summary>
		private ChangeOccupation readOccupation(GeneaGedcom.IndividualAttribute Occupation, Individual Indi)
		{
			if (Occupation.Tag != "OCCU")
			{
				throw new ArgumentException("the passed object must be an occupation (OCCU)");
			}

			ChangeOccupation occ = new ChangeOccupation();
			occ.Individual = Indi;
			occ.Cause = Occupation.Cause == null ? "" : Occupation.Cause;
			occ.Date = this.readDateValue(Occupation.Date);
			occ.Occupation = Occupation.Text == null ? "" : Occupation.Text;

			return occ;
		}

		/// <summary>
		/// RESI attribute to Relocation, with the attribute text as the address.
		/// </summary>
		private Relocation readResidence(GeneaGedcom.IndividualAttribute Residence, Individual Indi)
		{
			if (Residence.Tag != "RESI")
			{
				throw new ArgumentException("the passed object must be an residence (RESI)");
			}

			Relocation rel = new Relocation();
			rel.Individual = Indi;
			rel.Cause = Residence.Cause == null ? "" : Residence.Cause;
			rel.Date = readDateValue(Residence.Date);
			rel.Address = Residence.Text == null ? "" : Residence.Text;

			return rel;
		}

		/// <summary>
		/// Reduces any GEDCOM date value to one Date. Null and free-text phrases give
		/// Date.UnknownDate; approximated and interpreted dates use their inner date. Periods and
		/// BET ranges keep only the part their two ends share. An AFT or BEF range returns its
		/// single bound, and AFT wins if both are set.
		/// </summary>
		private Date readDateValue(DateValue DateVal)
		{
			if (DateVal == null)
				return Date.UnknownDate;
			if (DateVal is GeneaGedcom.Date)
				return readDate(DateVal as GeneaGedcom.Date);
			
			if (DateVal is DateApproximated)
			{
				DateApproximated apDate = DateVal as DateApproximated;
				return readDate(apDate.Date);
			}
			
			if (DateVal is DateInterpreted)
			{
				DateInterpreted inDate = DateVal as DateInterpreted;
				return readDate(inDate.Date);
			}
			
			if (DateVal is DatePeriod)
			{
				DatePeriod perDate = DateVal as DatePeriod;
				Date d1 = readDate(perDate.FromDate);
				Date d2 = readDate(perDate.ToDate);
				return getCommonDatePart(d1, d2);
			}
			
			if (DateVal is DatePhrase)
			{
				return Date.UnknownDate;
			}
			
			if (DateVal is DateRange)
			{
				DateRange rnDate = DateVal as DateRange;
				if (rnDate.AfterDate != null)
					return readDate(rnDate.AfterDate);
				else if (rnDate.BeforeDate != null)
					return readDate(rnDate.BeforeDate);
				else if (rnDate.BetweenDate1 != null && rnDate.BetweenDate2 != null)
				{
					Date d1 = this.readDate(rnDate.BetweenDate1);
					Date d2 = this.readDate(rnDate.BetweenDate2);
					return getCommonDatePart(d1, d2);
				}
				else throw new NotSupportedException("unknown combination of after/before/bewteen1/between2");
			}

			// A DateValue subtype not handled above throws NotImplementedException.
			throw new NotImplementedException(String.Format("the derived type {0} is unknown", DateVal.GetType()));
		}

		/// <summary>
		/// Drops detail until both dates are equal: first the day, then the month, then the year
		/// rounded down to the decade and then to the century. Example: 1853-03-12 and 1857-07-01
		/// differ, differ without day and month, and meet at year 1850. For 1853 and 1912 the
		/// decades 1850 and 1910 and the centuries 1800 and 1900 still differ, so the result is
		/// Date.UnknownDate.
		/// </summary>
		private Date getCommonDatePart(Date D1, Date D2)
		{
			if (D1.Equals(D2)) return D1;

			//try day
			D1.Day = 0;
			D2.Day = 0;
			if (D1.Equals(D2)) return D1;

			//try month
			D1.Month = 0;
			D2.Month = 0;
			
			if (D1.Equals(D2)) return D1;
			
			//try decade  
			D1.Year = D1.Year - (D1.Year % 10);
			D2.Year = D2.Year - (D2.Year % 10);
			if (D1.Equals(D2)) return D1;
			
			//try century
			D1.Year = D1.Year - (D1.Year % 100);
			D2.Year = D2.Year - (D2.Year % 100);
			if (D1.Equals(D2)) return D1;
			
			return Date.UnknownDate;
		}

		/// <summary>
		/// Converts a single date according to its calendar; Gregorian, Hebrew and Julian go
		/// through DateTime with the matching System.Globalization calendar.
		/// </summary>
		private Date readDate(GeneaGedcom.Date Date)
		{
			switch (Date.Calendar)
			{
				case Calendars.Unknown:
					return Genea.Date.UnknownDate;

				case Calendars.Gregorian:
					var gregorian = Date.DateCalendar as DateGregorian;
					Date gregorianDate;
					try
					{
						// The DateTime is assigned to a Date through a conversion defined on Date.
						gregorianDate = new DateTime(gregorian.Year.Year, (int)gregorian.Month, gregorian.Day, new System.Globalization.GregorianCalendar());
					}
					catch //might throw an exception if something is wrong with the datetime ie. 29th feburary in a leap year
					{
						// When DateTime rejects the parts, for instance a day of 0, the raw day,
						// month and year are kept in a Date as they are.
						gregorianDate = new Date(gregorian.Day, (int)gregorian.Month, gregorian.Year.Year);
					}
					return gregorianDate;

				case Calendars.Hebrew:
					var hebrew = Date.DateCalendar as DateHebrew;
					// No fallback here: invalid Hebrew parts make DateTime throw out of readDate.
					return new DateTime(hebrew.Year, (int)hebrew.Month, hebrew.Day, new System.Globalization.HebrewCalendar());

				case Calendars.Julian:
					var julian = Date.DateCalendar as DateJulian;

					Date julianDate;
					try
					{
						julianDate = new DateTime(julian.Year, (int)julian.Month, julian.Day, new System.Globalization.JulianCalendar());
					}
					catch //might throw an exception if something is wrong with the datetime ie. 29th feburary in a leap year
					{
						// Invalid Julian parts give Date.UnknownDate instead of raw parts.
						julianDate = Genea.Date.UnknownDate;
					}

					return julianDate;

				case Calendars.Roman:
					// Any calendar other than the three above throws NotSupportedException.
					throw new NotSupportedException("the roman calendar is reserved for future use in Genea 5.5 and therefor not supported");

				default:
					throw new NotSupportedException("can't convert a date without a known calendar");
			}
		}

		private string readAddress(Address Addr)
		{
			if (Addr == null) return "";

			List<string> result = new List<string>();
			if(!string.IsNullOrEmpty(Addr.AddressLine))
				result.Add(Addr.AddressLine);
			if(!string.IsNullOrEmpty(Addr.AddressLine1))
				result.Add(Addr.AddressLine1);
			if (!string.IsNullOrEmpty(Addr.AddressLine2))
				result.Add(Addr.AddressLine2);
			if(!string.IsNullOrEmpty(Addr.PostalCode) || !string.IsNullOrEmpty(Addr.City))
				result.Add(string.Join(", ", new string[]{Addr.PostalCode, Addr.City}));
			if(!string.IsNullOrEmpty(Addr.Country))
				result.Add(Addr.Country);
			if(!string.IsNullOrEmpty(Addr.State))
				result.Add(Addr.State);

			return string.Join("\n", result.ToArray());
		}

		/// <summary>
		/// RETI becomes a ChangeOccupation with an empty occupation. Unlike the other readers, the
		/// cause is copied as is, with no null check.
		/// </summary>
		private ChangeOccupation readRetirement(GeneaGedcom.IndividualEvent IEvent, Individual Individual)
		{
			if (IEvent.Tag != "RETI")
			{
				throw new ArgumentException("IEvent must be a retirement (Tag RETI)");
			}

			ChangeOccupation ret = new ChangeOccupation();
			ret.Individual = Individual;
			ret.Date = this.readDateValue(IEvent.Date);
			ret.Occupation = "";
			ret.Cause = IEvent.Cause;

			return ret;
		}

		/// <summary>
		/// IMMI becomes a Relocation whose address comes from the event's address structure.
		/// </summary>
		private Relocation readImmigration(GeneaGedcom.IndividualEvent IEvent, Individual Individual)
		{
			if (IEvent.Tag != "IMMI")
			{
				throw new ArgumentException("IEvent must be an immigration (Tag IMMI)");
			}

			Relocation imm = new Relocation();
			imm.Individual = Individual;
			imm.Date = this.readDateValue(IEvent.Date);
			imm.Address = this.readAddress(IEvent.Address);
			imm.Cause = IEvent.Cause == null ? "" : IEvent.Cause;
			return imm;
		}

		/// <summary>
		/// EMIG becomes a Relocation with an empty address.
		/// </summary>
		private Relocation readEmmigration(GeneaGedcom.IndividualEvent IEvent, Individual Individual)
		{
			if (IEvent.Tag != "EMIG")
			{
				throw new ArgumentException("IEvent must be an emmigration (Tag EMIG)");
			}

			Relocation imm = new Relocation();
			imm.Individual = Individual;
			imm.Date = this.readDateValue(IEvent.Date);
			imm.Address = "";
			imm.Cause = IEvent.Cause == null ? "" : IEvent.Cause;

			return imm;
		}

		/// <summary>
		/// BAPM becomes a Baptism carrying only the person and the date.
		/// </summary>
		private Baptism readBaptism(GeneaGedcom.IndividualEvent IEvent, Individual Individual)
		{
			if (IEvent.Tag != "BAPM")
			{
				throw new ArgumentException("IEvent must be a baptism (Tag BAPM)");
			}

			Baptism bapt = new Baptism();
			bapt.Individual = Individual;
			bapt.Date = this.readDateValue(IEvent.Date);

			return bapt;
		}

		/// <summary>
		/// ADOP becomes an Adoption. When the event names an adoptive family, its couple is looked
		/// up, and AdoptedByWhichParent decides whether the husband, the wife or both are set as
		/// parents.
		/// </summary>
		private Adoption readAdoption(IndividualEventAdoption IEvent, Individual Individual)
		{
			if (IEvent.Tag != "ADOP")
			{
				throw new ArgumentException("IEvent must be an adoption (Tag ADOP)");
			}

			Adoption adoption = new Adoption();
			adoption.Address = readAddress(IEvent.Address);
			adoption.Cause = IEvent.Cause == null ? "" : IEvent.Cause;
			adoption.Date = this.readDateValue(IEvent.Date);
			adoption.Individual = Individual;

			if (IEvent.AdoptionFamily != null)
			{
				// Looked up with removeXRefTags, like the birth and child-to-family lookups, so the
				// key matches the form stored in the first pass.
				Int64[] couple = this.xRefToCouple[removeXRefTags(IEvent.AdoptionFamily.FamilyXRef)];
				AdoptedByWhichParent adoptedFrom = IEvent.AdoptionFamily.AdoptedByWhichParent;
				Individual husb = imExporterSet.Individuals.Importer.LoadObject(couple[0]);
				husb.Id = couple[0];
				Individual wif = imExporterSet.Individuals.Importer.LoadObject(couple[1]);
				wif.Id = couple[1];

				// Each chosen parent is saved only when its id is not 0. A value other than these
				// three cases leaves both parents unset.
				switch (adoptedFrom)
				{
					case AdoptedByWhichParent.Couple:
						adoption.Father = husb;
						adoption.Mother = wif;
						if (couple[0] != 0) husb.Id = imExporterSet.Individuals.Exporter.SaveObject(husb);
						if (couple[1] != 0) wif.Id = imExporterSet.Individuals.Exporter.SaveObject(wif);
						break;
					
					case AdoptedByWhichParent.Husband:
						adoption.Father = husb;
						if (couple[0] != 0) husb.Id = imExporterSet.Individuals.Exporter.SaveObject(husb); 
						break;
					
					case AdoptedByWhichParent.Wife:
						adoption.Mother = wif;
						if (couple[1] != 0) wif.Id = imExporterSet.Individuals.Exporter.SaveObject(wif);
						break;
				}
			}
			return adoption;

		}

		/// <summary>
		/// DEAT becomes a Death with address, cause, date and person.
		/// </summary>
		private Death readDeath(GeneaGedcom.IndividualEvent IEvent, Individual Individual)
		{
			if (IEvent.Tag != "DEAT")
			{
				throw new ArgumentException("IEvent must be an death (Tag DEAT)");
			}

			Death death = new Death();
			death.Address = this.readAddress(IEvent.Address);
			death.Cause = IEvent.Cause == null ? "" : IEvent.Cause;
			death.Date = this.readDateValue(IEvent.Date);
			death.Individual = Individual;

			return death;
		}

		/// <summary>
		/// EVEN gives a Funeral of unknown type only when its type text is exactly "Funeral"; any
		/// other type returns null, which readIndividual skips.
		/// </summary>
		private IndividualEvent readEvent(GeneaGedcom.IndividualEvent IEvent, Individual Individual)
		{
			if (IEvent.Tag != "EVEN")
			{
				throw new ArgumentException("IEvent must be an unknown event (Tag EVEN)");
			}

			if (IEvent.Type == "Funeral")
			{
				Funeral fu = new Funeral();
				fu.Address = this.readAddress(IEvent.Address);
				fu.Date = this.readDateValue(IEvent.Date);
				fu.Individual = Individual;
				fu.Type = FuneralType.Unknown;

				return fu;
			}

			return null;
		}

		/// <summary>
		/// CREM becomes a Funeral of type Cremation.
		/// </summary>
		private IndividualEvent readCremation(GeneaGedcom.IndividualEvent IEvent, Individual Individual)
		{
			if (IEvent.Tag != "CREM")
			{
				throw new ArgumentException("IEvent must be an cremation (Tag CREM)");
			}

			Funeral fu = new Funeral();
			fu.Address = this.readAddress(IEvent.Address);
			fu.Date = this.readDateValue(IEvent.Date);
			fu.Individual = Individual;
			fu.Type = FuneralType.Cremation;

			return fu;
		}

		/// <summary>
		/// BURI becomes a Funeral of type Burrial.
		/// </summary>
		private IndividualEvent readBurrial(GeneaGedcom.IndividualEvent IEvent, Individual Individual)
		{
			if (IEvent.Tag != "BURI")
			{
				throw new ArgumentException("IEvent must be an burrial (Tag BURI)");
			}

			Funeral fu = new Funeral();
			fu.Address = this.readAddress(IEvent.Address);
			fu.Date = this.readDateValue(IEvent.Date);
			fu.Individual = Individual;
			fu.Type = FuneralType.Burrial;

			return fu;
		}

		/// <summary>
		/// BIRT becomes a Birth. If the event names a family, the parents with an id other than 0
		/// are loaded from that family's couple, set on the birth and saved again.
		/// </summary>
		private Birth readBirth(IndividualEventBirth IEvent, Individual Individual)
		{
			if (IEvent.Tag != "BIRT")
			{
				throw new ArgumentException("IEvent must be a birth (Tag BIRT)");
			}

			Birth birth = new Birth();
			birth.Address = readAddress(IEvent.Address);
			birth.Child = Individual;
			birth.Date = readDateValue(IEvent.Date);

			if (IEvent.FamilyXref != null)
			{
				Int64[] couple = xRefToCouple[removeXRefTags(IEvent.FamilyXref)];
				
				Individual father;
				Individual mother;
				
				if (couple[0] != 0)
				{
					father = imExporterSet.Individuals.Importer.LoadObject(couple[0]);
					birth.Father = father;
					birth.Father.Id = couple[0];
					father.Id = imExporterSet.Individuals.Exporter.SaveObject(father);
				}

				if (couple[1] != 0)
				{
					mother = imExporterSet.Individuals.Importer.LoadObject(couple[1]);
					birth.Mother = mother;
					birth.Mother.Id = couple[1];
					mother.Id = imExporterSet.Individuals.Exporter.SaveObject(mother);
				}

			}


			return birth;
		}

		/// <summary>
		/// Fills the multimedia placeholder saved under the same id in the first pass with a copy
		/// of the blob bytes, its source fields and its notes, then saves it.
		/// </summary>
		private void readMultimediaObject(MultimediaRecord MORecord, string SourceName)
		{
			imExporterSet.ImportersEnabled = false;

			Int64 id = xrefToId(MORecord.XRef);
			MultimediaObject mo = imExporterSet.MultimediaObjects.Importer.LoadObject(id);
			mo.Id = id;
			if(MORecord.Blob != null && MORecord.Blob.BinaryData !=null) mo.BinaryData = MORecord.Blob.BinaryData.Clone() as byte[];
			mo.SourceType = "Gedcom";
			mo.SourceOrigin = SourceName;
			mo.SourceIndex = 1;	//multimediafiles will not be extracted
								//--> sourceindex = 1 won't violate unique constraint
			mo.SourceNumber = (int)id;
			mo.Description = readNoteStructures(MORecord.Notes);

			mo.Id = imExporterSet.MultimediaObjects.Exporter.SaveObject(mo);
			imExporterSet.ImportersEnabled = true;
		}

		/// <summary>
		/// Converts a GEDCOM personal name. A null name gives an empty IndividualName. When
		/// separate name pieces exist, the pieces are used and the full name only supplies the
		/// display text. Otherwise the full name is parsed, and text that IndividualName.Parse
		/// rejects with FormatException is kept whole through the constructor.
		/// </summary>
		private IndividualName readIndividualName(PersonalName Name)
		{
			if (Name == null)
				return new IndividualName();

			if (Name.HasSeperatedNamePieces)
			{
				IndividualName orig = IndividualName.Parse(Name.Name);
				return new IndividualName
				{
					DisplayName = orig.ToString(),
					Given = Name.NamePieceGiven == null ? "" : Name.NamePieceGiven,
					Nickname = Name.NamePieceNickname == null ? "" : Name.NamePieceNickname,
					Prefix = Name.NamePiecePrefix == null ? "" : Name.NamePiecePrefix,
					Suffix = Name.NamePieceSuffix == null ? "": Name.NamePieceSuffix,
					Surname = Name.NamePieceSurname == null ? "" : Name.NamePieceSurname,
					SurnamePrefix = Name.NamePieceSurnamePrefix == null ? "" : Name.NamePieceSurnamePrefix
				};
			}
			else
			{
				try
				{
					return IndividualName.Parse(Name.Name);
				}
				catch (FormatException)
				{
					return new IndividualName(Name.Name);
				}

			}
		}

		private String removeXRefTags(String XRef)
		{
			if (XRef == null)
				return XRef;
			
			Regex reg = new Regex(@"^@(\w+)@$");
			Match mat = reg.Match(XRef);
			if (mat.Success)
			{
				return mat.Groups[1].Value;
			}
			else
				return XRef;
		}
	}
}
