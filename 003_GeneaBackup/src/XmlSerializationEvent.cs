/*
 * Wraps one individual event for XML reading, choosing the concrete event type from the element's
 * xsi:type attribute and deserializing it with a serializer for that type. Serializers are kept in
 * a static dictionary shared by all instances, so each event type's serializer is built at most
 * once per process. Backup.ReadXml deserializes this wrapper for each event element and passes on
 * its IndividualEvent.
 */
using System;
using System.Xml;

using Genea;

using System.Xml.Serialization;
using System.Xml.Schema;
using System.Collections.Generic;

namespace Genea_Backup
{
    [XmlRootAttribute("IndividualEvent")]
    public class XmlSerializationEvent : IXmlSerializable
    {
        private IndividualEvent ievent;

        private static Dictionary<Type, XmlSerializer> usedSerializers;

        static XmlSerializationEvent()
        {
            usedSerializers = new Dictionary<Type, XmlSerializer>();
        }

        public XmlSchema GetSchema()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        
        public void ReadXml(XmlReader reader)
        {
            // Looked up by the literal qualified name; a missing attribute gives null, which falls
            // to the default case like any unlisted name.
            string type = reader.GetAttribute("xsi:type");
            XmlSerializer ser;
            switch (type)
            {
            case "Adoption":
                ser = getSerializer(typeof(Adoption));break;
            case "Baptism":
                ser = getSerializer(typeof(Baptism));break;
            case "Birth":
                ser = getSerializer(typeof(Birth));break;
            case "ChangeOccupation":
                ser = getSerializer(typeof(ChangeOccupation));break;
            case "Death":
                ser = getSerializer(typeof(Death));break;
            case "Divorce":
                ser = getSerializer(typeof(Divorce));break;
            case "Marriage":
                ser = getSerializer(typeof(Marriage));break;
            case "Relocation":
                ser = getSerializer(typeof(Relocation));break;
            case "Renaming":
                ser = getSerializer(typeof(Renaming));break;
            case "Funeral":
                ser = getSerializer(typeof(Funeral));break;
            default:
                throw new InternalException("unknown event-type");
            }
            // The chosen serializer reads the element the reader is still positioned on; a result
            // that is not an IndividualEvent leaves ievent null.
            ievent = ser.Deserialize(reader) as IndividualEvent;
        }

        private XmlSerializer getSerializer(Type Type)
        {
            // The first call for a type constructs and caches its serializer; later calls return
            // the cached one, e.g. a second "Birth" event reuses the Birth serializer.
            if (usedSerializers.ContainsKey(Type))
                return usedSerializers[Type];
            XmlSerializer ser = new XmlSerializer(Type);
            usedSerializers.Add(Type, ser);
            return ser;
        }

        public void WriteXml(XmlWriter writer)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Null until ReadXml has run.
        /// </summary>
        public IndividualEvent IndividualEvent
        {
            get { return ievent; }
        }
    }
}
