/*
 * Saves the whole default database as one XML backup file and reads such a file back, handing
 * every record to the listeners of the DataReader base. WriteFile runs an XmlSerializer over this
 * object, which calls WriteXml to write a Version attribute and four sections in fixed order:
 * individuals, individual events, multimedia objects and multimedia links. Load opens the file,
 * moves to the root element and calls ReadXml, which walks the same four sections in the same
 * order and fires one read event per deserialized record. Both directions use the shared
 * section-name fields, so writer and reader must change together.
 */
using System;
using System.IO;
using System.Xml;

using Genea;
using Genea.Tools.Migration;
using Genea.ImExport;

using System.Xml.Serialization;
using System.Xml.Schema;
using System.Diagnostics;


namespace Genea_Backup
{
    /// <summary>
    /// The root name given here must equal rootElement, because the serializer writes this tag
    /// while Load searches for it and ReadXml consumes it by the field's value.
    /// </summary>
    [XmlRootAttribute("GeneaBackup")]
	public class Backup : DataReader, IXmlSerializable
    {
        private string name;
        /// <summary>
        /// Target of WriteFile and source of Load; only the FileInfo constructor assigns it.
        /// </summary>
        private readonly FileInfo file;

        /// <summary>
        /// Constructor. Name is set in Genea-Datei 
        /// </summary>
        /// <param name="Datei">file to store the backup at</param>
        public Backup(FileInfo Datei):this()
        {
            Name = Datei.Name;
            file = Datei;
        }

        /// <summary>
        /// Written as the root's Version attribute by WriteXml; ReadXml reads that attribute only
        /// to trace it and leaves this field unchanged.
        /// </summary>
        private string geneaVersion = "";

        private readonly string rootElement = "GeneaBackup";
        /// <summary>
        /// Section element names, written in this order and read strictly in the same sequence, so
        /// renaming or reordering one changes the file format for both directions.
        /// </summary>
        private readonly string individualSection = "Individuals";
        private readonly string individualEventSection = "IndividualEvents";
        private readonly string multimediaObjectSection = "MultimediaObjects";
        private readonly string multimediaLinkSection = "MultimediaLinks";

        private readonly string versionAttribute = "Version";

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; an instance made this way has no
        /// file, so WriteFile and Load need the FileInfo constructor.
        /// </summary>
        public Backup()
        {
        }

        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }


        /// <summary>
        /// Because the class implements IXmlSerializable, the serializer hands all writing to
        /// WriteXml, which writes this attribute itself.
        /// </summary>
        [XmlAttribute(AttributeName = "Version")]
        public string GeneaVersion
        {
            get
            {
                return geneaVersion;
            }

            set
            {
                geneaVersion = value;
            }
        }

        /// <summary>
        /// writes this backup to Data on the harddisk
        /// </summary>
        public void WriteFile()
        {
            // FileMode.Create truncates an existing file, so an earlier backup at this path is
            // replaced rather than appended to.
            TextWriter writer = new StreamWriter(file.Open(FileMode.Create, FileAccess.Write));
            // Serializing typeof(Backup) opens the GeneaBackup root element and delegates its
            // content to WriteXml, which pulls records from the database rather than from this
            // object's fields.
            XmlSerializer ser = new XmlSerializer(typeof(Backup));
            ser.Serialize(writer, this);
            // Closing the writer flushes buffered text and closes the underlying file stream.
            writer.Close();
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            throw new System.NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// loads this backup from the harddisk
        /// </summary>
        /// <param name="Stats">migration statistics</param>
        public override void Load(MigrationStatistics Stats)
        {
            Trace.WriteLine(string.Format(LogMessages.ReadingBackupFromFile, file.FullName));
            Stream readStream = file.OpenRead();
            XmlTextReader reader = new XmlTextReader(readStream);
            // With no resolver, DTDs or external entities referenced by the file are not fetched.
            reader.XmlResolver = null;
            // Whitespace-only text between elements is skipped, so after each Deserialize the
            // reader sits on the next element or on the section's end tag, which the loop
            // conditions in ReadXml test.
            reader.WhitespaceHandling = WhitespaceHandling.Significant;
            // Puts the reader on the root start tag so ReadXml can read its Version attribute
            // before consuming it; if no such element exists the reader ends at end of file and
            // ReadXml fails.
            reader.ReadToFollowing(rootElement);
            
            // Records reach listeners through the fire calls during this call; nothing is returned
            // or kept here.
            ReadXml(reader);
                        
            readStream.Close();
            Trace.WriteLine(string.Format(LogMessages.ReadingBackupFromFileFinished, file.FullName));
        }

        /// <summary>
        /// reads this backup from an xmlreader
        /// </summary>
        /// <param name="reader">supplying the data</param>
        public void ReadXml(XmlReader reader)
        {
            try
            {
                // Must be read before ReadStartElement moves past the root start tag; a missing
                // attribute yields null, which is only traced.
                string version = reader.GetAttribute(versionAttribute);
                Trace.WriteLine(string.Format(LogMessages.ReadingBackupVersion, version));
                reader.ReadStartElement(rootElement);
                //read all individuals
                if (!reader.IsEmptyElement)
                {
                    // Reached only when the section element has content; a section written with no
                    // records is a single self-closing tag such as <Individuals />, which the else
                    // branch consumes with one ReadStartElement.
                    reader.ReadStartElement(individualSection);
                    // One serializer is built per section and reused for every record in it.
                    XmlSerializer ser = new XmlSerializer(typeof(Individual));
                    do
                    {
                        // Each Deserialize call consumes one whole child element and leaves the
                        // reader on the next sibling or on the section's end tag, which the loop
                        // condition checks; the body runs at least once.
                        Individual ind = ser.Deserialize(reader) as Individual;
                        ind.AutoloadEvents = false;
                        Trace.WriteLine(string.Format(LogMessages.ReadIndividual, ind));
                        // Each individual is passed on as soon as it is read, so listeners see
                        // records in file order.
                        base.fireReadIndividualEvent(ind);
                        //read more ( == !end)
                    } while (reader.NodeType != XmlNodeType.EndElement || 
                        reader.Name != individualSection);
                    //this should be our end tag
                    reader.ReadEndElement();
                }
                else
                    reader.ReadStartElement();

                //read all individual events
                if (!reader.IsEmptyElement)
                {
                    reader.ReadStartElement(individualEventSection);
                    // Events go through the XmlSerializationEvent wrapper, which picks the
                    // concrete event subtype from each element's xsi:type attribute; listeners get
                    // the unwrapped IndividualEvent.
                    XmlSerializer ser = new XmlSerializer(typeof(XmlSerializationEvent));
                    do
                    {
                        XmlSerializationEvent serEvt = ser.Deserialize(reader) as XmlSerializationEvent;
                        IndividualEvent evt = serEvt.IndividualEvent;
                        // Only the id: formatting the event would load its participants by the
                        // backup's ids, which the database doesn't know (yet).
                        Trace.WriteLine(string.Format(LogMessages.ReadIndividualEvent, evt.Id));
                        base.fireReadIndividualEventEvent(evt);
                        //read more ( == !end)
                    } while (reader.NodeType != XmlNodeType.EndElement || 
                        reader.Name != individualEventSection);
                    //this should be our end tag
                    reader.ReadEndElement();
                }
                else
                    reader.ReadStartElement();

                //read all multimediaobjects
                if (!reader.IsEmptyElement)
                {
                    reader.ReadStartElement(multimediaObjectSection);
                    XmlSerializer ser = new XmlSerializer(typeof(MultimediaObject));
                    do
                    {
                        // Multimedia objects come before links in the file, so listeners receive
                        // every object before any link.
                        MultimediaObject obj = ser.Deserialize(reader) as MultimediaObject;
                        Trace.WriteLine(string.Format(LogMessages.ReadMultimediaObject, obj));
                        base.fireReadMultimediaObjectEvent(obj);
                        //read more ( == !end)
                    } while (reader.NodeType != XmlNodeType.EndElement || 
                        reader.Name != multimediaObjectSection);
                    //this should be our end tag
                    reader.ReadEndElement();
                }
                else
                    reader.ReadStartElement();

                //read all multimedialinks
                if (!reader.IsEmptyElement)
                {
                    reader.ReadStartElement(multimediaLinkSection);
                    XmlSerializer ser = new XmlSerializer(typeof(MultimediaLink));
                    do
                    {
                        MultimediaLink link = ser.Deserialize(reader) as MultimediaLink;
                        Trace.WriteLine(string.Format(LogMessages.ReadMultimediaLink, link));
                        base.fireReadMultimediaLinksEvent(link);
                        //read more ( == !end)
                    } while (reader.NodeType != XmlNodeType.EndElement || 
                        reader.Name != multimediaLinkSection);
                    //this should be our end tag
                    reader.ReadEndElement();
                }
                else
                    reader.ReadStartElement();

                //done
            }
            catch(Exception ex)
            {
                // Any failure inside the four sections ends up here, for example a
                // NullReferenceException when a cast yields null; only the message is traced, and
                // callers receive an InvalidDataException with no inner exception.
                Trace.WriteLine(string.Format(LogMessages.ReadBackupError, ex.Message));
                throw new InvalidDataException("couldn't read backup");
            }
        }

        /// <summary>
        /// writes whole backup to a xmlwriter
        /// </summary>
        /// <param name="writer">writer to receive the data</param>
        public void WriteXml(XmlWriter writer)
        {
            Trace.WriteLine(string.Format(LogMessages.WritingBackupVersion, GeneaVersion));
            // Written on the root element the serializer has already opened, so it has to come
            // before any child element.
            writer.WriteAttributeString(versionAttribute, geneaVersion);
            //Backup von Personen aus Datenbank holen
            XmlSerializer serInd = new XmlSerializer(typeof(Individual));
            // Each section is opened and closed even when the database holds no such records;
            // WriteEndElement then emits the self-closing form that ReadXml's IsEmptyElement
            // branch handles.
            writer.WriteStartElement(individualSection);
            // Records come from the database at EinstiegsPunkt.DefaultDatabaseIndex, not from this
            // object.
            foreach (Individual ind in ImExportManager.Manager.LoadAllIndividuals(EinstiegsPunkt.DefaultDatabaseIndex))
            {
                Trace.WriteLine(string.Format(LogMessages.WritingIndividual, ind));
                serInd.Serialize(writer, ind);
            }
            writer.WriteEndElement();

            //get individual events
            XmlSerializer serIndEvent = new XmlSerializer(typeof(IndividualEvent));
            writer.WriteStartElement(individualEventSection);
            foreach (IndividualEvent ievt in ImExportManager.Manager.LoadAllIndividualEvents(EinstiegsPunkt.DefaultDatabaseIndex))
            {
                Trace.WriteLine(string.Format(LogMessages.WritingIndividualEvent, ievt));
                serIndEvent.Serialize(writer, ievt);
            }
            writer.WriteEndElement();

            //get images
            XmlSerializer serMulObj = new XmlSerializer(typeof(MultimediaObject));
            writer.WriteStartElement(multimediaObjectSection);
            foreach (MultimediaObject mulObj in ImExportManager.Manager.LoadAllMultimediaObjects(EinstiegsPunkt.DefaultDatabaseIndex))
            {
                Trace.WriteLine(string.Format(LogMessages.WritingMultimediaObject, mulObj));
                serMulObj.Serialize(writer, mulObj);
            }
            writer.WriteEndElement();

            //get images and their connections
            XmlSerializer serMedLink = new XmlSerializer(typeof(MultimediaLink));
            writer.WriteStartElement(multimediaLinkSection);
            foreach (MultimediaLink mediLink in ImExportManager.Manager.LoadAllMultimediaLinks(EinstiegsPunkt.DefaultDatabaseIndex))
            {
                Trace.WriteLine(string.Format(LogMessages.WritingMultimediaLink, mediLink));
                serMedLink.Serialize(writer, mediLink);
            }
            writer.WriteEndElement();

            //done
            Trace.WriteLine(LogMessages.WritingBackupFinished);
        }
        #endregion
    }
}
