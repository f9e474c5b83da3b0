using System;
using System.Collections.Generic;
using System.Diagnostics;

using Genea;
using Genea.ImExport;

namespace Genea.AncestryCharts.Creation
{
    /// <summary>
    /// Traversion des Stammbaums über die Daten einer Exporter-Import-Tabelle.
    /// </summary>
    public class GedcomTraversion : StammbaumTraversion
    {
        /// <summary>
        /// A target id of -1 means no target set, and the records are only walked for linking,
        /// never saved.
        /// </summary>
        readonly private int imExporterSetIdImportTo;
        readonly private int imExporterSetIdImportFrom;

        /// <summary>
        /// Erstellt eine Instanz von GedcomTraversion
        /// </summary>
        /// <param name="FamilyTree">Stammbaum, der erstellt wird</param>
        /// <param name="ImExporterIdImportFrom">Id des ImExporterSet</param>
        public GedcomTraversion(FamilyTree FamilyTree, int ImExporterIdImportFrom)
            : this(FamilyTree, ImExporterIdImportFrom, -1)
        {
        }
        /// <summary>
        /// Erstellt eine Instanz von GedcomTraversion
        /// </summary>
        /// <param name="FamilyTree">Stammbaum, der erstellt wird</param>
        /// <param name="ImExporterSetIdImportFrom">Id des ImExporterSet</param>
        /// <param name="ImExporterSetIdImportTo">Id des ImExporterSet</param>
        public GedcomTraversion(FamilyTree FamilyTree, int ImExporterSetIdImportFrom, int ImExporterSetIdImportTo)
            : base(FamilyTree)
        {
            this.imExporterSetIdImportTo = ImExporterSetIdImportTo;
            this.imExporterSetIdImportFrom = ImExporterSetIdImportFrom;
        }

        /// <summary>
        /// True only when a target set was given, which happens only through the three-argument
        /// constructor.
        /// </summary>
        private bool importData
        {
            get
            {
                return imExporterSetIdImportTo != -1;
            }
        }

        /// <summary>
        /// The order matters: the events come first, so the tree is linked by the ids the file's
        /// persons have; saving an individual gives it the target's id and saves its events again
        /// with it. Individuals and media objects come before the links that point to them.
        /// </summary>
        protected override void startThread(object Person)
        {
            fireStartedEvent();

            // The marriages are read once before as well, so the spouses of the persons already
            // known stand in the tree before their children are hung below the couples.
            List<IndividualEvent> events = new List<IndividualEvent>(ImExportManager.Manager.LoadAllIndividualEvents(imExporterSetIdImportFrom));
            foreach (IndividualEvent IEvent in events)
                if (IEvent.EventType == EventTypes.Marriage)
                    readMarriage(IEvent as Marriage);
            foreach (IndividualEvent IEvent in events)
            {
                Trace.WriteLine(String.Format(LogMessages.TraversionFoundIndividualEvent, this, FamilyTree, IEvent), TraceCategories.Traversion);
                readIndividualEvent(IEvent);
            }
            foreach (Individual indi in ImExportManager.Manager.LoadAllIndividuals(imExporterSetIdImportFrom))
            {
                Trace.WriteLine(String.Format(LogMessages.TraversionFoundIndividual, this, FamilyTree, indi), TraceCategories.Traversion);
                readIndividual(indi);
            }
            foreach (MultimediaObject MO in ImExportManager.Manager.LoadAllMultimediaObjects(imExporterSetIdImportFrom))
            {
                Trace.WriteLine(String.Format(LogMessages.TraversionFoundMultimediaObject, this, FamilyTree, MO), TraceCategories.Traversion);
                readMultimediaObject(MO);
            }
            foreach (MultimediaLink ML in ImExportManager.Manager.LoadAllMultimediaLinks(imExporterSetIdImportFrom))
            {
                Trace.WriteLine(String.Format(LogMessages.TraversionFoundMultimediaLink, this, FamilyTree, ML), TraceCategories.Traversion);
                readMultimediaLink(ML);
            }

            fireFinishedEvent();
        }

        public override string ThreadName
        {
            get { return "Gedcom-Traversion"; }
        }

        private void readMultimediaObject(MultimediaObject MO)
        {
            // Each read method copies only when importData is set; otherwise the walk has no
            // effect on storage.
            if (importData) ImExportManager.Manager.SaveMultimediaObject(MO, imExporterSetIdImportTo);
        }
        private void readMultimediaLink(MultimediaLink ML)
        {
            if (importData) ImExportManager.Manager.SaveMultimediaLink(ML, imExporterSetIdImportTo);
        }

        /// <summary>
        /// The event is saved before it is interpreted, so an unknown event type still throws after
        /// the save has happened.
        /// </summary>
        private void readIndividualEvent(IndividualEvent IEvent)
        {
            if (importData) ImExportManager.Manager.SaveIndividualEvent(IEvent, imExporterSetIdImportTo);
            switch (IEvent.EventType)
            {
                case EventTypes.Birth:
                case EventTypes.Adoption:
                    readIChangeParents(IEvent as IChangeParents);
                    break;
                case EventTypes.Marriage:
                    readMarriage(IEvent as Marriage);
                    break;

                case EventTypes.Baptism:
                case EventTypes.Death:
                case EventTypes.Divorce:
                case EventTypes.Relocation:
                case EventTypes.Renaming:
                case EventTypes.Funeral:
                case EventTypes.ChangeOccupation:
                    //Events ohne Informationen sind hier nicht interessant
                    break;

                // None or any type missing from this list stops the whole traversal, because new
                // event types must be added here on purpose.
                case EventTypes.None:
                default:
                    throw new TraversionException(null, String.Format("unknown event type {0}", IEvent.EventType));
            }
        }

        /// <summary>
        /// An empty tree has no known person to attach a spouse to, so the event is skipped.
        /// </summary>
        private void readMarriage(Marriage marriage)
        {
            if (FamilyTree.Personen.Count == 0)
                return;
            // A spouse is added only when exactly one partner is already in the tree; when both
            // are known, the marriage is a second one that is already linked.
            if (FamilyTree.PersonIdBereitsGefunden(marriage.HusbandId))
            {
                //Mann ist bekannt => Ist Frau noch nicht bekannt
                if (marriage.Wife.Equals(Individual.UnknownIndividual))
                    return;//unbekannte Frau

                if (FamilyTree.PersonIdBereitsGefunden(marriage.WifeId))
                {
                    //Zweit-Ehe => haben wir doch bereits => Ende
                    return;
                }

                // The husband is looked up twice, once for creating the wife and once for the
                // relation, so both refer to the same tree entry.
                Person newWife = FamilyTree.StammbaumPersonErstellen(marriage.Wife, FamilyTree.GetStammbaumPerson(marriage.HusbandId), RelationTypes.Spouse, false);
                FamilyTree.PersonFinden(newWife, new RelatedPerson(FamilyTree.GetStammbaumPerson(marriage.HusbandId), RelationTypes.Spouse));
            }
            else
            {
                //Frau ist bekannt
                if (FamilyTree.PersonIdBereitsGefunden(marriage.WifeId))
                {
                    if (marriage.Husband.Equals(Individual.UnknownIndividual))
                        return; // unbekannter Mann

                    if (FamilyTree.PersonIdBereitsGefunden(marriage.HusbandId))
                        return; // Zweit-Ehe

                    Person newHusband = FamilyTree.StammbaumPersonErstellen(marriage.Husband, FamilyTree.GetStammbaumPerson(marriage.WifeId), RelationTypes.Spouse, false);
                    FamilyTree.PersonFinden(newHusband, new RelatedPerson(FamilyTree.GetStammbaumPerson(marriage.WifeId), RelationTypes.Spouse));
                }
            }
        }

        private void readIChangeParents(IChangeParents cp)
        {
            // When CanChangeParents is true for the unknown individual the event is skipped.
            if (cp.CanChangeParents(Individual.UnknownIndividual))
                return;
            Person ind = FamilyTree.GetStammbaumPerson(cp.IndividualId);

            // Known child: the parents are added above it. Unknown child: it is added below each
            // parent already in the tree, once, and hangs from both when both are there.
            if (ind != null)
            {
                // Individual ist bekannt => Eltern anhängen

                if (!cp.Father.Equals(Individual.UnknownIndividual)) // Es ist ein bekannter Vater
                {
                    Person newFather = FamilyTree.StammbaumPersonErstellen(cp.Father, ind, RelationTypes.Father, false);
                    FamilyTree.PersonFinden(newFather, new RelatedPerson(ind, RelationTypes.Father));
                }

                if (!cp.Mother.Equals(Individual.UnknownIndividual)) // Es ist eine bekannte Mutter
                {
                    Person newMother = FamilyTree.StammbaumPersonErstellen(cp.Mother, ind, RelationTypes.Mother, false);
                    FamilyTree.PersonFinden(newMother, new RelatedPerson(ind, RelationTypes.Mother));
                }
            }
            else
            {
                // Individual ist noch nicht bekannt
                Person father = FamilyTree.GetStammbaumPerson(cp.FatherId);
                if (!cp.Father.Equals(Individual.UnknownIndividual) && father != null) // Es ist ein bekannter Vater
                {
                    Person childWithFather = FamilyTree.StammbaumPersonErstellen(cp.Individual, father, RelationTypes.Child, false);
                    FamilyTree.PersonFinden(childWithFather, new RelatedPerson(father, RelationTypes.Child));
                }

                Person mother = FamilyTree.GetStammbaumPerson(cp.MotherId);
                if (!cp.Mother.Equals(Individual.UnknownIndividual) && mother != null) // Es ist eine bekannte Mutter
                {
                    Person childWithMother = FamilyTree.GetStammbaumPerson(cp.IndividualId) ?? FamilyTree.StammbaumPersonErstellen(cp.Individual, mother, RelationTypes.Child, false);
                    FamilyTree.PersonFinden(childWithMother, new RelatedPerson(mother, RelationTypes.Child));
                }
            }
        }

        private void readIndividual(Individual Individual)
        {
            if (importData) ImExportManager.Manager.SaveIndividual(Individual, imExporterSetIdImportTo);
        }
    }
}
