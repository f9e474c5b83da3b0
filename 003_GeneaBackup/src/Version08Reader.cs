/*
 * Supplies the element and attribute names of the version 0.8 backup format to
 * Version0CommonReader, which does all the reading. This class holds no logic beyond returning
 * constant strings. XML names are case-sensitive, so each value must match the file exactly,
 * including the capitalized ones such as "Id", "Name", "OrtId" and "Anschrift".
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace Genea_Backup
{
    /// <summary>
    /// Same value as rootElement below.
    /// </summary>
    [XmlRoot("genea-backup")]

    public class Version08Reader : Version0CommonReader
    {
        /// <summary>
        /// The file is passed to the base class, which opens it in Load.
        /// </summary>
        public Version08Reader(FileInfo File): base(File) { }

        public override string Version {
            // Written to the log when ReadXml starts.
            get { return "0.8"; }
        }

        protected override string rootElement
        {
            // Load moves to the first element with this name, and ReadXml opens it.
            get { return "genea-backup"; }
        }

        protected override string personsElement
        {
            // ReadXml enters a section only if the reader stands on this name, then loops while it
            // sees the matching item name.
            get { return "persons"; }
        }

        protected override string personElement
        {
            get { return "person"; }
        }

        protected override string marriagesElement
        {
            get { return "marriages"; }
        }

        protected override string marriageElement
        {
            get { return "marriage"; }
        }

        protected override string imagesElement
        {
            get { return "images"; }
        }

        protected override string imageElement
        {
            get { return "image"; }
        }

        protected override string imageRecordConnectionsElement
        {
            // Section holding the links between images and records; it is read after the images
            // section.
            get { return "image-record-connections"; }
        }


        protected override string imageRecordConnectionElement
        {
            get { return "image-record-connection"; }
        }

        protected override string connectionId
        {
            // Attribute read with GetAttribute while the reader is still on the connection's start
            // tag.
            get { return "id"; }
        }

        protected override string connectionRecordId
        {
            // Child element names that the connection reader requires, in this order: record id,
            // then image id.
            get { return "record-id"; }
        }

        protected override string connectionImageId
        {
            get { return "scanned-page-id"; }
        }

        protected override string imageId
        {
            // Attribute on each image element; it must hold a number that fits a long.
            get { return "id"; }
        }

        protected override string imageSourceType
        {
            // The type, book-number and page-number elements must appear in this order, followed
            // by the element holding the base64 image content.
            get { return "type"; }
        }

        protected override string imageSourceNumber
        {
            get { return "book-number"; }
        }

        protected override string imageSourceIndex
        {
            get { return "page-number"; }
        }

        protected override string imageBlob
        {
            get { return "blob"; }
        }

        protected override string marriageId
        {
            // Attribute on each marriage element, parsed as a long.
            get { return "id"; }
        }

        protected override string marriageWifeId
        {
            get {
                return "wife-id";
            }
        }

        protected override string marriageHusbandId
        {
            get {
                return "husband-id";
            }
        }

        protected override string marriageLastNameWife
        {
            get { return "last-name-after-marriage-wife"; }
        }

        protected override string marriageLastNameHusband
        {
            get { return "last-name-after-marriage-husband"; }
        }

        protected override string personId
        {
            get {
                // Capitalized, unlike the other id attributes; readPerson looks up exactly this
                // attribute name.
                return "Id";
            }
        }

        protected override string personFirstName
        {
            get {
                return "first-name";
            }
        }

        protected override string personLastName
        {
            get {
                return "last-name-at-birth";
            }
        }

        protected override string personFatherId
        {
            get {
                return "father-id";
            }
        }

        protected override string personMotherId
        {
            get {
                return "mother-id";
            }
        }

        protected override string personDateOfBirth
        {
            get {
                return "date-of-birth";
            }
        }

        protected override string personDateOfBaptism
        {
            get {
                return "date-of-baptism";
            }
        }

        protected override string personLocationResidence
        {
            get {
                return "residence-location";
            }
        }

        protected override string personLocationBirth
        {
            get {
                return "birth-location";
            }
        }

        protected override string personProfession
        {
            get {
                return "occupation";
            }
        }

        protected override string personDateOfDeath
        {
            get {
                return "date-of-death";
            }
        }

        protected override string personGender
        {
            get {
                return "gender";
            }
        }

        protected override string addressStreet
        {
            get {
                // Attribute names read from both the residence element and the birth location
                // element.
                return "Anschrift";
            }
        }

        protected override string addressCityId
        {
            get {
                return "OrtId";
            }
        }

        protected override string dateDay
        {
            get {
                // Attribute names on every date element; each value must parse as an int.
                return "day";
            }
        }

        protected override string dateMonth
        {
            get { return "month"; }
        }

        protected override string dateYear
        {
            get {
                return "year";
            }
        }

        protected override string nameElement
        {
            get {
                // The element directly after the root; its text becomes the reader's Name.
                return "Name";
            }
        }

        protected override string citiesElement
        {
            // Optional section read after marriages and before images.
            get { return "cities"; }
        }

        protected override string cityElement
        {
            get { return "city"; }
        }

        protected override string cityId
        {
            // City data sits only in attributes on the city element; zip is parsed as an int.
            get { return "id"; }
        }

        protected override string cityName
        {
            get { return "name"; }
        }

        protected override string cityZIP
        {
            get { return "zip"; }
        }
        protected override string marriageTmp1
        {
            // When the element after the husband id has this name, readMarriage skips it; an
            // element named marriageTmp2 that follows is skipped in the same way.
            get { return "NachnameNachHeiratBraut"; }
        }

        protected override string marriageTmp2
        {
            get { return "NachnameNachHeiratBraeutigam"; }
        }
    }
}
