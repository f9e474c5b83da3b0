using System;

using Genea.ImExport.Database;

namespace Genea.Tools.Migration {
/// <summary>
/// Basisklasse für Leser. Kann Daten aus verschiedenen Quellen einlesen. Tragen
/// Sie sich als Zuhörer am Eingabefeld an, um die eingelesenen Daten in anderer
/// Form bereitzustellen.
/// </summary>
public abstract class DataReader {
	/// <summary>
	/// Load raises these events for each item read. Subscribers decide how to store the data.
	/// </summary>
	public event EventHandler<SimpleEventArgs<Individual>> ReadIndividual;
	public event EventHandler<SimpleEventArgs<IndividualEvent>> ReadIndividualEvent;

	/// <summary>
	/// Methode zum Initialisieren des Lesen der Daten von einer bestimmten Quelle. Lesen Sie
	/// die Daten von Ihrer Datenquelle aus und lösen Sie die dafür bestimmten Events legen Sie
	/// die Daten in Ihrer Datenquelle auf die gewünschte Art und Weise ab.
	/// </summary>
	public abstract void Load(MigrationStatistics Stats);

	/// <summary>
	/// Does nothing without subscribers. Handlers run synchronously on the thread that called Load.
	/// </summary>
	protected void fireReadIndividualEvent(Individual Individual) {
		if (ReadIndividual != null)
			ReadIndividual(this, new SimpleEventArgs<Individual>(Individual));
	}

	protected void fireReadIndividualEventEvent(IndividualEvent IndividualEvent) {
		if (ReadIndividualEvent != null)
			ReadIndividualEvent(this, new SimpleEventArgs<IndividualEvent>(IndividualEvent));
	}

	/// <summary>
	/// Raised for each multimedia object read. Subscribers decide how to store it.
	/// </summary>
	public event EventHandler<SimpleEventArgs<MultimediaObject>> ReadMultimediaObject;

	protected void fireReadMultimediaObjectEvent(MultimediaObject MO) {
		if (ReadMultimediaObject != null)
			ReadMultimediaObject(this, new SimpleEventArgs<MultimediaObject>(MO));
	}

	/// <summary>
	/// Raised for each multimedia link read, in the same way as the other events.
	/// </summary>
	public event EventHandler<SimpleEventArgs<MultimediaLink>> ReadMultimediaLink;

	protected void fireReadMultimediaLinksEvent(MultimediaLink ML) {
		if (ReadMultimediaLink != null)
			ReadMultimediaLink(this, new SimpleEventArgs<MultimediaLink>(ML));
	}
}
}
