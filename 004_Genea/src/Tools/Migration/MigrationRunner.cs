/*
 * Imports records read by a Migrator into the database through ImExportManager, assigning new ids.
 * The constructor subscribes four handlers to the migrator's read events. Run then calls Load,
 * which raises these events. Each handler clears the record's id, remaps any ids it refers to, and
 * either saves the record or, in simulation, hands out a counter id. It records the old-to-new id
 * pair and counts the record in the statistics of the current run.
 */
using System;
using System.Collections.Generic;

namespace Genea.Tools.Migration
{
	public class MigrationRunner
	{
		private readonly Migrator migrator;
		/// <summary>
		/// Maps each id seen in the source to the id given on save; later records look up their
		/// references here.
		/// </summary>
		private readonly Dictionary<long, long> oldAndNewIdsIndividuals;
		private readonly Dictionary<long, long> oldAndNewIdsIndividualEvents;
		private readonly Dictionary<long, long> oldAndNewIdsMultimediaObjects;
		private readonly Dictionary<long, long> oldAndNewIdsMultimediaLinks;
		/// <summary>
		/// Ids used in place of database ids when Simulation is on; each starts at 1 and keeps
		/// counting across runs.
		/// </summary>
		private int nextSimulationIdIndividuals;
		private int nextSimulationIdIndividualEvents;
		private int nextSimulationIdMultimediaObjects;
		private int nextSimulationIdMultimediaLinks;
		private bool simulation;
		private MigrationStatistics stats;
		private readonly int importImExportId;
		
		public MigrationRunner(Migrator Migrator, int ImportImExportId)
		{
			migrator = Migrator;
			importImExportId = ImportImExportId;
			oldAndNewIdsIndividualEvents = new Dictionary<long, long>();
			oldAndNewIdsIndividuals = new Dictionary<long, long>();
			oldAndNewIdsMultimediaLinks = new Dictionary<long, long>();
			oldAndNewIdsMultimediaObjects = new Dictionary<long, long>();
			migrator.ReadIndividual += Migrator_ReadIndividual;
			migrator.ReadIndividualEvent += Migrator_ReadIndividualEvent;
			migrator.ReadMultimediaLink += Migrator_ReadMultimediaLink;
			migrator.ReadMultimediaObject += Migrator_ReadMultimediaObject;
			nextSimulationIdIndividualEvents = 1;
			nextSimulationIdIndividuals = 1;
			nextSimulationIdMultimediaLinks = 1;
			nextSimulationIdMultimediaObjects = 1;
		}

		public bool Simulation
		{
			get { return simulation; }
			set { simulation = value; }
		}
		
		public MigrationStatistics Run()
		{
			return Run(new MigrationStatistics());
		}
		
		public MigrationStatistics Run(MigrationStatistics Stats)
		{
			// The field must be set before Load because the handlers that Load triggers add to
			// stats.
			stats = Stats;
			migrator.Load(Stats);
			return stats;
		}
		
		private void Migrator_ReadMultimediaObject(object sender, SimpleEventArgs<MultimediaObject> e)
		{
			long oldId = e.Object.Id;
			e.Object.Id = 0;
			if(Simulation) {
				e.Object.Id = nextSimulationIdMultimediaObjects++;
			} else {
				ImExport.ImExportManager.Manager.SaveMultimediaObject(e.Object, importImExportId);
			}
			long newId = e.Object.Id;
			if(oldId != 0 && !oldAndNewIdsMultimediaObjects.ContainsKey(oldId))
				oldAndNewIdsMultimediaObjects.Add(oldId, newId);
			stats.MultimediaObjectsOK += 1;
		}
		
		private void Migrator_ReadMultimediaLink(object sender, SimpleEventArgs<MultimediaLink> e)
		{
			long oldId = e.Object.Id;
			e.Object.Id = 0;
			// The object and the person or event must be read before the link, otherwise the
			// lookup throws KeyNotFoundException.
			// A link without a multimedia object (id 0), as GEDCOM reads an OBJE without a record,
			// keeps 0.
			if(e.Object.MultimediaId != 0)
				e.Object.MultimediaId = oldAndNewIdsMultimediaObjects[e.Object.MultimediaId];
			// Only the target id that matches LinkTo is remapped. Links of Unknown type return
			// here, so they are neither saved nor counted.
			switch(e.Object.LinkTo) {
				case MultimediaLinkType.Individual :
					e.Object.IndividualId = oldAndNewIdsIndividuals[e.Object.IndividualId];
					break;
				case MultimediaLinkType.IndividualEvent :
					e.Object.IndividualEventId = oldAndNewIdsIndividualEvents[e.Object.IndividualEventId];
					break;
				default :
					return;
			}
			if(Simulation) {
				e.Object.Id = nextSimulationIdMultimediaLinks++;
			} else {
				ImExport.ImExportManager.Manager.SaveMultimediaLink(e.Object, importImExportId);
			}
			long newId = e.Object.Id;
			if(oldId != 0 && !oldAndNewIdsMultimediaLinks.ContainsKey(oldId))
				oldAndNewIdsMultimediaLinks.Add(oldId, newId);
			stats.MultimediaLinksOK += 1;
		}
		
		
		private void Migrator_ReadIndividualEvent(object sender, SimpleEventArgs<IndividualEvent> e)
		{
			bool ieFound = oldAndNewIdsIndividualEvents.ContainsKey(e.Object.Id);
			if(!ieFound) {
				long oldId = e.Object.Id;
				e.Object.Id = 0;
				// The mapped ids are first stored as negatives, because ReplaceIndividualId
				// changes every role holding the old id. With map 1→2 and 2→3, direct replacement
				// turns 1,2 into 2,2 and then into 3,3. Negating gives -2,-3, and the second loop
				// flips these back to 2,3. Every nonzero participant must already be in the map.
				foreach(long id in e.Object.ParticipantIds) {
					if(id == 0) continue;
					e.Object.ReplaceIndividualId (id, -oldAndNewIdsIndividuals[id]);
				}
				foreach(long id in e.Object.ParticipantIds) {
					if(id >= 0) continue;
					e.Object.ReplaceIndividualId(id, -id);
				}
				// insert to database
				if(Simulation) {
					e.Object.Id = nextSimulationIdIndividualEvents++;
				} else {
					ImExport.ImExportManager.Manager.SaveIndividualEvent(e.Object, importImExportId);
				}
				long newId = e.Object.Id;
				// No ContainsKey check is needed here, because this branch only runs when the id
				// was not yet mapped.
				if(oldId != 0)
					oldAndNewIdsIndividualEvents.Add(oldId, newId);
			} else { // individual_event was added by an indivdual that was stored before					
				// The event is already stored under a new id, so it is saved again as an update.
				// Participants here are mapped with the same negative step as above.
				e.Object.Id = oldAndNewIdsIndividualEvents[e.Object.Id];
				foreach(long id in e.Object.ParticipantIds) {
					if(id == 0) continue;
					e.Object.ReplaceIndividualId (id, -oldAndNewIdsIndividuals[id]);
				}
				foreach(long id in e.Object.ParticipantIds) {
					if(id >= 0) continue;
					e.Object.ReplaceIndividualId(id, -id);
				}
				if(!Simulation) {
					ImExport.ImExportManager.Manager.SaveIndividualEvent(e.Object, importImExportId);
				}
			}
			stats.IndividualEventsOK += 1;
		}

		private void Migrator_ReadIndividual(object sender, SimpleEventArgs<Individual> e)
		{
			// An individual that is already mapped gets its new id back and is saved again under
			// that id. A new one is saved and then mapped, except when its old id is 0.
			bool iFound = oldAndNewIdsIndividuals.ContainsKey(e.Object.Id);
			if(!iFound) {
				// reset value
				long oldId = e.Object.Id;
				e.Object.Id = 0;
				// insert to database
				if(Simulation) {
					e.Object.Id = nextSimulationIdIndividuals++;
				} else {
					ImExport.ImExportManager.Manager.SaveIndividual(e.Object, false, importImExportId);
				}
				long newId = e.Object.Id;
				if(oldId != 0 && !oldAndNewIdsIndividuals.ContainsKey(oldId))
					oldAndNewIdsIndividuals.Add(oldId, newId);
			} else {
				e.Object.Id = oldAndNewIdsIndividuals[e.Object.Id];
				if(!Simulation) {
					ImExport.ImExportManager.Manager.SaveIndividual(e.Object, false, importImExportId);
				}
			}
			stats.IndividualsOK += 1;
		}
	}
}
