/*
 * A link from either a person or an event to a multimedia object. Both target ids are stored and
 * mapped as columns, but LinkTo decides which of them RecordId reads and writes. Equality compares
 * the link type, the active target id and the multimedia id. The id comparison is either strict or
 * fuzzy, where an id of 0 matches any id. Hashing uses the same fields except the id, so links
 * that are fuzzy-equal hash alike.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

using Genea.ImExport.Database;

namespace Genea
{
	/// <summary>
	///     Represents a link from either an <see cref="Individual"/> or an <see cref="IndividualEvent"/>
	///     to a <see cref="MultimediaObject"/>.
	/// </summary>
	[Table("multimedia_links")]
	[XmlType("MultimediaLink")]
	[Serializable]
	public class MultimediaLink : OwnedObject<MultimediaLink>, IImExportable<MultimediaLink>, ICloneable
	{
		private long id;
		private MultimediaLinkType linkTo;
		private long individualId;
		private long individualEventId;
		private long multimediaId;
		private string description;
		
		/// <summary>
		/// RecordId is set only for a known link type, because its setter throws when LinkTo is
		/// Unknown; the parameterless constructor relies on this.
		/// </summary>
		public MultimediaLink(MultimediaLinkType LinkTo, long RecordId, long MultimediaId)
		{
			Id = Id;
			this.LinkTo = LinkTo;
			if(LinkTo != MultimediaLinkType.Unknown) this.RecordId = RecordId;
			this.MultimediaId = MultimediaId;
		}

		public MultimediaLink()
			:this(MultimediaLinkType.Unknown, 0, 0)
		{
		}

		[XmlAttribute("Id")]
		public long Id {
		    get { return id; }
		    set { id = value; }
		}

		[XmlElement("Type")]
		[Column("link_to", MultimediaLinkType.Unknown)]
		public MultimediaLinkType LinkTo {
		    get { return linkTo; }
		    set { linkTo = value; }
		}

		/// <summary>
		/// Reads or writes individualId when LinkTo is Individual and individualEventId when it is
		/// IndividualEvent. The other field is left unchanged, so LinkTo must be set before
		/// RecordId.
		/// </summary>
		[XmlElement("RecordId")]
		public long RecordId {
		    get {
		        if(LinkTo == MultimediaLinkType.Individual) return individualId;
		        if(LinkTo == MultimediaLinkType.IndividualEvent) return individualEventId;
		        throw new InternalException("can't access RecordId if LinkTo == MultimediaLinkType.Unknown");
		    }
		    set {
		        if(LinkTo == MultimediaLinkType.Individual) individualId = value;
		        else if(LinkTo == MultimediaLinkType.IndividualEvent) individualEventId = value;
		        else throw new InternalException("can't access RecordId if LinkTo == MultimediaLinkType.Unknown");
		    }
		}

		[XmlElement("IndividualId")]
		[Column("individual_id", 0L)]
		public long IndividualId {
		    get { return individualId; }
		    set { individualId = value; }
		}

		[XmlElement("IndividualEventId")]
		[Column("event_id", 0L)]
		public long IndividualEventId {
		    get { return individualEventId; }
		    set { individualEventId = value; }
		}

		[XmlElement("MultimediaObjectId")]
		[Column("multimedia_id", 0L)]
		public long MultimediaId {
		    get { return multimediaId; }
		    set { multimediaId = value; }
		}
		
		[XmlElement("Description")]
		[Column("description", "")]
		public string Description {
			get { return description; }
			set { description = value; }
		}
		
		/// <summary>
		/// Returns a new default link on every call, with LinkTo Unknown and both ids 0.
		/// </summary>
		[XmlIgnore]
		MultimediaLink IImExportable<MultimediaLink>.UnknownValue
		{
			get {
				return new MultimediaLink();
			}
		}

		public void CopyTo(MultimediaLink Object)
		{
			Object.LinkTo = this.LinkTo;
			// Reading RecordId throws when this link is Unknown, so it is only copied when LinkTo is known.
			if(LinkTo != MultimediaLinkType.Unknown) Object.RecordId = this.RecordId;
			Object.MultimediaId = MultimediaId;
			Object.Description = Description;
		}

		/// <summary>
		/// With fuzzy matching, ids differ only if both are nonzero: 5 against 0 passes on to the
		/// field checks, while 5 against 7 fails. Without fuzzy matching, 5 against 0 fails.
		/// Description is never compared.
		/// </summary>
		public bool Equals(MultimediaLink ml, bool FuzzyIdMatching)
		{
		    if((Id != 0 && ml.id != 0 && Id != ml.id) && FuzzyIdMatching) return false;
		    if(Id != ml.id && !FuzzyIdMatching) return false;
		    return LinkTo.Equals(ml.LinkTo) && (LinkTo == MultimediaLinkType.Unknown || RecordId.Equals(ml.RecordId)) && MultimediaId.Equals(ml.MultimediaId);
		}

		public override bool Equals(object obj)
		{
			if(obj == null) throw new ArgumentNullException("obj mustn't be null");
			if(!(obj is MultimediaLink)) return false;
			return Equals((obj as MultimediaLink), true);
		}

		public override int GetHashCode()
		{
			// For Unknown links, 0L stands in for RecordId, whose getter would throw for that
			// type.
			return LinkTo.GetHashCode() ^ (LinkTo == MultimediaLinkType.Unknown ? 0L : RecordId).GetHashCode() ^ MultimediaId.GetHashCode();
		}

		/// <summary>
		/// CopyTo does not copy Id, so the clone keeps the Id 0 that it got from its constructor.
		/// </summary>
		public object Clone()
		{
			MultimediaLink ml = new MultimediaLink();
			CopyTo(ml);
			return ml;
		}
	}
}
