using System;
using System.Collections.Generic;
using System.Diagnostics;
using Genea.AncestryCharts.Creation;
using Genea.ImExport;

namespace Genea.AncestryCharts
{
  /// <summary>
  /// Holds the persons reached from the starting person, keyed by generation and then by individual
  /// id. Generation 0 is the starting person's level, negative numbers lie below it and positive
  /// numbers above it.
  /// </summary>
  public class FamilyTree
  {
    /// <summary>
    /// Löst aus wenn eine Person im Ahnenbaum gefunden wurde
    /// </summary>
    public event SimpleEventHandler<FamilyTree, PersonGefundenEventArgs> PersonGefunden;
    
    /// <summary>
    /// Löst aus wenn eine Person zum ersten Mal im Ahnenbaum gefunden wurde
    /// </summary>
    public event SimpleEventHandler<FamilyTree, PersonGefundenEventArgs> NeuePersonGefunden;
    
    /// <summary>
    /// Löst aus wenn ein enger Vorfahr nicht mit Daten aus der Datenbank belegt werden kann
    /// </summary>
    public event SimpleEventHandler<FamilyTree, PersonGefundenEventArgs> UnbekanntePersonGefunden;
    
    /// <summary>
    /// Löst aus wenn eine Person aus dem Stammbaum entfernt wird
    /// </summary>
    public event SimpleEventHandler<FamilyTree, SimpleEventArgs<Person>> PersonEntfernt;

    /// <summary>
    /// Generation number to (individual id to person). This map can hold a person even if the
    /// self-registered handlers never add it to gefundenePersonen.
    /// </summary>
    private readonly Dictionary<Int32, Dictionary<Int64, Person>> ebenen;
    /// <summary>
    /// Master set of persons that are in the tree. Only the NeuePersonGefunden and PersonEntfernt
    /// handlers change it, so it stays in step with the RelationChanged subscriptions.
    /// </summary>
    private readonly Dictionary<Int64, Person> gefundenePersonen;
    private readonly Person ausgangsperson;
    private SimpleEventHandler<Individual, PersonRelationEventArgs> personenBeziehungEventHandler;
    private Boolean wirdGeradeErstellt;
    private readonly String name;

    #region Konstruktor
    /// <summary>
    /// Erstellt einen neuen Ahnenbaum
    /// </summary>
    /// <param name="Name">Der Name des Ahnenbaums</param>
    /// <param name="OriginatingPerson">Die Person, die den Ahnenbaum anführt</param>
    public FamilyTree(String Name, Individual OriginatingPerson, ElementOptions StartElementOptions)
    {
      Trace.WriteLine(String.Format(LogMessages.FamilyTreeCreate, Name, OriginatingPerson), TraceCategories.FamilyTree);
      this.ebenen = new Dictionary<Int32, Dictionary<Int64, Person>>();
      
      if (OriginatingPerson != null)
      {
        // An UnknownPerson reference with RelationTypes.None yields a person that uses that
        // reference's generation number and element options.
        this.ausgangsperson = this.StammbaumPersonErstellen(OriginatingPerson, Person.UnknownPerson, RelationTypes.None, false);
        // The start options override whatever options were inherited from the unknown reference.
        this.ausgangsperson.ElementOptions = StartElementOptions;
      }
      else
      {
        this.ausgangsperson = null;
      }
      
      // Level 0 exists even when there is no starting person.
      this.EbeneAnlegen(0);
      this.gefundenePersonen = new Dictionary<Int64, Person>();

      // These subscriptions are made before any person is found. PersonFinden relies on them to
      // fill gefundenePersonen and to link parents, spouses and children.
      this.NeuePersonGefunden += this.traversion_NeuePersonGefunden;
      this.PersonGefunden += this.traversion_PersonGefunden;
      this.PersonEntfernt += this.traversion_PersonEntfernt;

      this.wirdGeradeErstellt = false;
      this.name = Name;
      this.personenBeziehungEventHandler = this.Person_BeziehungGeaendert;
    }
    #endregion
    
    #region Erstellen des Stammbaums 
    /// <summary>
    /// Löst die Erstellung des Stammbaums aus
    /// </summary>
    /// <param name="Traversion">Das zu verwendende Verfahren</param>
    public void Create(StammbaumTraversion Traversion)
    {
      if (this.Ausgangsperson != null)
      {
        // The starting person is recorded first, so the traversal begins from a tree that already
        // contains it.
        this.PersonFinden(this.Ausgangsperson, new RelatedPerson(Person.UnknownPerson, RelationTypes.None));
      }

      Trace.WriteLine(String.Format(LogMessages.FamilyTreeStartTraversion, Traversion, this), TraceCategories.FamilyTree);
      // This is reached even when Ausgangsperson is null. The traversal then receives null.
      Traversion.Weiterverfolgen(this.Ausgangsperson);
    }
    #endregion

    #region Personenverwaltung
    #region Hinzufügen
    /// <summary>
    /// Notiert eine Person in der Datenstruktur
    /// </summary>
    /// <param name="StammbaumPerson">Person im Stammbaum</param>
    /// <param name="Bezugsperson">Verwandter für die Einsortierung im Baum</param>
    public void PersonFinden(Person StammbaumPerson, RelatedPerson Bezugsperson)
    {
      this.PersonFinden(StammbaumPerson, Bezugsperson, true);
    }

    /// <summary>
    /// Notiert eine Person in der Datenstruktur
    /// </summary>
    /// <param name="StammbaumPerson">Person im Stammbaum</param>
    /// <param name="Bezugsperson">Verwandter für die Einsortierung im Baum</param>
    /// <param name="UnbekanntePersonRichtigstellenErlauben">Wenn true, kann die gerade gefundene Person richtiggestellt werden</param>
    public void PersonFinden(Person StammbaumPerson, RelatedPerson Bezugsperson, Boolean UnbekanntePersonRichtigstellenErlauben)
    {
      var args = new PersonGefundenEventArgs(StammbaumPerson, Bezugsperson);

      // wenn die Person noch nicht vollständig bekannt ist: richtigstellen
      if (StammbaumPerson.IsKnown == false && UnbekanntePersonRichtigstellenErlauben == true)
      {
        // A handler may replace args.StammbaumPerson with a known person. If it does not, the
        // method returns and nothing is recorded.
        this.OnUnbekanntePersonGefunden(args);
        if (args.StammbaumPerson.IsKnown == false)
        {
          return;
        }

        // The replacement is written into the reference person's parent slot and then saved. Other
        // relation types are only saved.
        switch (Bezugsperson.RelationType)
        {
          case (RelationTypes.Mother):
            Bezugsperson.Person.Individual.Mother = args.StammbaumPerson.Individual;
            break;
          case (RelationTypes.Father):
            Bezugsperson.Person.Individual.Father = args.StammbaumPerson.Individual;
            break;
          default:
            break;
        }
        ImExportManager.Manager.SaveIndividual(Bezugsperson.Person.Individual);
      }

      System.Console.WriteLine(String.Format(LogMessages.FamilyTreeFindPerson, args.StammbaumPerson.Individual.Name, args.Bezugsperson.RelationType,args.Bezugsperson.Person.Individual.Name));

      // gefundene person in die datenhaltung einordnen
      if (!this.Ebenen.ContainsKey(StammbaumPerson.GenerationNumber))
      {
        this.EbeneAnlegen(StammbaumPerson.GenerationNumber);
      }
      Dictionary<Int64, Person> Sortierung = this.Ebenen[StammbaumPerson.GenerationNumber];

      // Unknown persons are never stored in a generation level. Duplicates keep the entry that was
      // stored first.
      if ((Sortierung.ContainsKey(args.StammbaumPerson.Individual.Id) == false) && (args.StammbaumPerson.IsKnown == true))
      {
        Sortierung.Add(args.StammbaumPerson.Individual.Id, args.StammbaumPerson);
      }

      if (!this.PersonBereitsGefunden(args.StammbaumPerson))
      {
        this.OnNeuePersonGefunden(args);
      }

      // weiterverfolgen der Beziehung auslösen
      this.OnPersonGefunden(new PersonGefundenEventArgs(args.StammbaumPerson, Bezugsperson));
    }

    /// <summary>
    /// Bildet einen Tupel aus verwandter Person und Beziehungsschlüssel wenn die Ausgangsperson von der Person direkt erreicht werden kann
    /// </summary>
    [System.Diagnostics.Contracts.Pure]
    protected RelatedPerson direkteVerbindungZurAusgangspersonSuchen(Person StammbaumPerson)
    {
      // Walks from the person toward the starting person only through persons already found. A
      // negative generation searches upward, a positive one downward, and generation 0 looks among
      // the siblings.
      if (!this.PersonBereitsGefunden(StammbaumPerson))
      {
        return null;
      }

      if (StammbaumPerson.GenerationNumber < 0)
      {
        var temp = this.verbindungSuchenOben(StammbaumPerson);
        if (temp == null)
        {
          return null;
        }
        else if (temp.Equals(StammbaumPerson.Father))
        {
          return new RelatedPerson(temp, RelationTypes.Father);
        }
        else if (temp.Equals(StammbaumPerson.Mother))
        {
          return new RelatedPerson(temp, RelationTypes.Mother);
        }
        else
        {
          // The person returned upward is expected to be this person's own father or mother.
          throw new InternalException("sollte nie passieren");
        }
      }
      else if (StammbaumPerson.GenerationNumber > 0)
      {
        var temp = this.verbindungSuchenUnten(StammbaumPerson);
        return temp == null ? 
          null : 
          new RelatedPerson(temp, RelationTypes.Child);
      }

      return 
        StammbaumPerson.Siblings.Contains(this.Ausgangsperson) ? 
          new RelatedPerson(this.Ausgangsperson, RelationTypes.None) : 
          null;
    }

    /// <summary>
    /// Bildet einen Tupel aus verwandter Person und Beziehung indem von der Ausgangsperson aus der Baum weiterverfolgt wird.
    /// </summary>
    /// <param name="StammbaumPerson">Die zu suchende Person</param>
    /// <returns>Gibt null zurück wenn die Person nicht als persönlicher Vorfahr verifiziert werden kann</returns>
    [System.Diagnostics.Contracts.Pure]
    protected RelatedPerson verbindungZurAusgangspersonSuchen(Person StammbaumPerson)
    {
      if (this.PersonBereitsGefunden(StammbaumPerson) == false)
      {
        return null;
      }
      
      if (StammbaumPerson.GenerationNumber < 0)
      {
        var temp = this.verbindungSuchenOben(StammbaumPerson);
        if (temp != null)
        {
          if (temp.Individual.Gender == Gender.Male)
          {
            return new RelatedPerson(temp, RelationTypes.Father);
          }

          if (temp.Individual.Gender == Gender.Female)
          {
            return new RelatedPerson(temp, RelationTypes.Mother);
          }

          // The parent's gender picks Father or Mother. Any other gender gives Known.
          return new RelatedPerson(temp, RelationTypes.Known);
        }
      }
      
      if (StammbaumPerson.GenerationNumber > 0)
      {
        var temp = this.verbindungSuchenUnten(StammbaumPerson);
        if (temp != null)
        {
          return new RelatedPerson(temp, RelationTypes.Child);
        }
      }
      
      // A descendant, or a (half-)sibling of the starting person or of an ancestor, hangs from its
      // father or mother in the tree.
      if (StammbaumPerson.Father != null && this.PersonBereitsGefunden(StammbaumPerson.Father))
      {
        return new RelatedPerson(StammbaumPerson.Father, RelationTypes.Father);
      }
      if (StammbaumPerson.Mother != null && this.PersonBereitsGefunden(StammbaumPerson.Mother))
      {
        return new RelatedPerson(StammbaumPerson.Mother, RelationTypes.Mother);
      }

      // A spouse off the line to the starting person hangs from its partner in the tree. Without
      // any of these this returns a null person with None.
      var partner = this.Personen.Find(p => p.Spouses.Contains(StammbaumPerson));
      if (partner != null)
      {
        return new RelatedPerson(partner, RelationTypes.Spouse);
      }
      return new RelatedPerson(null, RelationTypes.None);
    }

    /// <summary>
    /// Rekursive Suche einer Verbindung von einer bereits bekannten oberen Generationsperson nach unten.
    /// </summary>
    /// <param name="StammbaumPerson">Die zu suchende Person</param>
    /// <returns>Gibt die gesuchte tiefere Person zurück wenn eine Verbindung gefunden werden kann. Andernfalls wird null geliefert.</returns>
    [System.Diagnostics.Contracts.Pure]
    private Person verbindungSuchenUnten(Person StammbaumPerson)
    {
      // Succeeds when a chain of found children leads to the starting person.
      if (StammbaumPerson.Equals(this.Ausgangsperson))
      {
        return StammbaumPerson;
      }

      foreach (var temp in StammbaumPerson.Children)
      {
        if (this.verbindungSuchenUnten(temp) != null && this.PersonBereitsGefunden(temp))
        {
          return temp;
        }
      }
      return null;
    }
    
    /// <summary>
    /// Rekursive Suche einer Verbindung von tieferen Personen z.B. Kindern oder Spouses nach oben.
    /// </summary>
    /// <param name="StammbaumPerson">Die zu suchende Person</param>
    /// <returns>Gibt die gesuchte obere Person zurück wenn eine Verbindung gefunden werden kann. Andernfalls wird null geliefert.</returns>
    [System.Diagnostics.Contracts.Pure]
    private Person verbindungSuchenOben(Person StammbaumPerson)
    {
      if (StammbaumPerson.Equals(this.Ausgangsperson))
      {
        return StammbaumPerson;
      }

      // Any known person other than the starting person ends the upward search here, so the search
      // only climbs through unknown persons.
      if (StammbaumPerson.IsKnown)
      {
        return null;
      }

      if (this.verbindungSuchenOben(StammbaumPerson.Father) != null && this.PersonBereitsGefunden(StammbaumPerson.Father))
      {
        return StammbaumPerson.Father;
      }

      if (this.verbindungSuchenOben(StammbaumPerson.Mother) != null && this.PersonBereitsGefunden(StammbaumPerson.Mother))
      {
        return StammbaumPerson.Mother;
      }

      return null;
    }

    #endregion

    #region Entfernen

    /// <summary>
    /// Entfernt eine Person aus dem Baum und alle Verknüpfungen, die notwendig sind um die Ausgangsperson zu erreichen
    /// </summary>
    public RelatedPerson PersonEntfernen(Person StammbaumPerson)
    {
      if (StammbaumPerson != null && StammbaumPerson.Equals(this.Ausgangsperson))
      {
        throw new InvalidOperationException(LibMessages.MustntDeleteOriginatingPerson);
      }

      Trace.WriteLine(String.Format(LogMessages.FamilyTreeRemovePerson, StammbaumPerson,this), TraceCategories.FamilyTree);

      if (StammbaumPerson == null)
      {
        return null;
      }

      if (StammbaumPerson.Equals(Person.UnknownPerson))
      {
        return null;
      }

      if (this.PersonBereitsGefunden(StammbaumPerson) == false)
      {
        return null;
      }
      
      var tempVerwandter = this.verbindungZurAusgangspersonSuchen(StammbaumPerson);

      // Unbekannte/Isolierte Personen entfernen ohne sich um Verbindungen zu kümmern
      if (tempVerwandter == null || tempVerwandter.RelationType == RelationTypes.None)
      {
        // With no usable link, a positive generation prunes by walking upward and a negative one
        // by walking downward. Level 0 deletes only the person itself.
        if (StammbaumPerson.GenerationNumber > 0)
        {
          this.personenEntfernenOben(StammbaumPerson);
        }
        else if (StammbaumPerson.GenerationNumber < 0)
        {
          this.personenEntfernenUnten(StammbaumPerson);
        }
        else
        {
          this.personLoeschen(StammbaumPerson);
        }
        return null;
      }

      // Person ist oberer Vorfahre
      if ((((Int32)tempVerwandter.RelationType) & ((Int32)RelationTypes.Known)) > 0)
      {
        this.personenEntfernenUnten(StammbaumPerson);
      }
      // Person ist unterer Vorfahre, Ehepartner oder eine unbekannte Person
      else if (tempVerwandter.RelationType == RelationTypes.Child || tempVerwandter.RelationType == RelationTypes.Spouse)
      {
        this.personenEntfernenOben(StammbaumPerson);
      }
      else
      {
        Debug.Assert(false, "Code sollte nie erreicht werden!");
      }

      return tempVerwandter;
    }

    /// <summary>
    /// Bildet eine Person des Ahnenbaums
    /// </summary>
    /// <param name="Person">variable Elemente dieser Person</param>
    /// <param name="Bezugsperson">Schablone für die Erschaffung der Person aus Basiselementen und Default-Eigenschaften</param>
    /// <param name="Beziehung">Die Beziehung die diese Person zu der Bezugsperson haben muss</param>
    /// <param name="Restrict">Wenn die Person bereits im Stammbaum vorhanden ist werden die Elternteile eingeschränkt</param>
    public Person StammbaumPersonErstellen(Individual Person, Person Bezugsperson, RelationTypes Beziehung, Boolean Restrict)
    {
      ElementOptions opts;
      switch (Beziehung)
      {
        case RelationTypes.OriginatingPerson:
          // Returns the existing starting person, so Individual is ignored for this relation.
          return this.Ausgangsperson;
        case RelationTypes.Spouse:
          // ElementOptions is assigned and then mutated. Whether this changes the reference
          // person's options depends on whether ElementOptions is a value or a reference type.
          opts = Bezugsperson.ElementOptions;
          if (Restrict == true)
          {
            opts.SearchSpouses = false;
            opts.SearchChildrenInOtherFamilies = false;
            opts.SearchFather = false;
            opts.SearchMother = false;
            opts.TraceChildrenInMainFamily = false;
            opts.TraceChildrenInOtherFamilies = false;
            opts.TraceSpouses = false;
          }
          else
          {
            opts.SearchSpouses = false;
            opts.SearchChildrenInOtherFamilies = false;
            opts.SearchFather = false;
            opts.SearchMother = false;
            opts.TraceChildrenInMainFamily = false;
            opts.TraceChildrenInOtherFamilies = false;
            opts.TraceSpouses = false;
          }
          return new Person(Person, Bezugsperson.GenerationNumber, opts);
        case RelationTypes.Child:
          opts = Bezugsperson.ElementOptions;
          if (Restrict == true)
          {
            opts.SearchSpouses = false;
            opts.SearchChildrenInOtherFamilies = false;
            opts.SearchFather = false;
            opts.SearchMother = false;
            opts.TraceFather = false;
            opts.TraceMother = false;
            opts.TraceChildrenInOtherFamilies = false;
            opts.TraceSpouses = false;
          }
          else
          {
            opts.SearchSpouses = false;
            opts.SearchChildrenInOtherFamilies = false;
            opts.SearchFather = false;
            opts.SearchMother = false;
            opts.TraceFather = false;
            opts.TraceMother = false;
            opts.TraceChildrenInOtherFamilies = false;
            opts.TraceSpouses = false;
          }
          return new Person(Person, Bezugsperson.GenerationNumber - 1, opts);
        case RelationTypes.Mother:
          opts = Bezugsperson.ElementOptions;
          if (Restrict == true)
          {
            opts.TraceSpouses = false;
            opts.TraceChildrenInOtherFamilies = false;
            opts.TraceChildrenInMainFamily = false;
          }
          else
          {
            opts.TraceSpouses = false;
            opts.TraceChildrenInOtherFamilies = false;
            opts.TraceChildrenInMainFamily = false;
          }
          return new Person(Person, Bezugsperson.GenerationNumber + 1, opts);
        case RelationTypes.Father:
          opts = Bezugsperson.ElementOptions;
          if (Restrict == true)
          {
            opts.TraceSpouses = false;
            opts.TraceChildrenInOtherFamilies = false;
            opts.TraceChildrenInMainFamily = false;
          }
          else
          {
            opts.TraceSpouses = false;
            opts.TraceChildrenInOtherFamilies = false;
            opts.TraceChildrenInMainFamily = false;
          }
          return new Person(Person, Bezugsperson.GenerationNumber + 1, opts);
        case RelationTypes.None:
          return new Person(Person, Bezugsperson.GenerationNumber, Bezugsperson.ElementOptions);
        default:
          throw new InternalException("kann eigentlich gar nicht vorkommen");
      }
    }

    /// <summary>
    /// Deletes the person and walks on to parents that no other found child still connects to the
    /// starting person. It also removes unconnected siblings and spouses.
    /// </summary>
    private void personenEntfernenOben(Person StammbaumPerson)
    {
      if (StammbaumPerson.Equals(Person.UnknownPerson))
      {
        return;
      }

      if (this.PersonBereitsGefunden(StammbaumPerson) == false)
      {
        return;
      }

      Boolean direkteVerbindungGefunden = this.direkteVerbindungZurAusgangspersonSuchen(StammbaumPerson) != null ? true : false;
      Boolean mutterKinderGefunden = false;
      Boolean vaterKinderGefunden = false;
      if (StammbaumPerson.Mother != null)
      {
        foreach (var temp in StammbaumPerson.Mother.Children)
        {
          if (temp.Equals(StammbaumPerson) == false)
          {
            if (this.direkteVerbindungZurAusgangspersonSuchen(temp) != null)
            {
              mutterKinderGefunden = true;
              break;
            }
          }
        }
      }
      if (StammbaumPerson.Father != null)
      {
        foreach (var temp in StammbaumPerson.Father.Children)
        {
          if (temp.Equals(StammbaumPerson) == false)
          {
            if (this.direkteVerbindungZurAusgangspersonSuchen(temp) != null)
            {
              vaterKinderGefunden = true;
              break;
            }
          }
        }
      }

      // A parent is kept while one of its other children still reaches the starting person.
      if ((vaterKinderGefunden == false) && (StammbaumPerson.Father != null))
      {
        this.personenEntfernenOben(StammbaumPerson.Father);
      }

      if ((mutterKinderGefunden == false) && (StammbaumPerson.Mother != null))
      {
        this.personenEntfernenOben(StammbaumPerson.Mother);
      }

      if (direkteVerbindungGefunden == true)
      {
        foreach (var temp in StammbaumPerson.Siblings)
        {
          if (this.direkteVerbindungZurAusgangspersonSuchen(temp) == null)
          {
            this.personLoeschen(temp);
          }
        }
      }

      foreach (var temp in StammbaumPerson.Spouses)
      {
        if (this.direkteVerbindungZurAusgangspersonSuchen(temp) == null)
        {
          this.personenEntfernenOben(temp);
        }
      }

      this.personLoeschen(StammbaumPerson);
    }

    /// <summary>
    /// Deletes the person, its unconnected spouses, and children whose other parent does not reach
    /// the starting person.
    /// </summary>
    private void personenEntfernenUnten(Person StammbaumPerson)
    {
      if (StammbaumPerson.Individual == Individual.UnknownIndividual)
      {
        return;
      }

      if (this.PersonBereitsGefunden(StammbaumPerson) == false)
      {
        return;
      }

      foreach (var temp in StammbaumPerson.Spouses)
      {
        if (this.direkteVerbindungZurAusgangspersonSuchen(temp) == null)
        {
          this.personLoeschen(temp);
        }
      }

      // The lock only excludes code that also locks this Children collection. It does not stop
      // changes made during the foreach.
      lock (StammbaumPerson.Children)
      {
        foreach (var temp in StammbaumPerson.Children)
        {
          if (this.PersonBereitsGefunden(temp))
          {
            Boolean nochInAnderemAhnenbaum = false;
            if ((temp.Father != null) && (temp.Father.Equals(StammbaumPerson) == false) && (this.direkteVerbindungZurAusgangspersonSuchen(temp.Father) != null))
            {
              nochInAnderemAhnenbaum = true;
            }

            if ((temp.Mother != null) && (temp.Mother.Equals(StammbaumPerson) == false) && (this.direkteVerbindungZurAusgangspersonSuchen(temp.Mother) != null))
            {
              nochInAnderemAhnenbaum = true;
            }

            if (nochInAnderemAhnenbaum == false)
            {
              this.personenEntfernenUnten(temp);
            }
          }
        }
      }

      this.personLoeschen(StammbaumPerson);
    }

    private void personLoeschen(Person StammbaumPerson)
    {
      if (this.PersonBereitsGefunden(StammbaumPerson) == false)
      {
        return;
      }

      Dictionary<Int64, Person> sorted = this.Ebenen[StammbaumPerson.GenerationNumber];
      // Removes the person from its level only. gefundenePersonen and the subscription are cleared
      // by the PersonEntfernt handler.
      sorted.Remove(StammbaumPerson.Individual.Id);
      this.OnPersonEntfernt(new SimpleEventArgs<Person>(StammbaumPerson));
    }
    #endregion
    #endregion

    public void EbeneAnlegen(Int32 Nr)
    {
      if (!this.Ebenen.ContainsKey(Nr))
      {
        this.Ebenen.Add(Nr, new Dictionary<Int64, Person>()); 
      }
    }

    #region Testobjekt
    /// <summary>
    /// Stellt fest ob die Person im Ahnenbaum bereits gefunden wurde
    /// </summary>
    /// <param name="Person">Die zu suchende Person</param>
    /// <returns>Gibt true zurück wenn die Person gefunden wurde</returns>
    [System.Diagnostics.Contracts.Pure]
    public Boolean PersonBereitsGefunden(Person Person)
    {
      return this.PersonIdBereitsGefunden(Person.Individual.Id);
    }

    /// <summary>
    /// Stellt fest ob die Person im Ahnenbaum bereits gefunden wurde
    /// </summary>
    /// <param name="Id">Die zu suchende Id</param>
    /// <returns>Gibt true zurück wenn die Person gefunden wurde</returns>
    [System.Diagnostics.Contracts.Pure]
    public Boolean PersonIdBereitsGefunden(Int64 Id)
    {
      return this.gefundenePersonen.ContainsKey(Id);
    }
    #endregion

    #region Eigenschaften
    /// <summary>
    /// Gibt die Datenstruktur zurück, die zur Speicherung der Personendaten verwendet wird
    /// </summary>
    public Dictionary<Int32, Dictionary<Int64, Person>> Ebenen
    {
      get { return this.ebenen; }
    }
    #endregion

    #region Events
    protected void OnPersonGefunden(PersonGefundenEventArgs args)
    {
      Trace.WriteLine(String.Format(LogMessages.FamilyTreePersonFound, args.StammbaumPerson, args.StammbaumPerson.Individual.Id, args.Bezugsperson.RelationType, args.Bezugsperson.Person, args.Bezugsperson.Person.Individual.Id), TraceCategories.Traversion);

      var handler = this.PersonGefunden;
      if (handler != null)
      {
        handler(this, args);
      }
    }

    protected void OnNeuePersonGefunden(PersonGefundenEventArgs args)
    {
      Trace.WriteLine(String.Format(LogMessages.FamilyTreeNewPersonFound, args.StammbaumPerson, args.StammbaumPerson.Individual.Id, args.Bezugsperson.RelationType, args.Bezugsperson.Person, args.Bezugsperson.Person.Individual.Id), TraceCategories.Traversion);

      var handler = this.NeuePersonGefunden;
      if (handler != null)
      {
        handler(this, args);
      }
    }

    protected void OnUnbekanntePersonGefunden(PersonGefundenEventArgs args)
    {
      Trace.WriteLine(String.Format(LogMessages.FamilyTreeUnknownPersonFound, args.Bezugsperson.RelationType, args.Bezugsperson.Person, args.Bezugsperson.Person.Individual.Id), TraceCategories.Traversion);

      var handler = this.UnbekanntePersonGefunden;
      if (handler != null)
      {
        handler(this, args);
      }
    }

    protected void OnPersonEntfernt(SimpleEventArgs<Person> args)
    {
      Trace.WriteLine(String.Format(LogMessages.FamilyTreePersonRemoved, args.Object, args.Object.Individual.Id), TraceCategories.Traversion);

      var handler = this.PersonEntfernt;
      if (handler != null)
      {
        handler(this, args);
      }
    }
    #endregion

    public Boolean WirdGeradeErstellt
    {
      get { return this.wirdGeradeErstellt; }
    }

    public String Name
    {
      get { return this.name; }
    }

    /// <summary>
    /// Gibt alle darzustellenden Personen zurück
    /// </summary>
    public List<Person> Personen
    {
      // Returns a copy, so callers may iterate while persons are removed.
      get { return new List<Person>(this.gefundenePersonen.Values); }
    }

    public IEnumerable<Individual> Individuals
    {
      get { foreach(var p in this.Personen) yield return p.Individual; }
    }
    
    /// <summary>
    /// Liefert die Ausgangsperson
    /// </summary>
    public Person Ausgangsperson
    {
      get { return this.ausgangsperson; }
    }

    /// <summary>
    /// Liefert die Anzahl der Personen im Stammbaum
    /// </summary>
    public Int32 AnzahlPersonen
    {
      get { return this.gefundenePersonen.Count; }
    }

    public Person GetStammbaumPerson(Int64 Id)
    {
      if (this.gefundenePersonen.ContainsKey(Id) == true)
      {
        return this.gefundenePersonen[Id];
      }
      else
      {
        return null;
      }
    }

    private void traversion_PersonGefunden(object sender, PersonGefundenEventArgs e)
    {
      // Links in both directions. For Child, the gender of the reference person decides which
      // parent slot the found person fills.
      switch (e.Bezugsperson.RelationType)
      {
        case RelationTypes.Spouse:
          e.Bezugsperson.Person.Spouses.Add(e.StammbaumPerson);
          break;
        case RelationTypes.Child:
          if (e.Bezugsperson.Person.Individual.Gender == Gender.Male)
          {
            e.StammbaumPerson.Father = e.Bezugsperson.Person;
          }
          else
          {
            e.StammbaumPerson.Mother = e.Bezugsperson.Person;
          }
          break;
        case RelationTypes.Mother:
          e.Bezugsperson.Person.Mother = e.StammbaumPerson;
          break;
        case RelationTypes.Father:
          e.Bezugsperson.Person.Father = e.StammbaumPerson;
          break;
        default:
          break;
      }
    }

    private void traversion_NeuePersonGefunden(FamilyTree sender, PersonGefundenEventArgs e)
    {
      // Subscribes once per new find. PersonEntfernt unsubscribes it again.
      e.StammbaumPerson.Individual.RelationChanged += this.personenBeziehungEventHandler;
      if (!this.gefundenePersonen.ContainsKey(e.StammbaumPerson.Individual.Id))
      {
        this.gefundenePersonen.Add(e.StammbaumPerson.Individual.Id, e.StammbaumPerson);
      }
    }

    private void traversion_PersonEntfernt(FamilyTree sender, SimpleEventArgs<Person> e)
    {
      e.Object.Individual.RelationChanged -= this.personenBeziehungEventHandler;
      this.gefundenePersonen.Remove(e.Object.Individual.Id);
    }

    /// <summary>
    /// Ermöglicht das live-Ändern der Datenstruktur bei Änderung eines verwandten Individuums z.B. durch Aktionen
    /// </summary>
    private void Person_BeziehungGeaendert(Individual sender, PersonRelationEventArgs e)
    {
      #region personenEntfernen()
      // Indexing here throws if the sender is not in the tree. This lookup runs before the null
      // check on AltePerson.
      RelatedPerson tempVonPerson = new RelatedPerson(this.gefundenePersonen[sender.Id], e.Beziehung);
      if (e.AltePerson == null)
      {
        return;
      }

      Boolean altePersonGefunden = this.gefundenePersonen.ContainsKey(e.AltePerson.Id);
      if (altePersonGefunden && e.AltePerson.Id == this.Ausgangsperson.Individual.Id)
      {
        // The starting person stays: the child no longer related to it is found again from its
        // other parent, if that one is in the tree.
        PersonEntfernen(tempVonPerson.Person);
        Person andererElternteil = this.GetStammbaumPerson((e.Beziehung == RelationTypes.Father ? sender.Mother : sender.Father).Id);
        if (andererElternteil != null)
        {
          this.PersonFinden(tempVonPerson.Person, new RelatedPerson(andererElternteil, RelationTypes.Child));
        }
      }
      else if (altePersonGefunden)
      {
        // Removes the old relative before the new one is added.
        PersonEntfernen(this.gefundenePersonen[e.AltePerson.Id]);
      }
      #endregion

      #region personFinden()
      // Person wird momentan gelöscht oder ist unbekannt oder wird gesetzt
      if (((e.AltePerson == Individual.UnknownIndividual) || altePersonGefunden) && this.PersonBereitsGefunden(tempVonPerson.Person))
      {
        if (e.NeuePerson != null && e.NeuePerson != Individual.UnknownIndividual)
        {
          Person temp = this.StammbaumPersonErstellen(e.NeuePerson, tempVonPerson.Person, e.Beziehung, false);
          this.PersonFinden(temp, tempVonPerson);
        }
      }
      #endregion
    }

    public override string ToString()
    {
      return String.Format("{0} ({1})", this.Name, this.AnzahlPersonen);
    }
  }
}
