using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Genea.Tools.Migration.Version0
{
	/// <summary>
	/// Migrates version 0 data to version 1.
	/// </summary>
	public class Version0Migrator : Migrator
	{
		#region Events
		
		/// <summary>
		/// Private event with no subscriber until Load runs; raising it earlier would hit null.
		/// </summary>
		private event EventHandler skippedIndividualEvent;
		#endregion
		
		#region Fields
		
		/// <summary>
		/// Events wait here for their place record; a place read before its events finds nothing to
		/// update.
		/// </summary>
		private readonly Dictionary<long, List<IndividualEvent>> cityIdToIEvent;

        /// <summary>
        /// Ids already announced, so each parent is reported once across all persons.
        /// </summary>
        private readonly List<long> occuredIndividualIds;

        private readonly Version0Reader dataReader;
		#endregion
		
		#region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="DataReader">Reads data from Genea.</param>
		public Version0Migrator(Version0Reader DataReader)
		{
			cityIdToIEvent = new Dictionary<long, List<IndividualEvent>>();
            occuredIndividualIds = new List<long>();
            
			dataReader = DataReader;
			// Reader events route each old record type to its migration method.
			dataReader.ReadGescannteSeite += dataReader_ReadGescannteSeite;
			dataReader.ReadHeirat += dataReader_ReadHeirat;
			dataReader.ReadOrt += dataReader_ReadOrt;
			dataReader.ReadPerson += dataReader_ReadPerson;
			dataReader.ReadVerweis += dataReader_ReadVerweis;
		}

        #region EventReading

        /// <summary>
        /// Converts old <c>Verweis</c> (<c>MultimediaLink</c>) to new <c>MultimediaLink</c>.
        /// </summary>
        private void dataReader_ReadVerweis(object sender, SimpleEventArgs<Verweis> e)
        {
            MigrateVerweis(e.Object);
        }

        /// <summary>
        /// Converts old <c>Person</c> to new <c>Individual</c>.
        /// </summary>
        private void dataReader_ReadPerson(object sender, SimpleEventArgs<Person> e)
        {
            MigratePerson(e.Object);
        }

        /// <summary>
        /// Updates events with the name of the place.
        /// </summary>
        private void dataReader_ReadOrt(object sender, SimpleEventArgs<Ort> e)
        {
            MigrateOrt(e.Object);
        }

        /// <summary>
        /// Converts old <c>Heirat</c> (<c>Marriage</c>) to new <c>Marriage</c>.
        /// </summary>
        private void dataReader_ReadHeirat(object sender, SimpleEventArgs<Heirat> e)
        {
            MigrateHeirat(e.Object);
        }

        /// <summary>
        /// Converts old <c>GescannteSeite</c> (<c>MultimediaObject</c>) to new <c>MultimediaObject</c>.
        /// </summary>
        private void dataReader_ReadGescannteSeite(object sender, SimpleEventArgs<GescannteSeite> e)
        {
            MigrateGescannteSeite(e.Object);
        }
        #endregion

        #endregion
        
        #region Methods

        /// <summary>
        /// Loads the data from the datasource. The caller of this method should
        /// register itself at the given event handlers.
        /// </summary>
        /// <param name="Stats">A statistics class to write any
        /// statistical information into.</param>
        public override void Load(MigrationStatistics Stats)
		{
			// Each Load call adds another handler, so repeated loads would count each skip more
			// than once.
			skippedIndividualEvent += delegate { Stats.IndividualEventsSkipped++; };
			dataReader.Load(Stats);
		}
        

		/// <summary>
        /// Converts the given old <c>Person</c> to a new <c>Individual</c> and
        /// gets a list of all related events.
        /// </summary>
        /// <param name="Person">The old <c>Person</c> to convert.</param>
		public void MigratePerson(Person Person)
		{
			Trace.WriteLine(String.Format(LogMessages.Version0MigratorMigratePerson, Person, Person.Id), TraceCategories.Migration);
			Individual indi = new Individual();
			// Autoload stays off so building events does not query the datasource during
			// migration.
			indi.AutoloadEvents = false;
			Baptism baptism = null;
			Birth birth = null;
			Death death = null;
			Relocation relocation = null;
			ChangeOccupation occupation = null;
			
			bool isBirthLongevityEvent = false;
			bool isRelocationLongevityEvent = false;
			
			// The birth event is created on first need; every check below reuses the same
			// instance.
			if (Person.VaterId != 0)
			{
				if (birth == null)
				{
					birth = new Birth();
					birth.Child = indi;
					indi.Events.Add(birth.Id, birth);
				}
				
				Individual fy = new Individual();
				fy.AutoloadEvents = false;
				// Parents are bare placeholders carrying only the id.
				fy.Id = Person.VaterId;
				birth.Father = fy;
			}
			
			if (Person.MutterId != 0)
			{
				if (birth == null)
				{
					birth = new Birth();
					birth.Child = indi;
					indi.Events.Add(birth.Id, birth);
				}
				
				Individual my = new Individual();
				my.AutoloadEvents = false;
				my.Id = Person.MutterId;
				birth.Mother = my;
			}
			
			
			if (Person.Vorname != "")
			{
				if (birth == null)
				{
					birth = new Birth();
					birth.Child = indi;
					indi.Events.Add(birth.Id, birth);
				}
				// The name is read, changed and assigned back, so any side effects of the setter
				// apply.
				IndividualName name = birth.NewName;
				name.Given = Person.Vorname;
				birth.NewName = name;
			}
			
			if (Person.Nachname != "")
			{
				if (birth == null)
				{
					birth = new Birth();
					birth.Child = indi;
					indi.Events.Add(birth.Id, birth);
				}
				IndividualName name = birth.NewName;
				name.Surname = Person.Nachname;
				birth.NewName = name;
			}
			
			switch (Person.Geschlecht)
			{
				case "maennlich":
					indi.Gender = Gender.Male;
					break;
				case "weiblich":
					indi.Gender = Gender.Female;
					break;
				default:
					indi.Gender = Gender.Unknown;
					break;
			}

			// "00000000" marks a missing date in the old data.
			if (Person.Geburtsdatum != "00000000")
			{
                if (birth == null)
                {
                    birth = new Birth();
                    birth.Child = indi;
                    indi.Events.Add(birth.Id, birth);
                }
                birth.Date = (Date)Person.Geburtsdatum;
			}
			
			if (Person.Taufdatum != "00000000")
			{
				if (baptism == null)
				{
					baptism = new Baptism();
					baptism.Individual = indi;
					indi.Events.Add(baptism.Id, baptism);
				}
				baptism.Date = (Date)Person.Taufdatum;
			}

			if (Person.GeburtsortId != 0L)
			{
				if (birth == null)
				{
					birth = new Birth();
					birth.Child = indi;
					indi.Events.Add(birth.Id, birth);
				}
				
				// A birth with a place is held back until its place arrives, then raised from
				// MigrateOrt.
				isBirthLongevityEvent = true;
				storeIEventForUpdate(Person.GeburtsortId, birth);
			}
			
			// People who lived longer at the same place have their address directly in the database
			if (Person.Geburtsanschrift != "")
			{
				if (birth == null)
				{
					birth = new Birth();
					birth.Child = indi;
					indi.Events.Add(birth.Id, birth);
				}
				
				birth.AddressOfBirth = Person.Geburtsanschrift;
			}

			if (Person.Sterbedatum != "00000000")
			{
				if (death == null)
				{
					death = new Death();
					death.Individual = indi;
					indi.Events.Add(death.Id, death);
				}
				
				death.Date = (Date)Person.Sterbedatum;
			}

			if (Person.WohnortId != 0L)
			{
				if (relocation == null)
				{
					relocation = new Relocation();
					relocation.Individual = indi;
					indi.Events.Add(relocation.Id, relocation);
				}
				
				isRelocationLongevityEvent = true;
				
				storeIEventForUpdate(Person.WohnortId, relocation);
			}
			
			// People who lived longer at the same place have their address directly in the database
			if (Person.Wohnanschrift != "")
			{
				if (relocation == null)
				{
					relocation = new Relocation();
					relocation.Individual = indi;
					indi.Events.Add(relocation.Id, relocation);
				}
				
				relocation.Address = Person.Wohnanschrift;
			}

			if (Person.Beruf != "")
			{
				if (occupation == null)
				{
					occupation = new ChangeOccupation();
					occupation.Individual = indi;
					indi.Events.Add(occupation.Id, occupation);
				}
				
				occupation.Occupation = Person.Beruf;
			}
			
			// The id is set only after all events are attached.
			indi.Id = Person.Id;
			
			// Parents are raised before the child so they exist when the child refers to them.
			if (birth != null && birth.FatherId != 0 && !occuredIndividualIds.Contains(birth.FatherId))
            {
                fireReadIndividualEvent(birth.Father);
                occuredIndividualIds.Add(birth.FatherId);
            }
            if (birth != null && birth.MotherId != 0 && !occuredIndividualIds.Contains(birth.MotherId))
            {
                fireReadIndividualEvent(birth.Mother);
                occuredIndividualIds.Add(birth.MotherId);
            }
        
            
			// The person's own id is recorded but the person is raised even if already seen as a
			// parent.
			if (!occuredIndividualIds.Contains(indi.Id))
                occuredIndividualIds.Add(indi.Id);
			fireReadIndividualEvent(indi);
			if (baptism != null)
				fireReadIndividualEventEvent(baptism);
			// Held-back birth and relocation are raised later by MigrateOrt, once each.
			if (birth != null && !isBirthLongevityEvent)
				fireReadIndividualEventEvent(birth);
			if (death != null)
				fireReadIndividualEventEvent(death);
			if (relocation != null && !isRelocationLongevityEvent)
				fireReadIndividualEventEvent(relocation);
			if (occupation != null)
				fireReadIndividualEventEvent(occupation);
		}

		/// <summary>
        /// Converts the given old <c>Heirat</c> to a new <c>Marriage</c>.
        /// </summary>
        /// <param name="Heirat">The old <c>Heirat</c> to convert.</param>
		public void MigrateHeirat(Heirat Heirat)
		{
			Trace.WriteLine(String.Format(LogMessages.Version0MigratorMigrateMarriage, Heirat, Heirat.Id), TraceCategories.Migration);
			Marriage marriage = new Marriage();
			marriage.Id = Heirat.Id;
			// Marriage ids are reused from the old records.
			marriage.Date = (Date)Heirat.Datum;
			
			Individual gr = new Individual();
			gr.AutoloadEvents = false;
			gr.Id = Heirat.BraeutigamId;
			marriage.Husband = gr;
			
			Individual br = new Individual();
			br.AutoloadEvents = false;
			br.Id = Heirat.BrautId;
			marriage.Wife = br;
			
			// The name is copied out, edited and assigned back, so the setter sees the change.
			IndividualName name = marriage.NewNameWife;
			name.Surname = Heirat.NachnameNachHeiratBraut;
			marriage.NewNameWife = name;
			
			name = marriage.NewNameHusband;
			name.Surname = Heirat.NachnameNachHeiratBraeutigam;
			marriage.NewNameHusband = name;
			
			try
			{
				fireReadIndividualEventEvent(marriage);
			}
			catch (InvalidOperationException)
			{
				// A marriage rejected with InvalidOperationException is counted as skipped; other
				// exceptions propagate.
				skippedIndividualEvent(this, new EventArgs());
			}
		}
		
		/// <summary>
        /// Converts the given old <c>Ort</c> to a different address string for
        /// more than one new <c>IndividualEvent</c>.
        /// </summary>
        /// <param name="Ort">The old <c>Ort</c> to convert.</param>
		public void MigrateOrt(Ort Ort)
		{
			Trace.WriteLine(String.Format(LogMessages.Version0MigratorMigrateTown, Ort, Ort.Id), TraceCategories.Migration);
			// Places with no waiting events are ignored.
			if (cityIdToIEvent.ContainsKey(Ort.Id))
			{
				foreach (IndividualEvent indiEvent in cityIdToIEvent[Ort.Id])
				{
					Relocation relocation = indiEvent as Relocation;
					Birth birth = indiEvent as Birth;
					if (relocation != null)
					{
						if (relocation.Address != "")
							relocation.Address += ", " + Ort.PLZ + " " + Ort.Name;
						else
							relocation.Address = Ort.PLZ + " " + Ort.Name;
						fireReadIndividualEventEvent(relocation);
					}
					else if (birth != null)
					{
						if (birth.AddressOfBirth != "")
							birth.AddressOfBirth = birth.AddressOfBirth + ", " + Ort.PLZ + " " + Ort.Name;
						else
							birth.AddressOfBirth = Ort.PLZ + " " + Ort.Name;
						fireReadIndividualEventEvent(birth);
					}
				}
			}
		}
		
		/// <summary>
        /// Converts the given old <c>GescannteSeite</c> to a new <c>MultimediaObject</c>.
        /// </summary>
        /// <param name="Seite">The old <c>GescannteSeite</c> to convert.</param>
		public void MigrateGescannteSeite(GescannteSeite Seite)
		{
			Trace.WriteLine(String.Format(LogMessages.Version0MigratorMigrateImage, Seite, Seite.Id), TraceCategories.Migration);
			MultimediaObject multimedia = new MultimediaObject();
			multimedia.Id = Seite.Id;
			multimedia.SourceType = Seite.Buchtyp;
			// Int32.Parse throws on a non-numeric book number or page, stopping the migration of
			// this page.
			multimedia.SourceNumber = Int32.Parse(Seite.BuchNr);
			multimedia.SourceIndex = Int32.Parse(Seite.Seite);
			multimedia.BinaryData = Seite.Bilddaten;
			
			fireReadMultimediaObjectEvent(multimedia);
		}
		
		/// <summary>
        /// Converts the given old <c>Verweis</c> to a new <c>MultimediaLink</c>.
        /// </summary>
        /// <param name="Verweis">The old <c>Verweis</c> to convert.</param>
		public void MigrateVerweis(Verweis Verweis)
		{
			Trace.WriteLine(String.Format(LogMessages.Version0MigratorMigrateImageLink, Verweis, Verweis.Id), TraceCategories.Migration);
			MultimediaLink link = new MultimediaLink();
			link.Id = Verweis.Id;
			// A record is a marriage ("Heirat", kept as an event) or a person; backups name no type.
			link.LinkTo = Verweis.Typ == "Heirat" ? MultimediaLinkType.IndividualEvent : MultimediaLinkType.Individual;
			link.RecordId = Verweis.DatensatzId;
			link.MultimediaId = Verweis.GescannteSeiteId;
			
			fireReadMultimediaLinksEvent(link);
		}

        /// <summary>
        /// Stores information temporarily, so that it can be updated later.
        /// </summary>
        /// <param name="OrtId">The id of the location that came with information the individual
        /// event.</param>
        /// <param name="IEvent">The individual event to store until the given
        /// location with the id mentioned above is read.</param>
		private void storeIEventForUpdate(long OrtId, IndividualEvent IEvent)
		{
			// One place id can collect events from many persons.
			if (cityIdToIEvent.ContainsKey(OrtId))
				cityIdToIEvent[OrtId].Add(IEvent);
			else
				cityIdToIEvent.Add(OrtId, new List<IndividualEvent>(new IndividualEvent[] { IEvent }));
		}
		#endregion
	}
}
