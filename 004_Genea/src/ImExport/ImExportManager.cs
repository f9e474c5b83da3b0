using System;
using System.Collections.Generic;
using Genea.ImExport.FuzzySearch;

namespace Genea.ImExport
{
	/// <summary>
	/// Verwaltet mehrere ImExportInterfaces, etwa zum Auslesen aller vorhandenen Daten einer bestimmten Kategorie.
	/// Als Singleton implementiert
	/// </summary>
	public sealed class ImExportManager : ImExportManagerCore
	{
		/// <summary>
		/// Eagerly created in the static initializer, so every caller shares this one instance and
		/// the private constructor is never run again.
		/// </summary>
		private static readonly ImExportManager manager = new ImExportManager();

		#region Image Methods

		/// <summary>
		/// Konkretes Bild laden
		/// </summary>
		/// <param name="GlobalId">ID des Bildes</param>
		/// <returns>ein MultimediaObject, oder null, falls es nicht vorhanden ist</returns>
		public MultimediaObject LoadMultimediaObject(long GlobalId)
		{
			// The global id alone decides which back-end holds the picture; the local id is what
			// that back-end understands.
			int id = getImExporterIdByGlobalId(DataStores.MultimediaObjects, GlobalId);
			long LocalId = getLocalMultimediaObjectId(GlobalId, id);
			// A disabled back-end yields the shared unknown placeholder instead of an exception,
			// so callers must expect it rather than null.
			if (!importerIsEnabled(id))
				return MultimediaObject.UnknownMultimediaObject;

			MultimediaObject loadedMO = loadMultimediaObject(LocalId, id);
			// The loaded object must carry the same global id that was asked for; a mismatch means
			// the global-to-local mapping disagrees with the back-end.
			if (loadedMO.Id != GlobalId)
				throw new InternalException("");
			return loadedMO;
		}

		/// <summary>
		/// Gibt die Anzahl der gleichartigen Objekte zurück, da dies auch dem mehrfachen Zurückgeben des Objekts entspricht
		/// </summary>
		/// <param name="MO">das Suchobjekt, zu dem Ähnliches gesucht wird</param>
		/// <returns>Anzahl der ähnlichen</returns>
		public long GetSimilarMultimediaObjectCount(MultimediaObject MO, int ImExportId)
		{
			return GetSimilarMultimediaObjectCount(MO, new int[] { ImExportId });
		}
		/// <summary>
		/// Gibt die Anzahl der gleichartigen Objekte zurück, da dies auch dem mehrfachen Zurückgeben des Objekts entspricht
		/// </summary>
		/// <param name="MO">das Suchobjekt, zu dem Ähnliches gesucht wird</param>
		/// <returns>Anzahl der ähnlichen</returns>
		public long GetSimilarMultimediaObjectCount(MultimediaObject MO, int[] ImExporterIds)
		{
			// Counts are summed per back-end without checking whether it is enabled, unlike the
			// load methods; e.g. 3 hits in back-end 1 and 2 in back-end 4 give 5.
			long count = 0;
			foreach(Int32 id in ImExporterIds)
				count+=getSimilarMultimediaObjectCount(MO, id);
			return count;
		}

		public IEnumerable<MultimediaObject> LoadSimilarMultimediaObjects(MultimediaObject MO, int ImExportId)
		{
			return LoadSimilarMultimediaObjects(MO, new int[] { ImExportId });
		}

		public IEnumerable<MultimediaObject> LoadSimilarMultimediaObjects(MultimediaObject MO, IEnumerable<int> ImExportIds)
		{
			// Iterator method: nothing is queried until the caller enumerates, and disabled
			// back-ends are skipped silently.
			foreach (int id in ImExportIds)
			{
				if (importerIsEnabled(id))
				{
					foreach (MultimediaObject gefundeneMMO in loadSimilarMultimediaObjects(MO, id))
					{
						yield return gefundeneMMO;
					}
				}
			}
		}

		/// <summary>
		/// Löscht das Objekt aus der DB
		/// </summary>
		/// <param name="GlobalId">Id des Bildes</param>
		public void DeleteMultimediaObject(long GlobalId)
		{
			removeMultimediaObject(GlobalId);
		}

		/// <summary>
		/// Speichert das Bild; Anhand der Id wird bestimmt, ob ein neues Bild per createImage erstellt (id = 0) 
		/// oder ein bestehendes mit updateImage geändert wird
		/// </summary>
		/// <param name="MO">das Bild</param>
		public void SaveMultimediaObject(MultimediaObject MO)
		{
			// Id 0 means "not yet stored", so without an id there is no back-end to route to; use
			// the Fallback or explicit overload for new pictures.
			if (MO.Id != 0)
				SaveMultimediaObject(MO, getImExporterIdByMultimediaObjectId(MO.Id));
			else
				throw new InternalException("Bild.Id mustn't be 0");
		}

		/// <summary>
		/// Objects that already have an id go back to their own back-end and ImExporterId is
		/// ignored; only new objects (id 0) use it.
		/// </summary>
		public void SaveMultimediaObjectFallback(MultimediaObject MO, int ImExporterId)
		{
			if (MO.Id != 0)
				SaveMultimediaObject(MO, getImExporterIdByMultimediaObjectId(MO.Id));
			else
				SaveMultimediaObject(MO, ImExporterId);
		}

		public void SaveMultimediaObject(MultimediaObject MO, int ImExporterId)
		{
			// The back-end returns the id under which the object was stored, and it replaces the
			// old one, so a new object gets its id here.
			MO.Id = saveMultimediaObject(ImExporterId, MO);
		}

		public IEnumerable<MultimediaObject> LoadAllMultimediaObjects(int ImExporterId)
		{
			return loadAllMultimediaObjects(ImExporterId);
		}

		public IEnumerable<MultimediaObject> LoadAllMultimediaObjects(IEnumerable<int> ImExporterIds)
		{
			foreach (int id in ImExporterIds)
			{
				if (importerIsEnabled(id))
				{
					foreach (MultimediaObject mmo in loadAllMultimediaObjects(id))
						yield return mmo;
				}
			}
		}

		public void DeleteAllMultimediaObjects(int ImExporterId)
		{
			DeleteAllMultimediaObjects(new int[] { ImExporterId });
		}

		public void DeleteAllMultimediaObjects(IEnumerable<int> ImExporterIds)
		{
			foreach (int id in ImExporterIds)
				removeAllMultimediaObjects(id);
		}

		/// <summary>
		/// Disabled back-ends contribute 0 instead of failing, so the total may be lower than the
		/// stored data.
		/// </summary>
		public long GetMultimediaObjectCount(IEnumerable<int> ImExporterIds)
		{
			long objectcount = 0;
			foreach (int id in ImExporterIds)
			{
				if (!importerIsEnabled(id))
					continue;
				objectcount += getMultimediaObjectCount(id);
			}
			return objectcount;
		}
		#endregion

		#region IndividualStorage Methods

		#region Untyped Events

		/// <summary>
		/// Untyped Event speichern
		/// </summary>
		/// <param name="IEvent">Das IndividualEvent</param>
		public void SaveIndividualEvent(IndividualEvent IEvent)
		{
			if (IEvent.Id != 0)
				SaveIndividualEvent(IEvent, getImExporterIdByIndividualEventId(IEvent.Id));
			else
				throw new InternalException("IEvent.Id mustn't be 0 in order to do that");
		}

		public void SaveIndividualEvent(IndividualEvent IEvent, DataStores DataStore, long GlobalId)
		{
			int id = getImExporterIdByGlobalId(DataStore, GlobalId);
			SaveIndividualEvent(IEvent, id);
		}

		public void SaveIndividualEvent(IndividualEvent IEvent, int ImExporterId)
		{
			// The unknown placeholder is never stored.
			if (IEvent == IEvent.UnknownValue)
				return;

			// Throws before anything is written when no participant is known, so a failed check
			// leaves the store untouched.
			checkForKnownParticipants(IEvent);

			// The returned id is written back so that later lookups by this event's id find the
			// right back-end.
			IEvent.Id = saveIndividualEvent(ImExporterId, IEvent);
		}

		/// <summary>
		/// Returns at the first participant that differs from the unknown placeholder, either by
		/// reference or by the non-strict Equals; an empty participant list also throws.
		/// </summary>
		private static void checkForKnownParticipants(IndividualEvent IEvent)
		{
			// Das Event wird nicht gespeichert (und sei es auch nur durch eine Exception),
			// wenn ALLE Participants (soweit vorhanden) Individual.UnknownIndividual sind
			// (wenn also KEIN einziger bekannt ist)
			
			foreach (Individual indi in IEvent.Participants)
				if (indi != Individual.UnknownIndividual)
					return;
				else if (!indi.Equals(Individual.UnknownIndividual, false))
					return;
			
			throw new InvalidOperationException("trying to save an event without any known participants");
		}

		/// <summary>
		/// Individual Event laden
		/// </summary>
		/// <param name="GlobalId">Die Id des Events</param>
		public IndividualEvent LoadIndividualEvent(long GlobalId)
		{
			IndividualEvent savedEvent = null;
			// Id 0 means "never stored", so null is returned here rather than an exception.
			if (GlobalId == 0)
				return null;

			int ImExporterId = getImExporterIdByGlobalId(DataStores.IndividualEvents, GlobalId);
			if (!importerIsEnabled(ImExporterId))
			{
				// With a disabled back-end only an untyped stub carrying the global id is
				// returned, so the id stays usable without the data.
				savedEvent = new UntypedEvent() { Id = GlobalId };
				return savedEvent;
			}

			long localId = getLocalIndividualEventId(GlobalId, ImExporterId);
			savedEvent = loadIndividualEvent(localId, ImExporterId);

			if (savedEvent.Id != GlobalId)
				throw new InternalException("");

			return savedEvent;
		}

		/// <summary>
		/// Gibt die Anzahl der gleichartigen Events zurück, da dies auch dem mehrfachen Zurückgeben des Objekts entspricht
		/// </summary>
		/// <param name="IEvent">das Suchobjekt</param>
		/// <param name="DataStore">Der DataStore für GlobalId</param>
		/// <param name="GlobalId">Die ImExportId des gesuchten Individual</param>
		/// <returns>Anzahl der ähnlichen</returns>
		public long GetSimilarIndividualEventCount(IndividualEvent IEvent, DataStores DataStore, long GlobalId)
		{
			int id = getImExporterIdByGlobalId(DataStore, GlobalId);
			return GetSimilarIndividualEventCount(IEvent, id);
		}

		/// <summary>
		/// Gibt die Anzahl der gleichartigen Events zurück, da dies auch dem mehrfachen Zurückgeben des Objekts entspricht
		/// </summary>
		/// <param name="IEvent">das Suchobjekt</param>
		/// <returns>Anzahl der ähnlichen</returns>
		public long GetSimilarIndividualEventCount(IndividualEvent IEvent, int ImExportId)
		{
			return GetSimilarIndividualEventCount(IEvent, new int[] { ImExportId });
		}
		/// <summary>
		/// Gibt die Anzahl der gleichartigen Events zurück, da dies auch dem mehrfachen Zurückgeben des Objekts entspricht
		/// </summary>
		/// <param name="IEvent">das Suchobjekt</param>
		/// <returns>Anzahl der ähnlichen</returns>
		public long GetSimilarIndividualEventCount(IndividualEvent IEvent, int[] ImExporterIds)
		{
			long count = 0;
			foreach (Int32 id in ImExporterIds)
				count += getSimilarIndividualEventCount(IEvent, id);
			return count;
		}

		public IEnumerable<IndividualEvent> LoadSimilarIndividualEvents(IndividualEvent IEvent, DataStores Store, long GlobalId)
		{
			int id = getImExporterIdByGlobalId(Store, GlobalId);
			return LoadSimilarIndividualEvents(IEvent, new int[] { id });
		}

		public IEnumerable<IndividualEvent> LoadSimilarIndividualEvents(IndividualEvent IEvent, IEnumerable<int> ImExporterIds)
		{
			foreach (int id in ImExporterIds)
			{
				if (importerIsEnabled(id))
				{
					// Erst hier das Clone, um die Ids richtig zu ersetzen
					IndividualEvent i = IEvent.Clone() as IndividualEvent;

					foreach (long pId in i.ParticipantIds)
						if (pId != 0)
							i.ReplaceIndividualId(pId, getLocalIndividualId(pId, id));

					foreach (IndividualEvent found in loadSimilarIndividualEvents(i, id))
					{
						yield return found;
					}
				}
			}
		}

		public IEnumerable<IndividualEvent> LoadAllIndividualEvents(int ImExportId)
		{
			return loadAllIndividualEvents(ImExportId);
		}

		public IEnumerable<IndividualEvent> LoadAllIndividualEvents(IEnumerable<int> ImExporterIds)
		{
			foreach (int id in ImExporterIds)
			{
				if (importerIsEnabled(id))
				{
					// Goes through the public single-id overload, which does not check enablement
					// itself; the check here covers it.
					foreach (IndividualEvent IEvent in LoadAllIndividualEvents(id))
						yield return IEvent;
				}
			}
		}

		public void DeleteIndividualEvent(long GlobalId)
		{
			// Deleting id 0 is a no-op because such an event was never stored.
			if (GlobalId == 0)
				return;

			removeIndividualEvent(GlobalId);
		}

		public void DeleteAllIndividualEvents(int ImExporterId)
		{
			DeleteAllIndividualEvents(new int[] { ImExporterId });
		}

		public void DeleteAllIndividualEvents(IEnumerable<int> ImExporterIds)
		{
			foreach (int id in ImExporterIds)
				removeAllIndividualEvents(id);
		}

		public long GetIndividualEventCount(IEnumerable<int> ImExporterIds)
		{
			long eventcount = 0;
			foreach (int id in ImExporterIds)
			{
				if (!importerIsEnabled(id))
					continue;
				eventcount += getIndividualEventCount(id);
			}
			return eventcount;
		}

		#endregion

		#endregion

		#region Fuzzy Search specially designed methods, and Singleton

		/// <summary>
		/// Exzellente Fuzzy Suche
		/// </summary>
		/// <typeparam name="T">Der Objekttyp, nach dem gesucht werden soll</typeparam>
		/// <param name="Object">Das Objekt, nach dem gesucht werden soll</param>
		/// <returns>Aufsteigend nach Übereinstimmung sortierte Ergebnisliste</returns>
		public IEnumerable<SearchResult<T>> LoadSimilarObjectsFuzzy<T>(T Object, AbortSearchEventHandler<T> AbortSearch) where T : IFuzzySearchable<T>
		{
			// Searches every registered back-end, with the given abort handler.
			return LoadSimilarObjectsFuzzy(Object, getAllIndices(), AbortSearch);
		}

		/// <summary>
		/// Exzellente Fuzzy Suche
		/// </summary>
		/// <typeparam name="T">Der Objekttyp, nach dem gesucht werden soll</typeparam>
		/// <param name="Object">Das Objekt, nach dem gesucht werden soll</param>
		/// <returns>Aufsteigend nach Übereinstimmung sortierte Ergebnisliste</returns>
		public IEnumerable<SearchResult<T>> LoadSimilarObjectsFuzzy<T>(T Object, IEnumerable<int> ImExportIds) where T : IFuzzySearchable<T>
		{
			return LoadSimilarObjectsFuzzy(Object, ImExportIds, null);
		}
		
		/// <summary>
		/// Exzellente Fuzzy Suche
		/// </summary>
		/// <typeparam name="T">Der Objekttyp, nach dem gesucht werden soll</typeparam>
		/// <param name="Object">Das Objekt, nach dem gesucht werden soll</param>
		/// <returns>Aufsteigend nach Übereinstimmung sortierte Ergebnisliste</returns>
		public IEnumerable<SearchResult<T>> LoadSimilarObjectsFuzzy<T>(T Object, IEnumerable<int> ImExportIds, AbortSearchEventHandler<T> AbortSearch) where T : IFuzzySearchable<T>
		{
			FuzzySearcher<T> searcher;

			// Without a handler the searcher is built with its default constructor, so the search
			// cannot be aborted from outside.
			if (AbortSearch == null)
				searcher = new FuzzySearcher<T>();
			else
				searcher = new FuzzySearcher<T>(AbortSearch);

			return searcher.Search(Object, ImExportIds);
		}

		/// <summary>
		/// Gibt die Instanz des ImExportManager zurück
		/// </summary>
		public static ImExportManager Manager
		{
			get { return manager; }
		}

		private ImExportManager() : base()
		{ }

		#endregion

		#region Individual Storage Methods

		/// <summary>
		/// Neue Person hinzufügen, oder Änderungen kommittieren (Anhand der Id)
		/// </summary>
		/// <param name="Indi">Die Person</param>
		public void SaveIndividual(Individual Indi)
		{
			if (Indi.Id != 0)
				SaveIndividual(Indi, getImExporterIdByIndividualId(Indi.Id));
			else
				throw new InternalException("Indi must have an Id in order to do this");
		}

		public void SaveIndividualFallback(Individual Indi, int ImExporterId)
		{
			if (Indi.Id != 0)
				SaveIndividual(Indi, getImExporterIdByIndividualId(Indi.Id));
			else
				SaveIndividual(Indi, ImExporterId);
		}

		public void SaveIndividual(Individual Indi, int ImExporterId)
		{
			SaveIndividual(Indi, true, ImExporterId);
		}

		public void SaveIndividual(Individual Indi, bool SaveEvents, int ImExporterId)
		{
			if (Indi == Individual.UnknownIndividual)
				return;

			// Both checks run before the individual is written, so an ancestry loop throws and
			// nothing is saved.
			checkForRecursions(Indi.Father, Indi.Father.Father);
			checkForRecursions(Indi.Mother, Indi.Mother.Mother);

			// The id must be assigned before the events are saved, so the events refer to a stored
			// individual.
			Indi.Id = saveIndividual(ImExporterId, Indi);

			if (SaveEvents)
			{
				// Saving des wirklichen events:
				foreach (IndividualEvent iEvent in Indi.Events.Values)
					SaveIndividualEvent(iEvent, ImExporterId);

				// Die Events, die die person mehrfach enthalten hat, werden hier erst gespeichert
				foreach (IndividualEvent iEvent in Indi.TemporaryEvents)
				{
					// Saving assigns the event id, which is needed as the dictionary key on the
					// next line.
					SaveIndividualEvent(iEvent, ImExporterId);
					// An event already listed under its id is not added again, which avoids a
					// duplicate-key exception.
					if (!Indi.Events.ContainsKey(iEvent.Id))
						Indi.Events.Add(iEvent.Id, iEvent);
				}
				// Cleared only after all temporary events were saved; if one save throws, the rest
				// remain for a later attempt.
				Indi.TemporaryEvents.Clear();
			}
		}

		/// <summary>
		/// Follows P2's line along P1's gender (fathers for male, mothers otherwise) and throws if
		/// P1 reappears; ends at the unknown placeholder.
		/// </summary>
		private static void checkForRecursions(Individual P1, Individual P2)
		{
			if (P1 == Individual.UnknownIndividual || P2 == Individual.UnknownIndividual)
				return;

			if (P1 == P2)
				throw new InvalidOperationException();

			if (P1.Gender == Gender.Male)
				checkForRecursions(P1, P2.Father);
			else
				checkForRecursions(P1, P2.Mother);
		}

		public Individual LoadIndividual(long GlobalId)
		{
			if (GlobalId == 0)
				return Individual.UnknownIndividual;

			int ImExporterId = getImExporterIdByIndividualId(GlobalId);
			// Disabled back-end or missing record both yield an empty individual carrying only the
			// global id, never null.
			if (!importerIsEnabled(ImExporterId))
				return new Individual() { Id = GlobalId };

			long localId = getLocalIndividualId(GlobalId, ImExporterId);
			Individual indi = loadIndividual(localId, ImExporterId);

			if (indi == null)
				return new Individual() { Id = GlobalId };

			if (indi.Id != GlobalId)
				throw new InternalException("");

			return indi;
		}

		public IEnumerable<long> GetAllIndividualIds()
		{
			return GetAllIndividualIds(getAllIndices());
		}

		public IEnumerable<long> GetAllIndividualIds(IEnumerable<int> ImExporterIds)
		{
			foreach (int id in ImExporterIds)
			{
				if (importerIsEnabled(id))
				{
					foreach (long indiId in getAllIndividualIds(id))
						yield return indiId;
				}
			}
		}

		/// <summary>
		/// Gibt die Anzahl der gleichartigen Objekte zurück, da dies auch dem mehrfachen Zurückgeben des Objekts entspricht
		/// </summary>
		/// <param name="Indi">das Suchobjekt, zu dem Ähnliches gesucht wird</param>
		/// <returns>Anzahl der ähnlichen</returns>
		public long GetSimilarIndividualCount(Individual Indi, DataStores Store, long GlobalId)
		{
			int id = getImExporterIdByGlobalId(Store, GlobalId);
			return GetSimilarIndividualCount(Indi, id);
		}

		/// <summary>
		/// Gibt die Anzahl der gleichartigen Objekte zurück, da dies auch dem mehrfachen Zurückgeben des Objekts entspricht
		/// </summary>
		/// <param name="Indi">das Suchobjekt, zu dem Ähnliches gesucht wird</param>
		/// <returns>Anzahl der ähnlichen</returns>
		public long GetSimilarIndividualCount(Individual Indi, int ImExportId)
		{
			return GetSimilarIndividualCount(Indi, new int[] { ImExportId });
		}
		/// <summary>
		/// Gibt die Anzahl der gleichartigen Objekte zurück, da dies auch dem mehrfachen Zurückgeben des Objekts entspricht
		/// </summary>
		/// <param name="Indi">das Suchobjekt, zu dem Ähnliches gesucht wird</param>
		/// <returns>Anzahl der ähnlichen</returns>
		public long GetSimilarIndividualCount(Individual Indi, Int32[] ImExporterIds)
		{
			long count = 0;
			foreach (int id in ImExporterIds)
				count += getSimilarIndividualCount(Indi, id);
			return count;
		}

		public IEnumerable<Individual> LoadSimilarIndividuals(Individual Individual)
		{
			return LoadSimilarIndividuals(Individual, getAllIndices());
		}

		public IEnumerable<Individual> LoadSimilarIndividuals(Individual Individual, IEnumerable<int> ImExporterIds)
		{
			foreach (int id in ImExporterIds)
			{
				if (importerIsEnabled(id))
				{
					// Erst hier wirklich das Clone, damit auch die Ids ungültig gemacht werden
					Individual i = Individual.CloneGeneric();

					// Id 0 is left alone because it has no local counterpart.
					if (i.Id != 0)
						i.Id = getLocalIndividualId(i.Id, id);
					foreach (Individual found in loadSimilarIndividuals(i, id))
					{
						// autoload umstellen
						found.AutoloadEvents = true;

						yield return found;
					}
				}
			}
		}

		public IEnumerable<Individual> LoadAllIndividuals(int ImExporterId)
		{
			return loadAllIndividuals(ImExporterId);
		}

		public IEnumerable<Individual> LoadAllIndividuals(IEnumerable<int> ImExporterIds)
		{
			foreach (int id in ImExporterIds)
			{
				if (importerIsEnabled(id))
				{
					foreach (Individual indi in LoadAllIndividuals(id))
					{
						// Events are loaded on demand for every individual handed out through this
						// overload.
						indi.AutoloadEvents = true;
						yield return indi;
					}
				}
			}
		}

		public void DeleteIndividual(long GlobalId)
		{
			// Id 0 is ignored because it was never stored.
			if (GlobalId == 0)
				return;

			removeIndividual(GlobalId);
		}

		public void DeleteAllIndividuals(int ImExporterId)
		{
			DeleteAllIndividuals(new int[] { ImExporterId });
		}

		public void DeleteAllIndividuals(IEnumerable<int> ImExporterIds)
		{
			foreach (int i in ImExporterIds)
				removeAllIndividuals(i);
		}

		public long GetIndividualCount(IEnumerable<int> ImExporterIds)
		{
			long indicount = 0;
			foreach (int id in ImExporterIds)
			{
				if (!importerIsEnabled(id))
					continue;
				indicount += getIndividualCount(id);
			}
			return indicount;
		}

		#endregion

		#region MultimediaLink Methods

		/// <summary>
		/// Speichert die MultimediaLink; Anhand der ID wird bestimmt, ob ein neuer MultimediaLink per
		/// createMultimediaLink erstellt (ID = 0) oder ein bestehender mit updateMultimediaLink geändert wird
		/// </summary>
		/// <param name="Link">die MultimediaLink</param>
		public void SaveMultimediaLink(MultimediaLink Link)
		{
			if (Link.Id != 0)
				SaveMultimediaLink(Link, getImExporterIdByMultimediaLinkId(Link.Id));
			else
				throw new InternalException("Link's Id mustn't be 0");
		}

		public void SaveMultimediaLinkFallback(MultimediaLink Link, int ImExporterId)
		{
			if (Link.Id != 0)
				SaveMultimediaLink(Link, getImExporterIdByMultimediaLinkId(Link.Id));
			else
				SaveMultimediaLink(Link, ImExporterId);
		}

		public void SaveMultimediaLink(MultimediaLink Link, int ImExporterId)
		{
			Link.Id = saveMultimediaLink(ImExporterId, Link);
		}

		/// <summary>
		/// Löscht die Verknpfung aus der DB
		/// </summary>
		/// <param name="GlobalId">Id der MultimediaLink</param>
		public void DeleteMultimediaLink(long GlobalId)
		{
			removeMultimediaLink(GlobalId);
		}

		/// <summary>
		/// Gibt die Anzahl der gleichartigen MultimediaLinks zurück,
		/// da dies auch dem mehrfachen Zurückgeben des Objekts entspricht
		/// </summary>
		/// <param name="ML">das Suchobjekt, zu dem Ähnliches gesucht wird</param>
		/// <returns>Anzahl der ähnlichen</returns>
		public long GetSimilarMultimediaLinkCount(MultimediaLink ML,
			Int32 ImExportId)
		{
			return GetSimilarMultimediaLinkCount(ML, new Int32[] { ImExportId });
		}
		/// <summary>
		/// Gibt die Anzahl der gleichartigen MultimediaLinks zurück,
		/// da dies auch dem mehrfachen Zurückgeben des Objekts entspricht
		/// </summary>
		/// <param name="ML">das Suchobjekt, zu dem Ähnliches gesucht wird</param>
		/// <returns>Anzahl der ähnlichen</returns>
		public long GetSimilarMultimediaLinkCount(MultimediaLink ML,
			Int32[] ImExporterIds)
		{
			long count = 0;
			foreach (Int32 id in ImExporterIds)
				count += getSimilarMultimediaLinkCount(ML, id);
			return count;
		}

		public IEnumerable<MultimediaLink> LoadSimilarMultimediaLinks(
			MultimediaLink Link,
			DataStores Store, Int64 GlobalId)
		{
			return LoadSimilarMultimediaLinks(Link,
				getImExporterIdByGlobalId(Store, GlobalId));
		}

		/// <summary>
		/// Lädt ähnliche Links
		/// </summary>
		/// <param name="Link">Der zu ladende Link</param>
		/// <param name="ImExporterId">Imexporter-Id</param>
		/// <returns>Enumeration of MultimediaLinks</returns>
		public IEnumerable<MultimediaLink> LoadSimilarMultimediaLinks(MultimediaLink Link,
			int ImExporterId)
		{
			return LoadSimilarMultimediaLinks(Link, new int[] { ImExporterId });
		}

		public IEnumerable<MultimediaLink> LoadSimilarMultimediaLinks(MultimediaLink Link,
			IEnumerable<int> ImExportIds)
		{
			// One clone serves all back-ends; the id for the link target is recomputed from the
			// original Link on every pass, so earlier passes leave no trace.
			MultimediaLink p = Link.Clone() as MultimediaLink;

			foreach (int id in ImExportIds)
			{
				if (importerIsEnabled(id))
				{
					// Only individual and event targets can be mapped to local ids; any other
					// target type throws on the first enabled back-end.
					switch (p.LinkTo)
					{
						case MultimediaLinkType.Individual:
							p.IndividualId = getLocalIndividualId(Link.IndividualId, id);
							break;
						case MultimediaLinkType.IndividualEvent:
							p.IndividualEventId = getLocalIndividualEventId(Link.IndividualEventId, id);
							break;
						default:
							throw new InternalException("l.LinkTo invalid; expand switch");
					}

					foreach (MultimediaLink l in loadSimilarMultimediaLinks(p, id))
					{
						yield return l;
					}
				}
			}
		}

		public IEnumerable<MultimediaLink> LoadAllMultimediaLinks(int ImExporterId)
		{
			return loadAllMultimediaLinks(ImExporterId);
		}

		public IEnumerable<MultimediaLink> LoadAllMultimediaLinks(IEnumerable<int> ImExporterIds)
		{
			foreach (int id in ImExporterIds)
			{
				if (importerIsEnabled(id))
				{
					foreach (MultimediaLink l in LoadAllMultimediaLinks(id))
						yield return l;
				}
			}
		}

		public void DeleteAllMultimediaLinks(int ImExporterId)
		{
			DeleteAllMultimediaLinks(new int[] { ImExporterId });
		}

		public void DeleteAllMultimediaLinks(IEnumerable<int> ImExporterIds)
		{
			foreach (int id in ImExporterIds)
				removeAllMultimediaLinks(id);
		}

		public long GetMultimediaLinkCount(IEnumerable<int> ImExporterIds)
		{
			long linkcount = 0;
			foreach (int id in ImExporterIds)
			{
				if (!importerIsEnabled(id))
					continue;
				linkcount += getMultimediaLinkCount(id);
			}
			return linkcount;
		}

		#endregion
	}
}
