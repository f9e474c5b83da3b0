/*
 * Reads a backup file in the version 0 XML format and passes each record it builds to the fire*
 * methods inherited from Version0Reader, in the order persons, marriages, cities, images and
 * image-record connections. Subclasses supply only the tag and attribute names, so one reading
 * routine serves every format version. Load opens the file and moves an XmlTextReader to the root,
 * then ReadXml walks the sections. Each read* helper consumes exactly one item element, so the
 * loop afterwards finds the next sibling's name. Parse errors reach the caller as exceptions, and
 * writing and schema lookup are not supported.
 */
using System;
using System.Collections.Generic;
using Genea.Tools.Migration.Version0;
using Genea.Tools.Migration;
using System.Xml.Serialization;
using System.Xml;
using System.Diagnostics;
using System.IO;
using Genea.ImExport.Database.Switch;

namespace Genea_Backup
{
    public abstract class Version0CommonReader : Version0Reader, IXmlSerializable
    {
        /// <summary>
        /// Set once in the constructor; Load opens it.
        /// </summary>
        private readonly FileInfo file;
        /// <summary>
        /// Holds the text of the name element once ReadXml has run.
        /// </summary>
        private string name;

        /// <summary>
        /// Element names; each subclass returns the tag its format version uses.
        /// </summary>
        protected abstract string rootElement { get; }
        protected abstract string personsElement { get; }
        protected abstract string personElement { get; }
        protected abstract string marriagesElement { get; }
        protected abstract string marriageElement { get; }
        protected abstract string imagesElement { get; }
        protected abstract string imageElement { get; }
        protected abstract string imageRecordConnectionsElement { get; }
        protected abstract string imageRecordConnectionElement { get; }
        protected abstract string nameElement { get; }
        protected abstract string citiesElement { get; }
        protected abstract string cityElement  { get; }
        public abstract string Version { get; }

        // attributes
        protected abstract string connectionId { get; }
        protected abstract string connectionRecordId { get; }
        protected abstract string connectionImageId { get; }

        protected abstract string imageId { get; }
        protected abstract string imageSourceType { get; }
        protected abstract string imageSourceNumber { get; }
        protected abstract string imageSourceIndex { get; }
        protected abstract string imageBlob { get; }

        protected abstract string marriageId { get; }
        protected abstract string marriageWifeId { get; }
        protected abstract string marriageHusbandId { get; }
        protected abstract string marriageLastNameWife { get; }
        protected abstract string marriageLastNameHusband { get; }
        protected abstract string marriageTmp1 { get; }
        protected abstract string marriageTmp2 { get; }

        protected abstract string cityId { get; }
        protected abstract string cityName { get;  }
        protected abstract string cityZIP  { get; }

        protected abstract string personId  { get; }
        protected abstract string personFirstName { get; }
        protected abstract string personLastName { get; }
        protected abstract string personFatherId { get; }
        protected abstract string personMotherId { get; }
        protected abstract string personDateOfBirth { get; }
        protected abstract string personDateOfBaptism { get; }
        protected abstract string personLocationResidence { get; }
        protected abstract string personLocationBirth { get; }
        protected abstract string personProfession { get; }
        protected abstract string personDateOfDeath { get; }
        protected abstract string personGender { get; }
        
        protected abstract string addressStreet { get; }
        protected abstract string addressCityId { get; }

        protected abstract string dateDay { get; }
        protected abstract string dateMonth { get; }
        protected abstract string dateYear { get; }
        
        public Version0CommonReader(FileInfo File)
        {
            this.file = File;
        }

        public override void Load(MigrationStatistics Stats)
        {
            Trace.WriteLine(string.Format(LogMessages.ReadingBackupFromFile, file));
            Stream stream = file.OpenRead();
            XmlTextReader reader = new XmlTextReader(stream);
            // With no resolver, external references such as a DTD are not fetched.
            reader.XmlResolver = null;
            // Drops whitespace-only nodes between tags, so after ReadEndElement the reader sits
            // directly on the next element and the reader.Name checks below compare element names.
            reader.WhitespaceHandling = WhitespaceHandling.Significant;
            // Skips the XML declaration and anything else before the root; ReadXml then checks the
            // root by name.
            reader.ReadToFollowing(rootElement);
            ReadXml(reader);
            stream.Close();
            Trace.WriteLine(string.Format(LogMessages.ReadingBackupFromFileFinished, file));
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public void ReadXml(XmlReader reader)
        {
            // This will later be written to the log
            Trace.WriteLine( string.Format(LogMessages.ReadingBackupVersion, Version));

            // Throws XmlException if the current element is not the root, otherwise steps inside
            // it.
            reader.ReadStartElement(rootElement);
            Name = reader.ReadElementString(nameElement);
            
            // Each section is optional but is checked only once, so sections must appear in this
            // fixed order.
            if (reader.Name == personsElement)
            {
                // An empty section such as <persons/> has no end tag, so one ReadStartElement
                // consumes it whole and no ReadEndElement follows.
                if (reader.IsEmptyElement)
                {
                    reader.ReadStartElement();
                }
                else
                {
                    reader.ReadStartElement(personsElement);
                    // Loops while the current node is a person element; readPerson leaves the
                    // reader on the next sibling, and the first element with another name ends the
                    // loop.
                    while (reader.Name == personElement)
                    {
                        Person person = readPerson(reader);
                        Trace.WriteLine(string.Format(LogMessages.ReadIndividual, person));
                        fireReadPerson(person);
                    }
                    reader.ReadEndElement();
                }
            }

            if (reader.Name == marriagesElement)
            {
                if (reader.IsEmptyElement)
                {
                    reader.ReadStartElement();
                }
                else
                {
                    reader.ReadStartElement(marriagesElement);
                    while (reader.Name == marriageElement)
                    {
                        Heirat heirat = readMarriage(reader);
                        Trace.WriteLine(string.Format(LogMessages.ReadMarriage, heirat));
                        fireReadHeirat(heirat);
                    }
                    reader.ReadEndElement();
                }
            }

            if (reader.Name == citiesElement)
            {
                if (reader.IsEmptyElement)
                {
                    reader.ReadStartElement();
                }
                else
                {
                    reader.ReadStartElement(citiesElement);
                    while (reader.Name == cityElement)
                    {
                        Ort ort = readCity(reader);
                        Trace.WriteLine(string.Format(LogMessages.ReadTown, ort));
                        fireReadOrt(ort);
                    }
                    reader.ReadEndElement();
                }
            }

            if (reader.Name == imagesElement)
            {
                if (reader.IsEmptyElement)
                {
                    reader.ReadStartElement();
                }
                else
                {
                    reader.ReadStartElement(imagesElement);
                    while (reader.Name == imageElement)
                    {
                        GescannteSeite gs = readImage(reader);
                        Trace.WriteLine(string.Format(LogMessages.ReadImage, gs));
                        fireReadGescannteSeite(gs);
                    }

                    reader.ReadEndElement();
                }
            }

            if (reader.Name == imageRecordConnectionsElement)
            {
                if (reader.IsEmptyElement)
                {
                    reader.ReadStartElement();
                }
                else
                {
                    reader.ReadStartElement(imageRecordConnectionsElement);
                    while (reader.Name == imageRecordConnectionElement)
                    {
                        Verweis v = readImageRecordConnection(reader);
                        Trace.WriteLine(string.Format(LogMessages.ReadImageLink, v));
                        fireReadVerweis(v);
                    }

                    reader.ReadEndElement();
                }
            }
            // Closes the root element.
            reader.ReadEndElement();
        }

        /// <summary>
        /// The id attribute is read before ReadStartElement because attributes are reachable only
        /// while the reader is on the start tag; the children are then matched by name in a fixed
        /// order.
        /// </summary>
        private Verweis readImageRecordConnection(XmlReader reader)
        {
            Verweis v = new Verweis();
            // long.Parse throws on a missing attribute or on text that is not a number.
            v.Id = long.Parse(reader.GetAttribute(connectionId));
            reader.ReadStartElement();
            v.DatensatzId = long.Parse(
                reader.ReadElementString(connectionRecordId));
            v.GescannteSeiteId = long.Parse(
                reader.ReadElementString(connectionImageId));
            // Closes the connection element so that the caller's loop sees the next one.
            reader.ReadEndElement();
            return v;
        }

        private GescannteSeite readImage(XmlReader reader) {
            GescannteSeite seite = new GescannteSeite();
            seite.Id = long.Parse(reader.GetAttribute(imageId));
            reader.ReadStartElement();
            // Type, book number and page are kept as strings, read from named elements in this
            // order.
            seite.Buchtyp = reader.ReadElementString(imageSourceType);
            seite.BuchNr = reader.ReadElementString(imageSourceNumber);
            seite.Seite = reader.ReadElementString(imageSourceIndex);
            try
            {
                int offset = 0;
                long length = 0;
                byte[] buffer = new byte[1024];
                // Starts at 10485760 bytes (10 × 1024 × 1024) and doubles when a larger image
                // needs it, trimmed to the decoded size after the loop. offset counts the bytes
                // decoded so far.
                seite.Bilddaten = new byte[10485760];
                // Decodes the base64 text of the element after the page element, at most 1024
                // bytes per call; a return of 0 means the content is exhausted.
                while((length = reader.ReadElementContentAsBase64(buffer, 0, 1024)) > 0)
                    {
                    if (offset + buffer.Length > seite.Bilddaten.Length)
                        Array.Resize(ref seite.Bilddaten, 2 * seite.Bilddaten.Length);
                    buffer.CopyTo(seite.Bilddaten, offset);
                    // offset grows by the number of bytes actually decoded in this call.
                    offset += (int)length;
                }
                // Example: three full chunks of 1024 bytes and a last one of 500 give offset 3572,
                // so the array shrinks from 10485760 to 3572 bytes.
                Array.Resize(ref seite.Bilddaten, offset);
                // Closes the image element.
                reader.ReadEndElement();
                return seite;
            }

            catch (Exception)
            {
                // An image that can't be decoded stops the read: a blank page in its place would be
                // stored as data, and the reader would be left inside the element.
                throw;
            }
        }

        /// <summary>
        /// The date is read first, then the child elements by position rather than by name.
        /// </summary>
        private Heirat readMarriage(XmlReader reader)
        {
            Heirat h = new Heirat();
            h.Id = long.Parse(reader.GetAttribute(marriageId));
            reader.ReadStartElement();
            // ToDBString turns the date into the string form stored on the record.
            h.Datum = getDate(reader).ToDBString();
            h.BrautId = long.Parse(
                reader.ReadElementString());
            h.BraeutigamId = long.Parse(
                reader.ReadElementString());
            // Drop the following 2 elements
            if (reader.Name == marriageTmp1) reader.Skip();
            if (reader.Name == marriageTmp2) reader.Skip();
            // The two surnames come from the next two elements, whatever their names, after any
            // marriageTmp elements have been skipped.
            h.NachnameNachHeiratBraut = reader.ReadElementString();
            h.NachnameNachHeiratBraeutigam = reader.ReadElementString();
            reader.ReadEndElement();
            return h;
        }

        /// <summary>
        /// All city data sits in attributes; ReadStartElement then steps past the element, which
        /// for an empty &lt;city .../&gt; leaves the reader on the next sibling.
        /// </summary>
        private Ort readCity(XmlReader reader)
        {
            Ort o = new Ort();
            o.Id = long.Parse(reader.GetAttribute(cityId));
            // int.Parse drops leading zeros, so a zip of "01067" is stored as 1067.
            o.PLZ = int.Parse(reader.GetAttribute(cityZIP));
            o.Name = reader.GetAttribute(cityName);
            reader.ReadStartElement();
            return o;
        }

        /// <summary>
        /// Children are read by position: first name, last name, father id, mother id, birth date,
        /// baptism date, residence, birth location, occupation, death date and gender.
        /// </summary>
        private Person readPerson(XmlReader reader)
        {
            Person p = new Person();
            p.Id = long.Parse(reader.GetAttribute(personId));
            reader.ReadStartElement();
            p.Vorname = reader.ReadElementString();
            p.Nachname = reader.ReadElementString();
            p.VaterId = long.Parse(
                reader.ReadElementString());
            p.MutterId = long.Parse(
                reader.ReadElementString());
            Genea.Date gebdate = getDate(reader);
            p.Geburtsdatum = gebdate.ToDBString();
            Genea.Date tdate = getDate(reader);
            p.Taufdatum = tdate.ToDBString();
            // Residence and birth location each carry a city id and a street as attributes; both
            // are read before ReadStartElement moves past the element.
            p.WohnortId = long.Parse(reader.GetAttribute(addressCityId));
            p.Wohnanschrift = reader.GetAttribute(addressStreet);
            reader.ReadStartElement();
            p.GeburtsortId = long.Parse(reader.GetAttribute(addressCityId));
            p.Geburtsanschrift = reader.GetAttribute(addressStreet);
            reader.ReadStartElement();
            p.Beruf = reader.ReadElementString();
            Genea.Date sdate = getDate(reader);
            p.Sterbedatum = sdate.ToDBString();
            p.Geschlecht = reader.ReadElementString();
            reader.ReadEndElement();
            return p;
        }

        /// <summary>
        /// Builds a date from the integer day, month and year attributes and steps past the
        /// element; for example, day="3" month="5" year="1890" gives Date(3, 5, 1890).
        /// </summary>
        private Genea.Date getDate(XmlReader reader)
        {
            Genea.Date date = new Genea.Date(int.Parse(reader.GetAttribute(dateDay)),
                int.Parse(reader.GetAttribute(dateMonth)), int.Parse(reader.GetAttribute(dateYear)));
            reader.ReadStartElement();
            return date;
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }

        /// <summary>
        /// The class only reads, so serializing an instance fails with this NotSupportedException.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            throw new NotSupportedException("The method or operation is not supported.");
        }
    }
}
