using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Genea.ImExport;
using Genea.ImExport.Database;

namespace Genea
{
	/// <summary>
	/// 	Ein Ereignis, bei dem eine Person von einer anderen aufgenommen wird.
	/// </summary>
	[Table("events")]
	[XmlRoot("IndividualEvent")]
	public class Adoption : IndividualEvent, IChangeName, IChangeAddress, IChangeParents
	{
		/// <summary>
		/// The id fields hold the key only while the matching object is not loaded; once it is
		/// loaded, the id getters read the object's Id instead.
		/// </summary>
		private long individualId;
		private Individual individual;
		private long fatherId;
		private Individual father;
		private long motherId;
		private Individual mother;
		private IndividualName newName;
		private string address;
		private string cause;
		/// <summary>
		/// Shared instance returned by UnknownAdoption and UnknownValue, so every caller gets the
		/// same object.
		/// </summary>
		private static readonly Adoption unknownAdoption = new Adoption();

		/// <summary>
		/// 	Erzeugt ein neues <see cref="Adoption"/>-Objekt.
		/// </summary>
		public Adoption()
			:base()
		{
			// Initialised here so the NewName setter and the Address and Cause getters never see
			// null in a new instance.
			NewName = new IndividualName();
			Address = "";
			Cause = "";
		}

		/// <summary>
		/// 	Ruft die Id der angenommenen Person ab oder legt sie fest.
		/// </summary>
		[XmlElement("IndividualId")]
		[Column("person_id", (long)0)]
		public long IndividualId
		{
			// A loaded object takes precedence over the stored id, so the two cannot drift apart
			// after the object's Id changes.
			get
			{
				if(individual != null)
				   return individual.Id;
				return individualId;
			}
			
			set
			{
				if(value == this.IndividualId)
				   return;
				if(this.IndividualId == value)
				   return;
				long oldValue = this.IndividualId;
				// Dropping the cached object makes the next Individual read load the record for
				// the new id.
				individualId = value;
				individual = null;
				this.fireParticipantChangedEvent(oldValue, individualId);
			}
		}

		/// <summary>
		/// 	Ruft das Objekt der angenommenen Person ab oder legt es fest.
		/// </summary>
		[XmlIgnore]
		public Individual Individual
		{
			get
			{
				// Loads on first access, then caches; later reads do not go back to
				// ImExportManager until the id setter clears the cache.
				if(individual == null)
					individual = ImExportManager.Manager.LoadIndividual(individualId);
				return individual;
			}

			set
			{
				// Null is stored as Individual.UnknownIndividual, so the getter always returns an
				// object once a value has been set.
				if(value == null)
					value = Individual.UnknownIndividual;
				// Reading this.Individual here may trigger a load of the current person just to
				// compare.
				if(this.Individual == value)
					return;
				
				Individual oldValue = this.Individual;
				individual = value;
				individualId = value.Id;
				fireParticipantChangedEvent(oldValue, individual);
			}
		}

		/// <summary>
		/// 	Ruft die Id der Mutter des Kindes oder legt sie fest.
		/// </summary>
		[XmlElement("MotherId")]
		[Column("mother_id", (long)0)]
		public long MotherId
		{
			get
			{
				if(mother != null)
				   return mother.Id;
				return motherId;
			}
			
			set
			{
				if(value == this.MotherId)
				   return;
				if(this.MotherId == value)
					return;
				long oldValue = this.MotherId;
				motherId = value;
				mother = null;
				fireParticipantChangedEvent(oldValue, value);
			}
		}

		/// <summary>
		/// 	Ruft das Objekt der Mutter des Kindes oder legt sie fest.
		/// </summary>
		[XmlIgnore]
		public Individual Mother
		{
			get
			{
				if(mother == null)
					mother = ImExportManager.Manager.LoadIndividual(motherId);
				return mother;
			}

			set
			{
				if(value == null)
					value = Individual.UnknownIndividual;
				if(this.Mother == value)
					return;
				
				Individual oldValue = this.Mother;
				mother = value;
				motherId = value.Id;
				fireParticipantChangedEvent(oldValue, value);
			}
		}

		/// <summary>
		/// 	Ruft die Id des Vaters des Kindes oder legt sie fest.
		/// </summary>
		[XmlElement("FatherId")]
		[Column("father_id", (long)0)]
		public long FatherId
		{
			get
			{
				if(father != null)
				   return father.Id;
				return fatherId;
			}
			
			set
			{
				if(value == this.FatherId)
				   return;
				if(this.FatherId == value)
					return;
				long oldValue = this.FatherId;
				fatherId = value;
				father = null;
				fireParticipantChangedEvent(oldValue, value);
			}
		}

		/// <summary>
		/// 	Ruft das Objekt des Vaters des Kindes oder legt sie fest.
		/// </summary>
		[XmlIgnore]
		public Individual Father
		{
			get
			{
				if(father == null)
					father = ImExportManager.Manager.LoadIndividual(fatherId);
				return father;
			}

			set
			{
				if(value == null)
					value = Individual.UnknownIndividual;
				if(this.Father == value)
					return;
				
				Individual oldValue = this.Father;
				father = value;
				fatherId = value.Id;
				fireParticipantChangedEvent(oldValue, value);
			}
		}
		
		/// <summary>
		/// 	Ruft die Adresse ab, an der die Annahme stattgefunden hat oder legt sie fest.
		/// </summary>
		[XmlElement("Address")]
		[Column("address", "")]
		public string Address
		{
			get
			{
				// A null field reads as "", so the Equals call in the setter never runs on null.
				if(address != null) return address;
				return "";
			}
			
			set
			{
			    // The change event fires only when the text actually differs.
			    if(!this.Address.Equals(value))
				{
					address = value;
					fireDataChangedEvent();
				}
			}
		}

		/// <summary>
		/// 	Ruft die Ursache für die Annahme ab oder legt sie fest.
		/// </summary>
		[XmlElement("Cause")]
		[Column("cause", "")]
		public string Cause
		{
			get
			{
				if(cause != null) return cause;
				return "";
			}
			
			set
			{
				if(!this.Cause.Equals(value))
				{
					cause = value;
					fireDataChangedEvent();
				}
			}
		}

		/// <summary>
		/// 	Ruft den neuen Namen ab oder legt ihn fest.
		/// </summary>
		[XmlIgnore]
		public IndividualName NewName
		{
			get
			{
				return newName;
			}
			
			set
			{
				// NewName must not be null here; the constructor guarantees that for new
				// instances.
				if(!NewName.Equals(value))
				{
					newName = value;
					fireDataChangedEvent();
				}
			}
		}

		/// <summary>
		/// 	Ruft den neuen Namen in der Datenbank ab oder legt ihn fest.
		/// </summary>
		[XmlElement("NewName")]
		[Column("new_name", "")]
		public string NewNameDBString
		{
			get
			{
				// Stored as a single database column; FromDBString in the setter turns it back
				// into an IndividualName.
				return NewName.ToDBString();
			}
			
			set
			{
				NewName = IndividualName.FromDBString(value);
			}
		}

		/// <summary>
		///     Ruft ein unbekanntes <see cref="Adoption"/>-Objekt ab.
		/// </summary>
		[XmlIgnore]
		public static Adoption UnknownAdoption
		{
			get
			{
				return unknownAdoption;
			}
		}

		/// <summary>
		/// 	Ruft ein unbekanntes <see cref="IndividualEvent"/> ab.
		/// </summary>
		[XmlIgnore]
		public override IndividualEvent UnknownValue
		{
			get
			{
				return UnknownAdoption;
			}
		}

		/// <summary>
		///     Ruft die Art des Ereignisses ab. 
		/// </summary>
		[Column("\"type\"", EventTypes.None, false)]
		[XmlIgnore]
		public override EventTypes EventType
		{
			get
			{
				return EventTypes.Adoption;
			}
		}

		/// <summary>
		///     Ruft die lokalisierte Bezeichnung für die Art dieses Ereignisses ab.
		/// </summary>
		[XmlIgnore]
		public override string EventTypeLocalized
		{
			get
			{
				return LibMessages.Adoption;
			}
		}

		/// <summary>
		/// The name, address and parent changes belong only to the adopted person; any other person
		/// is rejected.
		/// </summary>
		IndividualName IChangeName.GetNewName(Individual Individual)
		{
			if(!this.Individual.Equals(Individual))
				throw new InternalException("person mismatch");
			return NewName;
		}

		void IChangeName.SetNewName(Individual Individual, IndividualName IndividualName)
		{
			if(!this.Individual.Equals(Individual))
				throw new InternalException("person mismatch");
			NewName = IndividualName;
		}

		string IChangeAddress.GetNewAddress(Individual Individual)
		{
			if(!this.Individual.Equals(Individual))
				throw new InternalException("person mismatch");
			return Address;
		}

		void IChangeAddress.SetNewAddress(Individual Individual, string NewAddress)
		{
			if(!this.Individual.Equals(Individual))
				throw new InternalException("person mismatch");
			this.Address = NewAddress;
		}

		/// <summary>
		///     Kopiert alle Werte aus dieser <see cref="Adoption"/> in eine andere <see cref="Adoption"/>.
		/// </summary>
		/// <param name="IEvent">
		/// 	Die <see cref="IndividualEvent"/>, die mit den Werten der aktuellen <see cref="Adoption"/> gefüllt werden soll.
		/// </param>
		public override void CopyTo(IndividualEvent IEvent)
		{
			// IEvent must be an Adoption; otherwise ado is null and the assignments below throw.
			base.CopyTo (IEvent);
			Adoption ado = IEvent as Adoption;
			ado.Address = Address;
			ado.Cause = Cause;
			// Copies the object when it is already loaded, so no load is triggered; otherwise only
			// the id is copied.
			if(father != null)
				ado.Father = Father;
			else
				ado.FatherId = FatherId;
			if(individual != null)
				ado.Individual = Individual;
			else
				ado.IndividualId = IndividualId;
			if(mother != null)
				ado.Mother = Mother;
			else
				ado.MotherId = MotherId;
			ado.NewName = NewName;
		}

		/// <summary>
		///     Bestimmt, ob das angegebene <see cref="Object"/> gleich dieser Instanz ist.
		/// </summary>
		/// <param name="obj">
		/// 	Das <see cref="System.Object"/>, das mit der aktuellen <see cref="System.Object"/> verglichen werden soll.
		/// </param>
		/// <returns>
		/// 	<c>true</c>, wenn das angegebene <see cref="System.Object"/> gleich der aktuellen <see cref="System.Object"/> ist, andernfalls <c>false</c>.
		/// </returns>
		public override bool Equals (object obj)
		{
			if(obj == null)
				throw new ArgumentNullException("obj mustn't be null");
			
			Adoption thatEvent = obj as Adoption;
			if(thatEvent == null) return false;

			// The ids are compared rather than the objects, so neither side has to load any
			// people.
			if(base.Equals (obj))
				if(IndividualId.Equals(thatEvent.IndividualId))
					if(FatherId.Equals(thatEvent.FatherId))
						if(MotherId.Equals(thatEvent.MotherId))
							if(NewName.Equals(thatEvent.NewName))
								if(Address.Equals(thatEvent.Address))
								    if(Cause.Equals(thatEvent.Cause))
								       return true;
			
			return false;
		}

		/// <summary>
		///     Gibt den Hashcode dieser Instanz zurück.
		/// </summary>
		/// <returns>
		/// 	Ein <see cref="System.Int32"/> mit dem Hashcode.
		/// </returns>
		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		/// <summary>
		/// 	Erstellt ein neues Objekt für dieses Ereignis.
		/// </summary>
		/// <returns>
		/// 	Ein Objekt für dieses Ereignis.
		/// </returns>
		public override object Clone ()
		{
			Adoption rvl = new Adoption();
			this.CopyTo(rvl);
			return rvl;
		}
		
		/// <summary>
		/// 	Ruft eine Zeichenfolge ab, die dieses Ereignis beschreibt.
		/// </summary>
		/// <returns>
		/// 	Eine Zeichenfolge, die dieses Ereignis beschreibt.
		/// </returns>
		/// <remarks>
		/// 	Format: "Name des Kindes wurde von Name des Vaters und Name der Mutter angenommen"
		/// </remarks>
		public override string ToString()
		{
			return string.Format(LibMessages.AdoptionFormat, Individual, Father, Mother);
		}
		
		/// <summary>
		/// 	Gibt eine Beschreibung aus der Sicht eines bestimmten Menschen innerhalb dieses Ereignisses zurück.
		/// </summary>
		/// <param name="Indi">
		/// 	Der Mensch, aus dessen Sicht das Ereignis beschrieben werden soll.
		/// </param>
		/// <returns>
		/// 	Das Ereignis aus der Sicht des angegebenen Menschen.
		/// </returns>
		public override string ToString (Individual Indi)
		{
			// Any person who is not the child, father or mother makes this method throw.
			if(Indi.Equals(Individual))
				return string.Format(LibMessages.AdoptionIndividualFormat, Father, Mother);
			else if(Indi.Equals(Father))
				return string.Format(LibMessages.AdoptionParentFormat, Individual, Mother);
			else if(Indi.Equals(Mother))
				return string.Format(LibMessages.AdoptionParentFormat, Individual, Father);
			throw new InternalException("person mismatch");
		}

		/// <summary>
		///     Ruft die Personen ab, die an diesem Ereignis teilgenommen haben.
		/// </summary>
		[XmlIgnore]
		public override IEnumerable<Individual> Participants
		{
			// This yields child, mother, father, while ParticipantIds yields child, father,
			// mother, so the two orders differ.
			get
			{
				yield return Individual;
				yield return Mother;
				yield return Father;
			}
		}
		
		/// <summary>
		///     Ruft die Ids der Personen ab, die an diesem Ereignis teilgenommen haben.
		/// </summary>
		[XmlIgnore]
		public override IEnumerable<long> ParticipantIds
		{
			get
			{
				yield return IndividualId;
				yield return FatherId;
				yield return MotherId;
			}
		}
		
		/// <summary>
		///     Ersetzt eine der Personen in diesem Ereignis mit einer anderen Person.
		/// </summary>
		/// <param name="Indi1">
		/// 	Eine <see cref="Individual"/>, die im Ereignis enthalten ist.
		/// </param>
		/// <param name="Indi2">
		/// 	Eine <see cref="Individual"/>, die die ursprüngliche Person ersetzt.
		/// </param>
		/// <remarks>
		/// 	Ist die angegebene <see cref="Individual"/> nicht im Ereignis enthalten, wird keine Aktion durchgeführt.
		/// </remarks>
		public override void ReplaceIndividual (Individual Indi1, Individual Indi2)
		{
			// Every role is checked, so a person who fills two roles is replaced in both.
			if(this.Individual == Indi1) this.Individual = Indi2;
			if(this.Father == Indi1) this.Father = Indi2;
			if(this.Mother == Indi1) this.Mother = Indi2;
		}
		
		/// <summary>
		///     Ersetzt eine der Personen in diesem Ereignis mit einer anderen Person.
		/// </summary>
		/// <param name="Id1">
		/// 	Die ID einer Person, die im Ereignis enthalten ist.
		/// </param>
		/// <param name="Id2">
		/// 	Die ID der Person, die die ursprüngliche Person ersetzt.
		/// </param>
		/// <remarks>
		/// 	Ist die angegebene ID nicht im Ereignis enthalten, wird keine Aktion durchgeführt.
		/// </remarks>
		public override void ReplaceIndividualId (long Id1, long Id2)
		{
			if(this.IndividualId == Id1) this.IndividualId = Id2;
			if(this.FatherId == Id1) this.FatherId = Id2;
			if(this.MotherId == Id1) this.MotherId = Id2;
		}
		
		/// <summary>
		///     Gibt eine Aufzählung der verschiedenen Relationen zu einer Person in diesem Ereignis zurück.
		/// </summary>
		/// <param name="Individual">
		/// 	Die Person, für die die Relation ausgegeben werden soll.
		/// </param>
		/// <returns>
		/// 	Eine Aufzählung auf alle Relationen (Person repräsentiert in <see cref="RelatedPerson"/>).
		/// </returns>
		/// <remarks>
		///     Kann für diese <see cref="Adoption"/> sowohl ein Kind oder ein Elternteil sein.
		/// </remarks>
		public override IEnumerable<RelatedPerson> GetRelations (Individual Individual)
		{
			// The mother and father each get only the child; the child gets both parents, which
			// may be UnknownIndividual.
			if(Individual.Equals(Mother))
				yield return new RelatedPerson(RelationTypes.Child, this.Individual);			
			else if(Individual.Equals(Father))
				yield return new RelatedPerson(RelationTypes.Child, this.Individual);
			else if(Individual.Equals(this.Individual)) {
				yield return new RelatedPerson(RelationTypes.Father, Father);
				yield return new RelatedPerson(RelationTypes.Mother, Mother);
			} else
				throw new InternalException("person mismatch");
		}
		
		/// <summary>
		///     Gibt die Ordnungsnummer von einem bestimmten <see cref="Individual"/> in diesem Ereignis zurück.
		/// </summary>
		/// <param name="Indi">
		/// 	Die <see cref="Individual"/>, für die die Ordnungsnummer berechnet werden soll.
		/// </param>
		/// <returns>
		/// 	Die Ordnungsnummer.
		/// </returns>
		/// <remarks>
		///     Sie ist abhängig von der Rolle, die die <see cref="Individual"/> im Ereignis spielt.
		/// </remarks>
		public override int GetOrderNumber (Individual Indi)
		{
			// Parents sort after the child: 700 for a parent, 300 for the child.
			if(Indi.Equals(Father) || Indi.Equals(Mother))
				return 700;
			else if(Indi.Equals(Individual))
				return 300;
			throw new InternalException("person mismatch");
		}

		/// <summary>
		///     Gibt an, ob das angegebene <see cref="Individual"/> in diesem Ereignis eine aktive Rolle spielt. 
		/// </summary>
		/// <param name="Individual">
		/// 	Das angegebene <see cref="Individual"/>.
		/// </param>
		/// <returns>
		/// 	<c>true</c>, wenn das Ereignis eine aktive Rolle spielt, sonst ist der Rückgabewert <c>false</c>.
		/// </returns>
		public override bool IsActiveParticipant (Individual Individual)
		{
			// Returns true for every role; a person who is not taking part causes an exception
			// instead of false.
			if(Individual.Equals(Father) || Individual.Equals(Mother) || Individual.Equals(this.Individual))
				return true;
			throw new InternalException("person mismatch");
		}

		bool IChangeName.CanChangeName(Individual Individual)
		{
			if(Individual.Equals(this.Individual))
				return true;
			return false;
		}

		bool IChangeAddress.CanChangeAddress(Individual Individual)
		{
			if(Individual.Equals(this.Individual))
				return true;
			return false;
		}

		bool IChangeParents.CanChangeParents(Individual Individual)
		{
			if(Individual.Equals(this.Individual))
				return true;
			return false;
		}
	}
}
