/*
 * Holds a piece of binary media together with its source type, origin, number, index and
 * description, and maps these to the multimedia_objects table and to XML through attributes. A
 * single static instance stands for an object that can't be assigned; every property setter
 * compares against it and throws an InternalException, so that shared instance keeps its default
 * values. The Image property converts between the stored bytes and a System.Drawing image. Equals,
 * CopyTo and Clone compare or duplicate the byte contents element by element instead of sharing
 * arrays.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Genea.ImExport.Database;

namespace Genea
{
  /// <summary>
  /// Enthält ein Multimedia-Objekt, welches einer <see cref="Genea.OwnedObject"></see> zugeordnet ist.
  /// </summary>
  [Serializable()]
  [Table("multimedia_objects")]
  [XmlType("MultimediaObject")]
  public class MultimediaObject : OwnedObject<MultimediaObject>, Genea.IImExportable<MultimediaObject>, System.ICloneable
  {
    /// <summary>
    /// Das Multimedia-Objekt, welches nicht zugeordnet werden kann.
    /// </summary>
    private static readonly MultimediaObject unknownMultimediaObject;

    /// <summary>
    /// Der Konstruktor der Klasse MultimediaObjekt.
    /// </summary>
    static MultimediaObject()
    {
      // While this runs, the static field is still null, so the setters' guard does not fire and
      // the default constructor can fill the instance.
      unknownMultimediaObject = new MultimediaObject();
    }

    /// <summary>
    /// Der Konstruktor der Klasse MultimediaObjekt, der Anfangswerte festlegt.
    /// </summary>
    /// <param name="SourceType">Der Typ der Quelle.</param>
    /// <param name="SourceOrigin">Der Ursprung der Quelle.</param>
    /// <param name="SourceNumber">Die Quellennummer.</param>
    /// <param name="SourceIndex">Der Quellenindex.</param>
    /// <param name="BinaryData">Die Daten.</param>
    public MultimediaObject(string SourceType, string SourceOrigin, int SourceNumber, int SourceIndex, byte[] BinaryData)
    {
      // Values go through the property setters, but the byte array reference is stored as given,
      // without copying.
      this.SourceType = SourceType;
      this.SourceOrigin = SourceOrigin;
      this.SourceNumber = SourceNumber;
      this.SourceIndex = SourceIndex;
      this.binaryData = BinaryData;
    }

    /// <summary>
    /// Der Konstruktor der Klasse MultimediaObject.
    /// </summary>
    public MultimediaObject()
      : this("", "", 0, 0, new byte[] { })
    {

    }

    #region Eigenschaften
    /// <summary>
    /// Ruft das Multimedia-Objekt ab, das nicht zugeordnet werden kann.
    /// </summary>
    [XmlIgnore()]
    public static MultimediaObject UnknownMultimediaObject
    {
      get
      {
        return unknownMultimediaObject;
      }
    }

    /// <summary>
    /// Die Id des sich hinter diesem Objekt verbirgenden media-Eintrages.
    /// </summary>
    private long id;
    [XmlAttribute("Id")]
    public long Id
    {
      get
      {
        return id;
      }

      set
      {
        // Writing to the shared unknown instance is refused; the same guard sits in every setter.
        if (this == UnknownMultimediaObject)
        {
          throw new Genea.InternalException("never change the unknown MultimediaObject");
        }

        id = value;
      }
    }

    /// <summary>
    /// Die Daten als Byte-Array.
    /// </summary>
    private byte[] binaryData;
    [XmlElement("BinaryData")]
    [Column("data", new byte[] { })]
    public byte[] BinaryData
    {
      get
      {
        return this.binaryData;
      }
      set
      {
        if (this == UnknownMultimediaObject)
        {
          throw new Genea.InternalException("never change the unknown MultimediaObject");
        }

        this.binaryData = value;
      }
    }

    /// <summary>
    /// Der Typ der Quelle.
    /// </summary>
    private string sourceType;
    [XmlElement("SourceType")]
    [Column("source_type", null)]
    public string SourceType
    {
      get
      {
        return sourceType;
      }

      set
      {
        if (this == UnknownMultimediaObject)
        {
          throw new Genea.InternalException("never change the unknown MultimediaObject");
        }

        sourceType = value;
      }
    }

    /// <summary>
    /// Der Ursprung der Quelle.
    /// </summary>
    private string sourceOrigin;
    [XmlElement("SourceOrigin")]
    [Column("source_origin", null)]
    public string SourceOrigin
    {
      get
      {
        return sourceOrigin;
      }

      set
      {
        if (this == UnknownMultimediaObject)
        {
          throw new Genea.InternalException("never change the unknown MultimediaObject");
        }

        sourceOrigin = value;
      }
    }

    /// <summary>
    /// Die Nummer der Quelle.
    /// </summary>
    private int sourceNumber;
    [XmlElement("SourceNumber")]
    [Column("source_number", 0)]
    public int SourceNumber
    {
      get
      {
        return sourceNumber;
      }

      set
      {
        if (this == UnknownMultimediaObject)
        {
          throw new Genea.InternalException("never change the unknown MultimediaObject");
        }

        sourceNumber = value;
      }
    }

    /// <summary>
    /// Der Index der Quelle.
    /// </summary>
    private int sourceIndex;
    [XmlElement("SourceIndex")]
    [Column("source_index", 0)]
    public int SourceIndex
    {
      get
      {
        return sourceIndex;
      }

      set
      {
        if (this == UnknownMultimediaObject)
        {
          throw new Genea.InternalException("never change the unknown MultimediaObject");
        }

        sourceIndex = value;
      }
    }

    /// <summary>
    /// Die Beschreibung des Objektes.
    /// </summary>
    private string description;
    [XmlElement("Description")]
    [Column("description", "")]
    public string Description
    {
      get
      {
        return this.description;
      }
      set
      {
        if (this == UnknownMultimediaObject)
        {
          throw new Genea.InternalException("never change the unknown MultimediaObject");
        }

        this.description = value;
      }
    }

    [XmlIgnore()]
    public System.Drawing.Image Image
    {
      get
      {
        // Null and empty data both read as no image; otherwise a new Image is decoded on each
        // access.
        if (BinaryData == null || BinaryData.Length == 0)
        {
          return null;
        }
        else
        {
          // The MemoryStream is not disposed here; a GDI+ image created from a stream keeps
          // reading from that stream for its whole lifetime.
          return System.Drawing.Image.FromStream(new MemoryStream(BinaryData));
        }
      }
      set
      {
        if (this == UnknownMultimediaObject)
        {
          throw new Genea.InternalException("never change the unknown MultimediaObject");
        }

        // Assigning null stores null bytes, which the getter then reports as no image.
        if (value == null)
        {
          BinaryData = null;
        }
        else
        {
          MemoryStream daten = new MemoryStream();
          // The image is always re-encoded as PNG, whatever format it was loaded from.
          value.Save(daten, System.Drawing.Imaging.ImageFormat.Png);
          BinaryData = daten.GetBuffer();
        }
      }
    }

    [XmlIgnore()]
    MultimediaObject Genea.IImExportable<MultimediaObject>.UnknownValue
    {
      get
      {
        // Unlike UnknownMultimediaObject, this returns a fresh default instance on every call.
        return new MultimediaObject();
      }
    }

    #endregion

    #region IEquatable<MultimediaObjekt> Members

    public override bool Equals(object obj)
    {
      // A null argument throws ArgumentNullException instead of returning false.
      if (obj == null)
        throw new ArgumentNullException("obj mustn't be null");
      MultimediaObject multiObj = obj as MultimediaObject;
      if (multiObj == null)
        return false;

      // Id and Description take no part in equality: objects with equal source fields and
      // byte-for-byte equal data are equal.
      if (SourceType.Equals(multiObj.SourceType)
        && SourceOrigin.Equals(multiObj.SourceOrigin))
        if (SourceNumber.Equals(multiObj.SourceNumber))
          if (SourceIndex.Equals(multiObj.SourceIndex))
            if (SameBytes(BinaryData, multiObj.BinaryData))
              return true;
      return false;
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    private static bool SameBytes(byte[] a, byte[] b)
    {
      // Two null arrays count as equal, one null and one non-null as unequal. For example, {1,2}
      // and {1,2} match, while {1,2} and {1,3} fail at index 1.
      if (a == null || b == null)
        return a == b;
      if (a.Length != b.Length)
        return false;
      for (int i = 0; i < a.Length; i++)
        if (a[i] != b[i])
          return false;
      return true;
    }

    #endregion

    public void CopyTo(MultimediaObject Object)
    {
      Object.SourceType = SourceType;
      Object.SourceOrigin = SourceOrigin;
      Object.SourceNumber = SourceNumber;
      Object.SourceIndex = SourceIndex;
      // A new array of the same length receives the bytes, so the two objects never share one
      // buffer; Description and Id are not transferred here.
      Object.BinaryData = BinaryData == null ? null : new byte[BinaryData.Length];
      if (BinaryData != null)
        BinaryData.CopyTo(Object.BinaryData, 0);
    }

    /// <summary>
    /// With IncludeBinaryData false, the clone keeps the empty array from the default constructor.
    /// Id is never copied, so every clone starts with Id 0.
    /// </summary>
    public MultimediaObject Clone(bool IncludeBinaryData)
    {
      MultimediaObject target = new MultimediaObject();
      if (IncludeBinaryData)
      {
        target.BinaryData = BinaryData == null ? null : new byte[BinaryData.Length];
        if (BinaryData != null)
          BinaryData.CopyTo(target.BinaryData, 0);
      }
      target.Description = Description;
      target.SourceIndex = SourceIndex;
      target.SourceNumber = SourceNumber;
      target.SourceOrigin = SourceOrigin;
      target.SourceType = SourceType;

      return target;
    }

    #region ICloneable Members

    /// <summary>
    /// The ICloneable form always includes the binary data.
    /// </summary>
    public object Clone()
    {
      return Clone(true);
    }

    #endregion

    public override string ToString()
    {
      return String.Format(LibMessages.MultimediaObjectFormat, SourceType, SourceOrigin, SourceNumber, SourceIndex);
    }
  }
}
