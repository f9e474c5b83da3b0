using System;
using Genea;
using Genea.ImExport;

namespace Genea.ImExport
{
	/// <summary>
	/// The operations of an ImExporterSet are general and don't take
	/// sources or destinations as an argument.
	/// This allows a set to represent different sets of exporters and importers.
	/// If someone would like to add a set that exports to an sqlite database for
	/// example he can do so without changing anything
	/// else.
	/// </summary>
	public class ImExporterSet
    {
		private ImExporterPair<Individual> individuals;
		private ImExporterPair<IndividualEvent> individualEvents;
		private ImExporterPair<MultimediaLink> multimediaLinks;
		private ImExporterPair<MultimediaObject> multimediaObjects;

		private bool importersEnabled;
		private bool exportersEnabled;

		private readonly string name;

		public ImExporterSet(string Name, ImExporterPair<Individual> Individuals, ImExporterPair<IndividualEvent> IndividualEvents, ImExporterPair<MultimediaLink> MultimediaLinks, ImExporterPair<MultimediaObject> MultimediaObjects)
		{
			this.name = Name;
			this.individuals = Individuals;
			this.individualEvents = IndividualEvents;
			this.multimediaLinks = MultimediaLinks;
			this.multimediaObjects = MultimediaObjects;

			this.importersEnabled = true;
			this.exportersEnabled = true;
		}



		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// Returns or sets whether
		/// the importers are enabled, i.e. return the specific importers if they are enabled,
		/// and return null if they aren't enabled
		/// </summary>
		public bool ImportersEnabled
		{
			get { return importersEnabled; }
			set { importersEnabled = value; }
		}

		public bool ExportersEnabled
		{
			get { return exportersEnabled; }
			set { exportersEnabled = value; }
		}

		public virtual ImExporterPair<Individual> Individuals
		{
			get { return individuals; }
			protected set { individuals = value; }
		}

		public virtual ImExporterPair<IndividualEvent> IndividualEvents
		{
			get { return individualEvents; }
			protected set { individualEvents = value; }
		}

		public virtual ImExporterPair<MultimediaLink> MultimediaLinks
		{
			get { return multimediaLinks; }
			protected set { multimediaLinks = value; }
		}

		public virtual ImExporterPair<MultimediaObject> MultimediaObjects
		{
			get { return multimediaObjects; }
			protected set { multimediaObjects = value; }
		}

		#region overrided methods

		public override bool Equals(object obj)
		{
			// Throws on null instead of returning false, unlike the usual Equals contract.
			if (obj == null)
				throw new ArgumentNullException();

			ImExporterSet set = obj as ImExporterSet;
			if (set == null)
				return false;

			// base.Equals is reference equality, so two distinct sets never compare equal and the
			// pair checks below only matter for the same instance.
			if (!base.Equals(obj))
				return false;

			if (!this.Individuals.Equals(set.Individuals))
				return false;

			if (!this.IndividualEvents.Equals(set.IndividualEvents))
				return false;

			if (!this.MultimediaLinks.Equals(set.MultimediaLinks))
				return false;

			if (!this.MultimediaObjects.Equals(set.MultimediaObjects))
				return false;

			return true;
		}

		public override int GetHashCode()
		{
			// Reference hash, consistent with the reference test in Equals.
			return base.GetHashCode();
		}
        #endregion
    }
}
