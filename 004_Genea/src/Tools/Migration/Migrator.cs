/*
 * Turns the items a data reader produces into events that migration code can subscribe to.
 * Migrator declares one event per kind of read item plus a backup-progress event, and its
 * protected fire methods hand subscribers a clone of each item carrying the source's Id.
 * NullMigrator subscribes to a DataReader's four read events in its constructor and forwards each
 * through these fire methods, so its Load only starts the reader; handlers attached to the
 * migrator after an item has been raised do not receive that item.
 */
namespace Genea.Tools.Migration
{
    using System;

    public abstract class Migrator
    {
        public abstract void Load(MigrationStatistics Stats);

		///<summary>
		///Occurs when an individual is read
		///</summary>
		public event EventHandler<SimpleEventArgs<Individual>> ReadIndividual;

		///<summary>
		///Occurs when an individual event is read
		///</summary>
		public event EventHandler<SimpleEventArgs<IndividualEvent>> ReadIndividualEvent;

		///<summary>
		///Occurs when a multimediaobject is read
		///</summary>
		public event EventHandler<SimpleEventArgs<MultimediaObject>> ReadMultimediaObject;

		///<summary>
		///Occurs when a multimedialink is read
		///</summary>
		public event EventHandler<SimpleEventArgs<MultimediaLink>> ReadMultimediaLink;

        ///<summary>
        ///Occurs when the progress of the backup-creation has progressed.
        ///</summary>
        public event EventHandler<BackupProgressEventArgs> BackupProgressUpdate;

        protected virtual void fireReadIndividualEvent(Individual Individual)
        {
			// Subscribers get a clone whose Id is set to the source's and whose Events and
			// TemporaryEvents are emptied, so an individual arrives without its events; those are
			// delivered separately through ReadIndividualEvent.
			Individual individual = Individual.CloneGeneric();
			individual.Id = Individual.Id;
			individual.TemporaryEvents.Clear();
			individual.Events.Clear();
            
            // With no handler attached nothing is raised and the clone is simply dropped; the
            // other fire methods follow the same rule.
            if (this.ReadIndividual != null)
            {
                this.ReadIndividual(this, new SimpleEventArgs<Individual>(individual));
            }
        }

		protected virtual void fireReadIndividualEventEvent(IndividualEvent IndividualEvent)
		{
			IndividualEvent individualEvent = IndividualEvent.Clone() as IndividualEvent;
			individualEvent.Id = IndividualEvent.Id;

			if (this.ReadIndividualEvent != null)
			{
				this.ReadIndividualEvent(this, new SimpleEventArgs<IndividualEvent>(individualEvent));
			}
		}

		protected virtual void fireReadMultimediaObjectEvent(MultimediaObject MO)
		{
			MultimediaObject mo = MO.Clone() as MultimediaObject;
			mo.Id = MO.Id;

			if (this.ReadMultimediaObject != null)
			{
				this.ReadMultimediaObject(this, new SimpleEventArgs<MultimediaObject>(mo));
			}
		}

		protected virtual void fireReadMultimediaLinksEvent(MultimediaLink ML)
		{
			MultimediaLink ml = ML.Clone() as MultimediaLink;
			ml.Id = ML.Id;

			if (this.ReadMultimediaLink != null)
			{
				this.ReadMultimediaLink(this, new SimpleEventArgs<MultimediaLink>(ml));
			}
		}

        /// <summary>
        /// Passes the arguments through unchanged, without cloning; NullMigrator never calls it, so
        /// the code here never raises its BackupProgressUpdate.
        /// </summary>
        protected virtual void fireProgressUpdateEvent(BackupProgressEventArgs args)
        {
            if (this.BackupProgressUpdate != null)
            {
                this.BackupProgressUpdate(this, args);
            }
        }
    }

    public class NullMigrator : Migrator
    {
        private readonly DataReader dataReader;

        /// <summary>
        /// The four subscriptions are made once per NullMigrator, so each item the reader raises
        /// reaches this migrator's subscribers exactly once, as the matching Migrator event.
        /// </summary>
        public NullMigrator(DataReader DataReader)
        {
            this.dataReader = DataReader;
            this.dataReader.ReadIndividual += new EventHandler<SimpleEventArgs<Individual>>(dataReader_ReadIndividual);
            this.dataReader.ReadIndividualEvent += new EventHandler<SimpleEventArgs<IndividualEvent>>(dataReader_ReadIndividualEvent);
            this.dataReader.ReadMultimediaLink += new EventHandler<SimpleEventArgs<MultimediaLink>>(dataReader_ReadMultimediaLink);
            this.dataReader.ReadMultimediaObject += new EventHandler<SimpleEventArgs<MultimediaObject>>(dataReader_ReadMultimediaObject);
        }

		private void dataReader_ReadMultimediaObject(object sender, SimpleEventArgs<MultimediaObject> e)
		{
			this.fireReadMultimediaObjectEvent(e.Object);
		}

		private void dataReader_ReadMultimediaLink(object sender, SimpleEventArgs<MultimediaLink> e)
		{
			this.fireReadMultimediaLinksEvent(e.Object);
		}

		private void dataReader_ReadIndividualEvent(object sender, SimpleEventArgs<IndividualEvent> e)
		{
			this.fireReadIndividualEventEvent(e.Object);
		}

        private void dataReader_ReadIndividual(object sender, SimpleEventArgs<Individual> e)
        {
            this.fireReadIndividualEvent(e.Object);
        }

        /// <summary>
        /// The statistics object goes to DataReader.Load unchanged, and read items reach
        /// subscribers only through the forwarding handlers above.
        /// </summary>
        public override void Load(MigrationStatistics Stats)
        {
            this.dataReader.Load(Stats);
        }
    }
}
