/*
 * Adapts Version0CommonReader to backups in the 0.6 layout by passing the file to the base
 * constructor and overriding every name property with the element or field name that layout uses.
 * Version reports "0.6", and the properties return the root and section names, then field names
 * for image links, images, marriages, persons, addresses, dates and cities. No reading happens in
 * this class; it only supplies strings, so supporting another layout means another subclass with
 * different values.
 */
using System;
using System.IO;
using System.Xml.Serialization;

using Genea;

namespace Genea_Backup
{
    /// <summary>
    /// This root name matches the value returned by rootElement below.
    /// </summary>
    [XmlRootAttribute("Backup")]
	public class Version06Reader : Version0CommonReader
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Genea_Backup.Version06Reader"/> class.
        /// </summary>
        public Version06Reader(FileInfo File) : base(File) { }

        /// <summary>
        /// Identifies which layout this reader serves; every name returned below belongs to that
        /// layout.
        /// </summary>
        public override string Version
        {
            get { return "0.6"; }
        }

        #region constants
        /// <summary>
        /// Root and section element names, each section given as a container name and an item name.
        /// </summary>
        protected override string rootElement
        {
            get { return "Backup"; }
        }
        protected override string personsElement
        {
            get { return "Personen"; }
        }
        protected override string personElement
        {
            get { return "Person"; }
        }
        protected override string marriagesElement
        {
            get { return "Heiraten"; }
        }
        protected override string marriageElement
        {
            get { return "Heirat"; }
        }
        protected override string imagesElement
        {
            get { return "Bilder"; }
        }
        protected override string imageElement
        {
            get { return "Bild"; }
        }
        protected override string imageRecordConnectionsElement
        {
            get { return "BildDatensatzVerweise"; }
        }
        protected override string imageRecordConnectionElement
        {
            get { return "BildDatensatzVerweis"; }
        }
        /// <summary>
        /// Field names of one link record: its own key, the record id and the image id.
        /// </summary>
        protected override string connectionId
        {
            get { return "Id"; }
        }
        protected override string connectionRecordId
        {
            get { return "DatensatzId"; }
        }
        protected override string connectionImageId
        {
            get { return "GescannteSeiteId"; }
        }
        /// <summary>
        /// Image fields: key, source type, source number, source index and the image data.
        /// </summary>
        protected override string imageId
        {
            get { return "Id"; }
        }
        protected override string imageSourceType
        {
            get { return "Buchtyp"; }
        }
        protected override string imageSourceNumber
        {
            get { return "BuchNr"; }
        }
        protected override string imageSourceIndex
        {
            get { return "Seite"; }
        }
        protected override string imageBlob
        {
            get { return "Bilddaten"; }
        }
        /// <summary>
        /// Marriage fields: the record key, the wife and husband ids, and a last-name field for
        /// each partner.
        /// </summary>
        protected override string marriageId
        {
            get { return "Id"; }
        }
        protected override string marriageWifeId
        {
            get { return "BrautId"; }
        }
        protected override string marriageHusbandId
        {
            get { return "BraeutigamId"; }
        }
        protected override string marriageLastNameWife
        {
            get { return "NachnameNachHeiratBraut"; }
        }
        protected override string marriageLastNameHusband
        {
            get { return "NachnameNachHeiratBraeutigam"; }
        }
        /// <summary>
        /// Person fields; the same string "Id" is returned as key for persons, marriages, images,
        /// links and cities.
        /// </summary>
        protected override string personId
        {
            get { return "Id"; }
        }
        protected override string personFirstName
        {
            get { return "Vorname"; }
        }
        protected override string personLastName
        {
            get { return "NachnameBeiGeburt"; }
        }
        protected override string personFatherId
        {
            get { return "VaterId"; }
        }
        protected override string personMotherId
        {
            get { return "MutterId"; }
        }
        protected override string personDateOfBirth
        {
            get { return "Geburtsdatum"; }
        }
        protected override string personDateOfBaptism
        {
            get { return "Taufdatum"; }
        }
        protected override string personLocationResidence
        {
            get { return "Wohnadresse"; }
        }
        protected override string personLocationBirth
        {
            get { return "Geburtsadresse"; }
        }
        protected override string personProfession
        {
            get { return "Beruf"; }
        }
        protected override string personDateOfDeath
        {
            get { return "Sterbedatum"; }
        }
        protected override string personGender
        {
            get { return "Geschlecht"; }
        }
        /// <summary>
        /// Address parts: a street field and a city id field.
        /// </summary>
        protected override string addressStreet
        {
            get { return "Anschrift"; }
        }
        protected override string addressCityId
        {
            get { return "OrtId"; }
        }
        /// <summary>
        /// Date parts as separate day, month and year fields.
        /// </summary>
        protected override string dateDay
        {
            get { return "Tag"; }
        }
        protected override string dateMonth
        {
            get { return "Monat"; }
        }
        protected override string dateYear
        {
            get { return "Jahr"; }
        }
        /// <summary>
        /// nameElement and cityName both return "Name".
        /// </summary>
        protected override string nameElement
        {
            get { return "Name"; }
        }
        /// <summary>
        /// City section and its fields: key, name and ZIP.
        /// </summary>
        protected override string citiesElement
        {
            get { return "Orte"; }
        }
        protected override string cityElement
        {
            get { return "Ort"; }
        }
        protected override string cityId
        {
            get { return "Id"; }
        }
        protected override string cityName
        {
            get { return "Name"; }
        }
        protected override string cityZIP
        {
            get { return "PLZ"; }
        }
        protected override string marriageTmp1
        {
            get { return ""; }
        }
        protected override string marriageTmp2 
        {
            get { return ""; }
        }
        #endregion
    }
}
