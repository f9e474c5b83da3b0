/*
 * Converts a collection of Genea individuals into a lineage-linked GEDCOM structure and hands it
 * to the GeneaGedcom writer for output to a stream. Write first resets the per-run state. It then
 * converts each individual into an individual record, and while doing so collects the families
 * implied by births, adoptions, marriages and divorces, plus the multimedia objects the person
 * links to. After that it turns the collected families into family records and finally appends the
 * multimedia records. Family conversion relies on the dictionary of already-converted individuals
 * to add child and spouse links back onto their records, so all individuals must be converted
 * before any family.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Genea.ImExport.GEDCOM;
using GeneaGedcom;
using GeneaGedcom.Writer;
using Trailer = GeneaGedcom.Trailer;
using NoteStructure = GeneaGedcom.NoteStructure;

namespace Genea.ImExport.GEDCOM {
    /// <summary>
    /// Conversion state lives in instance fields that each call to Write overwrites, so one
    /// instance can write several documents one after another, each starting from empty state.
    /// </summary>
    public class GedcomWriter {
        #region Data

        /// <summary>
        /// Numeric part of the next family XRef; set to 1 at the start of each Write and
        /// incremented by convertFamily.
        /// </summary>
        private int nextFamilyXRefId;
        /// <summary>
        /// Families collected as a side effect of convertIndividual, read by Write only after every
        /// individual has been converted.
        /// </summary>
        private FamilyCollection families;
        /// <summary>
        /// Maps each exported individual's Id to its record, so convertFamily can attach child and
        /// spouse links and can tell whether a parent or child belongs to this export.
        /// </summary>
        private Dictionary<long, IndividualRecord> processedIndividuals;
        /// <summary>
        /// Multimedia objects referenced by exported individuals, keyed by Id so each object is
        /// written once even when several persons link to it.
        /// </summary>
        private Dictionary<Int64, MultimediaObject> multimediaObjects;
        /// <summary>
        /// Library writer that serialises the finished LineageLinkedGedcom; created once per
        /// instance and reused by every Write.
        /// </summary>
        private readonly GeneaGedcom.Writer.GedcomWriter writer;

        /// <summary>
        /// Maps three-letter ISO 639 language codes to GEDCOM language values; several codes can
        /// share one value, for example both "deu" and "ger" give German.
        /// </summary>
        private static readonly Dictionary<string, Language> languageCodeMap;

        /// <summary>
        /// Fills the map once per process. Dictionary.Add throws on a repeated key, so each code
        /// may appear only once here, or the type initialiser fails and the class becomes unusable.
        /// </summary>
        static GedcomWriter() {
            languageCodeMap = new Dictionary<string, Language>();

            // From LDS Genealogy Standard
            languageCodeMap.Add("afr", Language.Afrikaans);
            languageCodeMap.Add("alb", Language.Albanian);
            languageCodeMap.Add("sqi", Language.Albanian); // alternate value
            languageCodeMap.Add("ang", Language.AnglicSaxonTheodiscaOldEnglish);
            languageCodeMap.Add("cat", Language.Catalan);
            languageCodeMap.Add("ces", Language.CzechSlovak);
            languageCodeMap.Add("cze", Language.CzechSlovak);
            languageCodeMap.Add("dan", Language.Danish);
            languageCodeMap.Add("dut", Language.DutchFlemish);
            languageCodeMap.Add("nld", Language.DutchFlemish);
            languageCodeMap.Add("dum", Language.DutchFlemish);
            languageCodeMap.Add("eng", Language.English);
            languageCodeMap.Add("epo", Language.Esperanto);
            languageCodeMap.Add("est", Language.Estonian);
            languageCodeMap.Add("fao", Language.Faroese);
            languageCodeMap.Add("fin", Language.Finnish);
            languageCodeMap.Add("deu", Language.German);
            languageCodeMap.Add("ger", Language.German);
            languageCodeMap.Add("haw", Language.Hawaiian);
            languageCodeMap.Add("hun", Language.Hungarian);
            languageCodeMap.Add("ice", Language.IcelandicFaroese);
            languageCodeMap.Add("isl", Language.IcelandicFaroese);
            languageCodeMap.Add("ind", Language.Indonesian);
            languageCodeMap.Add("ita", Language.Italian);
            languageCodeMap.Add("lav", Language.Latvian);
            languageCodeMap.Add("lit", Language.Lithuanian);
            languageCodeMap.Add("nav", Language.Navajo);
            languageCodeMap.Add("nno", Language.Norwegian);
            languageCodeMap.Add("nob", Language.Norwegian);
            languageCodeMap.Add("nor", Language.Norwegian);
            languageCodeMap.Add("pol", Language.Polish);
            languageCodeMap.Add("por", Language.Portuguese);
            languageCodeMap.Add("cpp", Language.Portuguese); // alternate value
            languageCodeMap.Add("ron", Language.Romanian);
            languageCodeMap.Add("rum", Language.Romanian);
            languageCodeMap.Add("hrv", Language.SerboCroatian);
            languageCodeMap.Add("scr", Language.SerboCroatian);
            languageCodeMap.Add("slk", Language.SlovakCzech);
            languageCodeMap.Add("slo", Language.SlovakCzech);
            languageCodeMap.Add("slv", Language.Slovene);
            languageCodeMap.Add("spa", Language.Spanish);
            languageCodeMap.Add("swe", Language.Swedish);
            languageCodeMap.Add("crh", Language.Turkish); // a type of Turkish
            languageCodeMap.Add("ota", Language.Turkish); // a type of Turkish
            languageCodeMap.Add("tur", Language.Turkish);
            languageCodeMap.Add("wen", Language.SorbianLusatianWend);

            // From extended language list
            languageCodeMap.Add("amh", Language.Amharic);
            languageCodeMap.Add("ara", Language.Arabic);
            languageCodeMap.Add("jrb", Language.Arabic);
            languageCodeMap.Add("arm", Language.Armenian);
            languageCodeMap.Add("hye", Language.Armenian);
            languageCodeMap.Add("asm", Language.Assamese);
            languageCodeMap.Add("bel", Language.Belorusian);
            languageCodeMap.Add("ben", Language.Bengali);
            languageCodeMap.Add("bra", Language.BrahuiBalochiSouthernBalochiMakraniBalochi);
            languageCodeMap.Add("bul", Language.Bulgarian);
            languageCodeMap.Add("bur", Language.Burmese);
            languageCodeMap.Add("mya", Language.Burmese);
            languageCodeMap.Add("yue", Language.Cantonese);
            languageCodeMap.Add("chu", Language.ChurchSlavonic);
            languageCodeMap.Add("doi", Language.DogriDongra);
            languageCodeMap.Add("dgr", Language.DogriDongra);
            languageCodeMap.Add("geo", Language.Georgian);
            languageCodeMap.Add("kat", Language.Georgian);
            languageCodeMap.Add("grc", Language.Greek);
            languageCodeMap.Add("ell", Language.Greek);
            languageCodeMap.Add("xxx", Language.Greek);
            languageCodeMap.Add("guj", Language.Gujarati);
            languageCodeMap.Add("heb", Language.Hebrew);
            languageCodeMap.Add("hin", Language.Hindi);
            languageCodeMap.Add("jpn", Language.Japanese);
            languageCodeMap.Add("kan", Language.Kannada);
            languageCodeMap.Add("khm", Language.Khmer);
            languageCodeMap.Add("mkh", Language.Khmer);
            languageCodeMap.Add("kok", Language.KonkaniGoanese);
            languageCodeMap.Add("kor", Language.Korean);
            languageCodeMap.Add("lah", Language.LahndaPunjabiWesternPunjabi);
            languageCodeMap.Add("lao", Language.Lao);
            languageCodeMap.Add("mac", Language.Macedonian);
            languageCodeMap.Add("mkd", Language.Macedonian);
            languageCodeMap.Add("mai", Language.Maithili);
            languageCodeMap.Add("mal", Language.Malayalam);
            languageCodeMap.Add("mdr", Language.Mandar); // used in Indonesian area
            languageCodeMap.Add("mni", Language.MeeteiManipuri);
            languageCodeMap.Add("mar", Language.Marathi);
            languageCodeMap.Add("mrw", Language.MarwariMarvari);
            languageCodeMap.Add("nep", Language.Nepali);
            languageCodeMap.Add("ori", Language.Oriya);
            languageCodeMap.Add("pli", Language.Pali);
            languageCodeMap.Add("pan", Language.Panjabi);
            languageCodeMap.Add("fas", Language.PersianFarsi);
            languageCodeMap.Add("per", Language.PersianFarsi);
            languageCodeMap.Add("jpr", Language.PersianFarsi); // Judeo-Persian
            languageCodeMap.Add("peo", Language.PersianFarsi); // Old Persian
            languageCodeMap.Add("pra", Language.PrakritBagheli);
            languageCodeMap.Add("pus", Language.Pashto);
            languageCodeMap.Add("raj", Language.Rajasthani);
            languageCodeMap.Add("rus", Language.Russian);
            languageCodeMap.Add("san", Language.Sanskrit);
            languageCodeMap.Add("scc", Language.SerbianCyrillic);
            languageCodeMap.Add("srp", Language.SerbianCyrillic);
            languageCodeMap.Add("tgl", Language.ManilaTagalog); // ancestor to Filipino
            languageCodeMap.Add("tam", Language.Tamil);
            languageCodeMap.Add("tel", Language.Telugu);
            languageCodeMap.Add("tha", Language.Thai);
            languageCodeMap.Add("bod", Language.Tibetan);
            languageCodeMap.Add("sit", Language.Tibetan);
            languageCodeMap.Add("tib", Language.Tibetan);
            languageCodeMap.Add("ukr", Language.Ukrainian);
            languageCodeMap.Add("urd", Language.Urdu);
            languageCodeMap.Add("vie", Language.Vietnamese);
            languageCodeMap.Add("yid", Language.Yiddish);
        }
        #endregion

        #region Init and Destroy

        public GedcomWriter() {
            writer = new GeneaGedcom.Writer.GedcomWriter();
        }

        #endregion

        #region Methods

        #region public Methods

        /// <summary>
        /// Exports the given individuals as one GEDCOM document to Stream. The header language
        /// comes from Options.CultureInfo. Multimedia links and records are produced only when
        /// Options.ExportMultimediaObjects is set. Individuals is enumerated exactly once.
        /// </summary>
        public void Write(
            Stream Stream,
            IEnumerable<Individual> Individuals,
            GedcomHeaderInformation HeaderInformatiom,
            GedcomWriterOptions Options) {
            Trace.WriteLine(LogMessages.GedcomWriterStart, TraceCategories.Gedcom);
            // clear data / start with new data at each write
            nextFamilyXRefId = 1;
            families = new FamilyCollection();
            multimediaObjects = new Dictionary<long, MultimediaObject>();
            processedIndividuals = new Dictionary<long, IndividualRecord>();

            var gedcom = new LineageLinkedGedcom();
            gedcom.Header = createHeader(Options, HeaderInformatiom);
            gedcom.Trailer = new Trailer();
            foreach (Individual individual in Individuals) {
                Trace.WriteLine(
                    string.Format(LogMessages.GedcomWriterAddIndividual, individual, individual.Id),
                    TraceCategories.Gedcom);
                // Besides returning the record, conversion adds families to the families field
                // and, if enabled, multimedia objects to multimediaObjects.
                IndividualRecord indiRec = convertIndividual(individual, Options.ExportMultimediaObjects);
                gedcom.Records.Add(indiRec);
                // Dictionary.Add throws ArgumentException if the same Id occurs twice in
                // Individuals; by then the record has already been added to gedcom.Records.
                processedIndividuals.Add(individual.Id, indiRec);
            }
            // By now all individuals have been added, so convertFamily can find every child and
            // spouse record. Persons outside Individuals are left out of the families.
            foreach (Family family in families) {
                // A parent id of 0 stands for no known parent here; a family with only one known
                // parent is skipped entirely, so its children get no FAMC link from it.
                if (family.FatherId != 0 &&
                    family.MotherId != 0) {
                    // only known parents
                    Trace.WriteLine(string.Format(LogMessages.GedcomWriterAddFamily, family), TraceCategories.Gedcom);
                    gedcom.Records.Add(convertFamily(family));
                }
            }
            Trace.WriteLine(LogMessages.GedcomWriterWrite, TraceCategories.Gedcom);
            // multimediaObjects is only filled when the same option was passed to
            // convertIndividual, so this check keeps links and records consistent.
            if (Options.ExportMultimediaObjects) {
                foreach (MultimediaObject multiMediaObject in multimediaObjects.Values) {
                    MultimediaRecord multimediaRecord = convertMultimediaObject(multiMediaObject);
                    gedcom.Records.Add(multimediaRecord);
                }
            }
            // Records are emitted in the order added: all individuals, then families, then
            // multimedia objects.
            writer.Write(gedcom, Stream);
            Trace.WriteLine(LogMessages.GedcomWriterWriteFinish, TraceCategories.Gedcom);
        }

        /// <summary>
        /// The static map's keys, i.e. the culture language codes for which createHeader sets a
        /// language other than Undefined.
        /// </summary>
        public static IEnumerable<string> SupportedLanguageCodes {
            get { return languageCodeMap.Keys; }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Embeds the object's binary data as a blob under the XRef "M" + id, matching the
        /// links written in convertIndividual. The note joins the four source fields with single
        /// spaces, in the order origin, type, number, index.
        /// </summary>
        private GeneaGedcom.MultimediaRecord convertMultimediaObject(MultimediaObject mo) {
            GeneaGedcom.MultimediaRecord newMm;
            newMm = new MultimediaRecord("M" + mo.Id);
            newMm.Blob = new MultimediaRecord.Blob_();
            newMm.Blob.BinaryData = mo.BinaryData;
            newMm.Notes = new List<NoteStructure>();
            // For origin "Book", type "A", number 3 and index 2 the note reads "Book A 3 2"; empty
            // fields still leave their separating spaces.
            newMm.Notes.Add(new NoteStructure(String.Format("{0} {1} {2} {3}", mo.SourceOrigin, mo.SourceType, mo.SourceNumber, mo.SourceIndex)));  
            return newMm;
        }

        /// <summary>
        /// Builds the HEAD record; each source field is set only when its text is non-empty, so
        /// absent values produce no tag.
        /// </summary>
        private Header createHeader(GedcomWriterOptions Options, GedcomHeaderInformation HeaderInformation) {
            Trace.WriteLine(LogMessages.GedcomWriterCreateHeader, TraceCategories.Gedcom);
            var header = new Header();
            header.HeadSource = new HeadSource();
            if (!string.IsNullOrEmpty(HeaderInformation.ApprovedSystemId)) {
                header.HeadSource.ApprovedSystemId = HeaderInformation.ApprovedSystemId;
            }
            if (!string.IsNullOrEmpty(HeaderInformation.ApplicationVendor)) {
                // The corporation sub-structure is created only when there is a vendor name to put
                // into it.
                header.HeadSource.Corporation = new HeadSource.Corporation_();
                header.HeadSource.Corporation.Name = HeaderInformation.ApplicationVendor;
            }
            if (!string.IsNullOrEmpty(HeaderInformation.ApplicationName)) {
                header.HeadSource.ProductName = HeaderInformation.ApplicationName;
            }
            if (!string.IsNullOrEmpty(HeaderInformation.ApplicationVersionNumber)) {
                header.HeadSource.VersionNumber = HeaderInformation.ApplicationVersionNumber;
            }
            // For example, a German CultureInfo has ThreeLetterISOLanguageName "deu", which maps
            // to Language.German; a culture whose code is not in the map gets Language.Undefined.
            if (languageCodeMap.ContainsKey(Options.CultureInfo.ThreeLetterISOLanguageName)) {
                header.LanguageOfText = languageCodeMap[Options.CultureInfo.ThreeLetterISOLanguageName];
            } else {
                header.LanguageOfText = Language.Undefined;
            }
            return header;
        }

        /// <summary>
        /// Builds the INDI record, with an XRef equal to the individual's Id as text, and as side
        /// effects registers families and multimedia objects for later output by Write.
        /// </summary>
        private IndividualRecord convertIndividual(
            Individual Indi,
            bool processMultimediaLinks) {
            var indiRec = new IndividualRecord(Indi.Id.ToString());
            List<IndividualEvent> individualEvents = new List<IndividualEvent>();
            List<IndividualEvent> FamilyEvents = new List<IndividualEvent>();
            List<IndividualEvent> IndividualAttributes = new List<IndividualEvent>();
            // Sorts events into individual events, family events and attributes. Birth and
            // Adoption go into both the individual list and the family list. Event types not named
            // in the switch are ignored here, though name changes are picked up by a later loop.
            foreach (IndividualEvent currentEvent in Indi.Events.Values) {
                switch (currentEvent.EventType) {
                    case EventTypes.Birth:
                    case EventTypes.Adoption:
                        individualEvents.Add(currentEvent);
                        FamilyEvents.Add(currentEvent);
                        break;
                    case EventTypes.Baptism:
                    case EventTypes.Death:
                    case EventTypes.Funeral:
                        individualEvents.Add(currentEvent);
                        break;
                    case EventTypes.Relocation: // attribute event
                    case EventTypes.ChangeOccupation: // attribute event
                        IndividualAttributes.Add(currentEvent);
                        break;
                    case EventTypes.Marriage:
                    case EventTypes.Divorce:
                        FamilyEvents.Add(currentEvent);
                        break;
                }
            }
            // Any gender other than Male or Female is written as Sex.Undefined.
            if (Indi.Gender == Gender.Male) {
                indiRec.Sex = Sex.Male;
            } else if (Indi.Gender == Gender.Female) {
                indiRec.Sex = Sex.Female;
            } else {
                indiRec.Sex = Sex.Undefined;
            }
            // The runtime type decides which overload is used; an attribute event of any other
            // runtime type is skipped.
            foreach (IndividualEvent attribEvent in IndividualAttributes) {
                IndividualAttribute newIndiAttrib;
                if (attribEvent is ChangeOccupation) {
                    newIndiAttrib = convertToIndividualAttribute(attribEvent as ChangeOccupation);
                } else if (attribEvent is Relocation) {
                    newIndiAttrib = convertToIndividualAttribute(attribEvent as Relocation);
                } else {
                    continue;
                }
                indiRec.Attributes.Add(newIndiAttrib);
            }
            foreach (IndividualEvent it in individualEvents) {
                GeneaGedcom.IndividualEvent newIndiEvent;
                // Dispatches to the overload for the runtime type. The Birth overload returns null
                // when the birth belongs to another person, and the null check below drops that
                // result.
                if (it is Adoption) {
                    newIndiEvent = convertToIndividualEvent(it as Adoption);
                } else if (it is Death) {
                    newIndiEvent = convertToIndividualEvent(it as Death);
                } else if (it is Birth) {
                    newIndiEvent = convertToIndividualEvent(it as Birth, Indi);
                } else if (it is Baptism) {
                    newIndiEvent = convertToIndividualEvent(it as Baptism);
                } else if (it is Funeral) {
                    newIndiEvent = convertToIndividualEvent(it as Funeral);
                } else {
                    continue;
                }
                if (newIndiEvent != null) {
                    indiRec.IndividualEvents.Add(newIndiEvent);
                }
            }
            // Each birth of this person's children, in ascending order, adds a family made of that
            // birth's father, mother and child.
            foreach (Birth birth in Indi.GetBirthsOfChildren(SortOrder.Ascending)) {
                Family family = new Family(birth.FatherId, birth.MotherId, birth.ChildId);
                families.Add(family);
            }
            // Every event implementing IChangeName adds a name, whatever its EventType, so the
            // same event may also have been sorted into one of the lists above.
            foreach (IndividualEvent evt in Indi.Events.Values) {
                if (evt is IChangeName) {
                    IChangeName rename = evt as IChangeName;
                    PersonalName newIndiName = convertToPersonalName(rename, Indi);
                    if (newIndiName != null) {
                        indiRec.PersonalNames.Add(newIndiName);
                    }
                }
            }
            // Marriage and Divorce give a two-spouse family with one event; Adoption gives the
            // parents and the adopted person with an event; Birth gives the parents and the child
            // with no event.
            foreach (IndividualEvent evt in FamilyEvents) {
                Family family;
                if (evt is Adoption) {
                    family = convertToFamilyEvent(evt as Adoption);
                } else if (evt is Marriage) {
                    family = convertToFamilyEvent(evt as Marriage);
                } else if (evt is Divorce) {
                    family = convertToFamilyEvent(evt as Divorce);
                } else if (evt is Birth) {
                    family = convertToFamilyEvent(evt as Birth);
                } else {
                    continue;
                }
                families.Add(family);
            }
            if (processMultimediaLinks) {
                foreach (MultimediaObject mo in Indi.MultimediaObjects) {
                    GeneaGedcom.MultimediaLink link = new GeneaGedcom.MultimediaLink();
                    // Only the first object with a given Id is kept; later persons linking the
                    // same object just add another link to it.
                    if (!multimediaObjects.ContainsKey(mo.Id)) {
                        multimediaObjects.Add(mo.Id, mo);
                    }
                    // Uses the same "M" + Id scheme as convertMultimediaObject, e.g. Id 7 gives
                    // "M7", so the link resolves to that record in the output.
                    link.MultimediaXRef = "M" + mo.Id;
                    indiRec.Multimedia.Add(link);
                }
            }
            return indiRec;
        }

        /// <summary>
        /// Turns a collected family into a FAM record and writes the matching links back onto the
        /// already-converted individual records; members not exported in this Write are left out of
        /// the links.
        /// </summary>
        private FamilyRecord convertFamily(Family Family) {
            // Post-increment: the first family written gets XRef "F1", the next "F2", and so on.
            var famRec = new FamilyRecord("F" + nextFamilyXRefId++);
            foreach (long childId in Family.ChildIds) {
                // Children outside this export are dropped, so the record only lists children that
                // have their own INDI record.
                if (!processedIndividuals.ContainsKey(childId)) continue;
                famRec.Children.Add(childId.ToString());
                var childToFamilyLink = new ChildToFamilyLink();
                childToFamilyLink.FamilyXRef = famRec.XRef;
                // Adds a FAMC link to each child exported in this write.
                processedIndividuals[childId].ChildToFamilyLinks.Add(childToFamilyLink);
            }
            // Events are copied as they are; only those tagged MARR also link the spouses to this
            // family.
            foreach (FamilyRecord.FamilyEvent_ familyEvent in Family.Events) {
                famRec.FamilyEvents.Add(familyEvent);
                if (familyEvent.Tag == "MARR" && processedIndividuals.ContainsKey(Family.FatherId) &&
                    processedIndividuals.ContainsKey(Family.MotherId)) {
                    // spouses have marrige event --> alter SpouseToFamilyLink
                    IndividualRecord husband = processedIndividuals[Family.FatherId];
                    IndividualRecord wife = processedIndividuals[Family.MotherId];
                    // A single link object is added to both the husband's and the wife's records.
                    SpouseToFamilyLink spouseToFamilyLink = new SpouseToFamilyLink();
                    spouseToFamilyLink.FamilyXRef = famRec.XRef;
                    husband.SpouseToFamilyLinks.Add(spouseToFamilyLink);
                    wife.SpouseToFamilyLinks.Add(spouseToFamilyLink);
                }
            }
            // Husband and wife XRefs are set from the ids of exported persons, whatever events the family has.
            famRec.HusbandXRef = processedIndividuals.ContainsKey(Family.FatherId) ? Family.FatherId.ToString() : null;
            famRec.WifeXRef = processedIndividuals.ContainsKey(Family.MotherId) ? Family.MotherId.ToString() : null;
            return famRec;
        }

        /// <summary>
        /// Returns null for the unknown date, so the event is written without a date. Otherwise Day
        /// and Year pass through unchanged and Month is cast to the GEDCOM Month enum, which relies
        /// on the two numberings matching.
        /// </summary>
        private GeneaGedcom.DateValue convertDate(Genea.Date date) {
            if (date.Equals(Date.UnknownDate)) {
                return null;
            }
            return new DateGregorian(date.Day, (Month) date.Month, new YearGregorian(date.Year));
        }

        /// <summary>
        /// A birth appears among both the child's events and the parents' events; only the child's
        /// own birth becomes a BIRT event here. The parent link is expressed through the family
        /// record, which is why FamilyXref stays null.
        /// </summary>
        private GeneaGedcom.IndividualEventBirth convertToIndividualEvent(Birth Birth, Individual Indi) {
            if (!Birth.Child.Equals(Indi)) {
                // avoid redundancies
                return null;
            }
            var birt = new GeneaGedcom.IndividualEventBirth();
            birt.Address = convertAddress(Birth.AddressOfBirth);
            birt.Date = convertDate(Birth.Date);
            birt.FamilyXref = null;
            birt.Tag = "BIRT";
            return birt;
        }

        /// <summary>
        /// Address and cause become null when their source text is null or empty. The adoptive
        /// family is not linked on this event, since the adoption is also turned into a family by
        /// convertToFamilyEvent.
        /// </summary>
        private GeneaGedcom.IndividualEventAdoption convertToIndividualEvent(Adoption Adoption) {
            var adopt = new GeneaGedcom.IndividualEventAdoption();
            adopt.Address = convertAddress(Adoption.Address);
            adopt.AdoptionFamily = null;
            adopt.Cause = convertCause(Adoption.Cause);
            adopt.Date = convertDate(Adoption.Date);
            adopt.Tag = "ADOP";
            return adopt;
        }

        /// <summary>
        /// Only the date is exported for a baptism.
        /// </summary>
        private GeneaGedcom.IndividualEvent convertToIndividualEvent(
            Baptism Baptism) {
            var bapm = new GeneaGedcom.IndividualEvent();
            bapm.Date = convertDate(Baptism.Date);
            bapm.Tag = "BAPM";
            return bapm;
        }

        private GeneaGedcom.IndividualEvent convertToIndividualEvent(Death Death) {
            var deat = new GeneaGedcom.IndividualEvent();
            deat.Address = convertAddress(Death.Address);
            deat.Cause = convertCause(Death.Cause);
            deat.Date = convertDate(Death.Date);
            deat.Tag = "DEAT";
            return deat;
        }

        private GeneaGedcom.IndividualEvent convertToIndividualEvent(
            Funeral Funeral) {
            var indiEvt = new GeneaGedcom.IndividualEvent();
            // Burial and cremation have their own GEDCOM tags; unknown and other funeral types
            // become a generic EVEN with the type text "Funeral".
            switch (Funeral.Type) {
                case FuneralType.Burrial:
                    indiEvt.Tag = "BURI";
                    break;
                case FuneralType.Cremation:
                    indiEvt.Tag = "CREM";
                    break;
                case FuneralType.Unknown:
                case FuneralType.Other:
                    indiEvt.Tag = "EVEN";
                    indiEvt.Type = "Funeral";
                    break;
            }
            indiEvt.Address = convertAddress(Funeral.Address);
            indiEvt.Date = convertDate(Funeral.Date);
            return indiEvt;
        }

        /// <summary>
        /// No event is attached; the family only records the parent-child relation.
        /// </summary>
        private Family convertToFamilyEvent(Birth Birth) {
            return new Family(Birth.FatherId, Birth.MotherId, Birth.ChildId);
        }

        /// <summary>
        /// The adopted person becomes the family's child, and the event carries address, cause and
        /// date.
        /// </summary>
        private Family convertToFamilyEvent(Adoption Adoption) {
            Family fam = new Family(Adoption.FatherId, Adoption.MotherId, Adoption.IndividualId);
            FamilyRecord.FamilyEvent_ adop = new FamilyRecord.FamilyEvent_();
            adop.Address = convertAddress(Adoption.Address);
            adop.Cause = convertCause(Adoption.Cause);
            adop.Date = convertDate(Adoption.Date);
            fam.Events.Add(adop);
            return fam;
        }

        /// <summary>
        /// The MARR tag is what makes convertFamily add spouse links for this family.
        /// </summary>
        private Family convertToFamilyEvent(Marriage Marriage) {
            Family fam = new Family(Marriage.HusbandId, Marriage.WifeId);
            FamilyRecord.FamilyEvent_ marr = new FamilyRecord.FamilyEvent_();
            marr.Address = convertAddress(Marriage.Address);
            marr.Date = convertDate(Marriage.Date);
            marr.Tag = "MARR";
            fam.Events.Add(marr);
            return fam;
        }

        /// <summary>
        /// Same spouse pair as a marriage but with a DIV event carrying cause and date, without an
        /// address.
        /// </summary>
        private Family convertToFamilyEvent(Divorce Divorce) {
            Family fam = new Family(Divorce.HusbandId, Divorce.WifeId);
            FamilyRecord.FamilyEvent_ div = new FamilyRecord.FamilyEvent_();
            div.Cause = convertCause(Divorce.Cause);
            div.Date = convertDate(Divorce.Date);
            div.Tag = "DIV";
            fam.Events.Add(div);
            return fam;
        }

        /// <summary>
        /// A relocation is written as a RESI attribute with address, cause and date.
        /// </summary>
        private IndividualAttribute convertToIndividualAttribute(Relocation relocation) {
            IndividualAttribute residence = new IndividualAttribute();
            residence.Tag = "RESI";
            residence.Address = convertAddress(relocation.Address);
            residence.Cause = convertCause(relocation.Cause);
            residence.Date = convertDate(relocation.Date);
            return residence;
        }

        /// <summary>
        /// The new occupation becomes the OCCU text, together with cause and date.
        /// </summary>
        private IndividualAttribute convertToIndividualAttribute(ChangeOccupation changeOccupation) {
            IndividualAttribute occupation = new IndividualAttribute();
            occupation.Cause = convertCause(changeOccupation.Cause);
            occupation.Date = convertDate(changeOccupation.Date);
            occupation.Text = changeOccupation.Occupation;
            occupation.Tag = "OCCU";
            return occupation;
        }

        /// <summary>
        /// Asks the event for this individual's name after the change. IndividualName.Empty yields
        /// null, which the caller skips. Name pieces equal to the empty string are left unset, so
        /// only filled pieces are written.
        /// </summary>
        private PersonalName convertToPersonalName(IChangeName renaming, Individual Indi) {
            IndividualName name = renaming.GetNewName(Indi);
            if (name.Equals(IndividualName.Empty)) {
                return null;
            }
            PersonalName personalName = new PersonalName(name.DisplayName);
            if (name.Given != "") personalName.NamePieceGiven = name.Given;
            if (name.Nickname != "") personalName.NamePieceNickname = name.Nickname;
            if (name.Prefix != "") personalName.NamePiecePrefix = name.Prefix;
            if (name.Suffix != "") personalName.NamePieceSuffix = name.Suffix;
            if (name.Surname != "") personalName.NamePieceSurname = name.Surname;
            if (name.SurnamePrefix != "") personalName.NamePieceSurnamePrefix = name.SurnamePrefix;
            return personalName;
        }

        /// <summary>
        /// Maps null or empty text to null, so the optional address is omitted from the output.
        /// </summary>
        private GeneaGedcom.Address convertAddress(string Address) {
            if (string.IsNullOrEmpty(Address)) {
                return null;
            }
            return new GeneaGedcom.Address(Address);
        }

        /// <summary>
        /// Maps null or empty text to null, so the optional cause is omitted from the output.
        /// </summary>
        private string convertCause(string Cause) {
            if (string.IsNullOrEmpty(Cause)) {
                return null;
            }
            return Cause;
        }
        #endregion
        #endregion
    }

    #region helper classes for Gedcom-Export
    /// <summary>
    /// Describes a family situation (with no date, see FamilyRecord)
    /// </summary>
    class Family {
        #region Members
        readonly long fatherId;
        readonly long motherId;
        /// <summary>
        /// Child ids in insertion order; convertFamily skips any id that was not exported.
        /// </summary>
        readonly List<long> childIds;
        /// <summary>
        /// Family events that convertFamily copies into the FAM record.
        /// </summary>
        readonly List<FamilyRecord.FamilyEvent_> events;
        #endregion

        #region constructors: minimum def: fathers id and mothers id, optional with child id(s), optional with events (marriage e.g.)
        public Family(long FatherId, long MotherId) {
            fatherId = FatherId;
            motherId = MotherId;
            childIds = new List<long>();
            events = new List<FamilyRecord.FamilyEvent_>();
        }

        /// <summary>
        /// Chains to the two-parent constructor first so the lists exist before the child is added.
        /// </summary>
        public Family(long FatherId, long MotherId, long ChildId) : this(FatherId, MotherId) {
            ChildIds.Add(ChildId);
        }
        #endregion

        #region properties: all for get, none for set, lists can be changed but aren't refreshed (class-level readonly)
        public long FatherId {
            get { return fatherId; }
        }
        public long MotherId {
            get { return motherId; }
        }
        /// <summary>
        /// The list itself is returned, so callers add children and events in place.
        /// </summary>
        public List<long> ChildIds {
            get { return childIds; }
        }
        public List<FamilyRecord.FamilyEvent_> Events {
            get { return events; }
        }
        #endregion

        #region ToString(for development debug)
        /// <summary>
        /// Produces text such as "12 - 34 (56, 78)" for father 12, mother 34 and children 56 and
        /// 78, used in trace messages.
        /// </summary>
        public override string ToString() {
            // ReSharper disable ConvertClosureToMethodGroup - because it is then no longer understandable for me
            return string.Format(
                "{0} - {1} ({2})",
                FatherId,
                MotherId,
                string.Join(", ", ChildIds.ConvertAll<string>(l => l.ToString()).ToArray()));
            // ReSharper restore ConvertClosureToMethodGroup
        }
        #endregion
    }
    #endregion
}
