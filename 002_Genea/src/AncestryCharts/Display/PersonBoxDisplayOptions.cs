/*
 * Holds the display settings for a person box in an ancestry chart: which personal details to
 * show, twelve colors and two fonts. These settings round-trip through XmlSerializer. The boolean
 * switches serialize directly under their XmlElement names. The Color and Font properties carry
 * XmlIgnore, so their values are written and read through proxy properties: each Color as a 32-bit
 * ARGB integer and each Font as a "name, size" string. Because the type is a struct, a default
 * instance has every switch false, every color Color.Empty and both fonts null until a setter or
 * deserialization fills them.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;

namespace Genea.AncestryCharts.Display
{
    /// <summary>
    /// As a value type, assigning or passing this struct copies every switch and color, but the two
    /// Font fields are references, so copies share the same Font objects.
    /// </summary>
    public struct PersonBoxDisplayOptions
    {
        /// <summary>
        /// Detail switches; each defaults to false, so a default-constructed instance shows no
        /// details until set or deserialized.
        /// </summary>
        private bool showDateOfBirth;
        private bool showDateOfDeath;
        private bool showOccupation;
        private bool showAddress;
        private bool showAddressOfBirth;
        private bool showDateOfBaptism;
        private bool showGender;
        private bool showAgeDeceased;
        private bool showAgeLiving;
        private bool showName;

        private bool highlightOriginatingPerson;

        /// <summary>
        /// The twelve color fields form a grid of lines, text and background, each in a normal and
        /// a selected state, and each once for ordinary persons and once for the originating
        /// person; all start as Color.Empty.
        /// </summary>
        private Color normalLinesColor;

        private Color selectedLinesColor;

        private Color normalLinesOriginatingPersonColor;

        private Color selectedLinesOriginatingPersonColor;

        private Color normalTextColor;

        private Color selectedTextColor;

        private Color normalTextOriginatingPersonColor;

        private Color selectedTextOriginatingPersonColor;

        private Color normalBackgroundColor;

        private Color selectedBackgroundColor;

        private Color normalBackgroundOriginatingPersonColor;

        private Color selectedBackgroundOriginatingPersonColor;

        /// <summary>
        /// Null until assigned; the font string proxies report a null font as an empty string.
        /// </summary>
        private Font nameFont;

        private Font textFont;

        /// <summary>
        /// Gets or sets if the name of the person is to be shown.
        /// </summary>
        [XmlElement("display-name")]
        public bool ShowName
        {
            get => showName;
            set
            {
                if (showName != value)
                    showName = value;
            }
        }

        /// <summary>
        /// Gets or sets if the date of birth of the person is to be shown.
        /// </summary>
        [XmlElement("display-date-of-birth")]
        public bool ShowDateOfBirth
        {
            get => showDateOfBirth;
            set
            {
                if (showDateOfBirth != value)
                    showDateOfBirth = value;
            }
        }

        /// <summary>
        /// Gets or sets if the day of death of the person is to be shown.
        /// </summary>
        [XmlElement("display-date-of-death")]
        public bool ShowDateOfDeath
        {
            get => showDateOfDeath;
            set
            {
                if (showDateOfDeath != value)
                    showDateOfDeath = value;
            }
        }

        /// <summary>
        /// Gets or sets if the profession of the person is to be shown.
        /// </summary>
        [XmlElement("display-profession")]
        public bool ShowOccupation
        {
            get => showOccupation;
            set
            {
                if (showOccupation != value)
                    showOccupation = value;
            }
        }

        /// <summary>
        /// Gets or sets if the residence of the person is to be shown.
        /// </summary>
        [XmlElement("display-residence-city")]
        public bool ShowAddress
        {
            get => showAddress;
            set
            {
                if (showAddress != value)
                    showAddress = value;
            }
        }

        /// <summary>
        /// Gets or sets if the place of birth of the person is to be shown.
        /// </summary>
        [XmlElement("display-birth-city")]
        public bool ShowAddressOfBirth
        {
            get => showAddressOfBirth;
            set
            {
                if (showAddressOfBirth != value)
                    showAddressOfBirth = value;
            }
        }

        /// <summary>
        /// Gets or sets if the day of baptism of the person is to be shown.
        /// </summary>
        [XmlElement("display-date-of-baptism")]
        public bool ShowDateOfBaptism
        {
            get => showDateOfBaptism;
            set
            {
                if (showDateOfBaptism != value)
                    showDateOfBaptism = value;
            }
        }

        /// <summary>
        /// Gets or sets if the gender of the person is to be shown.
        /// </summary>
        [XmlElement("display-gender")]
        public bool ShowGender
        {
            get => showGender;
            set
            {
                if (showGender != value)
                    showGender = value;
            }
        }

        /// <summary>
        /// Gets or sets if the age the person was when they died is to be shown.
        /// </summary>
        [XmlElement("display-age-of-death")]
        public bool ShowAgeDeceased
        {
            get => showAgeDeceased;
            set
            {
                if (showAgeDeceased != value)
                    showAgeDeceased = value;
            }
        }

        /// <summary>
        /// Gets or sets if the current age of the person is to be shown, if they are living.
        /// </summary>
        [XmlElement("display-age-of-living")]
        public bool ShowAgeLiving
        {
            get => showAgeLiving;
            set
            {
                if (showAgeLiving != value)
                    showAgeLiving = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps the serializer from writing this Color itself; its value is stored
        /// through LinienNormalFarbeArgb under the element name that property declares.
        /// </summary>
        [XmlIgnore]
        [XmlElement("line-normal-color")]
        public Color NormalLinesColor
        {
            get => normalLinesColor;
            set
            {
                if (normalLinesColor != value)
                    normalLinesColor = value;
            }
        }

        /// <summary>
        /// Like the other color properties below, this is excluded from XML and persisted by its
        /// integer ARGB proxy near the end of the struct.
        /// </summary>
        [XmlIgnore]
        public Color SelectedLinesColor
        {
            get => selectedLinesColor;
            set
            {
                if (selectedLinesColor != value)
                    selectedLinesColor = value;
            }
        }

        [XmlIgnore]
        public Color NormalLinesOriginatingPersonColor
        {
            get => normalLinesOriginatingPersonColor;
            set
            {
                if (normalLinesOriginatingPersonColor != value)
                    normalLinesOriginatingPersonColor = value;
            }
        }

        [XmlIgnore]
        public Color SelectedLinesOriginatingPersonColor
        {
            get => selectedLinesOriginatingPersonColor;
            set
            {
                if (selectedLinesOriginatingPersonColor != value)
                    selectedLinesOriginatingPersonColor = value;
            }
        }

        [XmlIgnore]
        public Color NormalTextColor
        {
            get => normalTextColor;
            set
            {
                if (normalTextColor != value)
                    normalTextColor = value;
            }
        }

        [XmlIgnore]
        public Color SelectedTextColor
        {
            get => selectedTextColor;
            set
            {
                if (selectedTextColor != value)
                    selectedTextColor = value;
            }
        }

        [XmlIgnore]
        public Color NormalTextOriginatingPersonColor
        {
            get => normalTextOriginatingPersonColor;
            set
            {
                if (normalTextOriginatingPersonColor != value)
                    normalTextOriginatingPersonColor = value;
            }
        }

        [XmlIgnore]
        public Color SelectedTextOriginatingPersonColor
        {
            get => selectedTextOriginatingPersonColor;
            set
            {
                if (selectedTextOriginatingPersonColor != value)
                    selectedTextOriginatingPersonColor = value;
            }
        }

        [XmlIgnore]
        public Color NormalBackgroundColor
        {
            get => normalBackgroundColor;
            set
            {
                if (normalBackgroundColor != value)
                    normalBackgroundColor = value;
            }
        }

        [XmlIgnore]
        public Color SelectedBackgroundColor
        {
            get => selectedBackgroundColor;
            set
            {
                if (selectedBackgroundColor != value)
                    selectedBackgroundColor = value;
            }
        }

        [XmlIgnore]
        public Color NormalBackgroundOriginatingPersonColor
        {
            get => normalBackgroundOriginatingPersonColor;
            set
            {
                if (normalBackgroundOriginatingPersonColor != value)
                    normalBackgroundOriginatingPersonColor = value;
            }
        }

        [XmlIgnore]
        public Color SelectedBackgroundOriginatingPersonColor
        {
            get => selectedBackgroundOriginatingPersonColor;
            set
            {
                if (selectedBackgroundOriginatingPersonColor != value)
                    selectedBackgroundOriginatingPersonColor = value;
            }
        }

        /// <summary>
        /// Persisted through NameFontString as a name and size pair; the Font object itself is not
        /// serialized.
        /// </summary>
        [XmlIgnore]
        public Font NameFont
        {
            get => nameFont;
            set
            {
                if (nameFont != value)
                    nameFont = value;
            }
        }

        /// <summary>
        /// Persisted through TextFontString in the same name and size form as NameFont.
        /// </summary>
        [XmlIgnore]
        public Font TextFont
        {
            get => textFont;
            set
            {
                if (TextFont != value)
                    textFont = value;
            }
        }

        /// <summary>
        /// Highlights the originating person; i.e. if the chart owner is in the chart.
        /// </summary>
        [XmlElement("highlight-op")]
        public bool HighlightOriginatingPerson
        {
            get => highlightOriginatingPerson;
            set
            {
                if (highlightOriginatingPerson != value)
                    highlightOriginatingPerson = value;
            }
        }

        /// <summary>
        /// Returns the default hash that ValueType supplies for structs.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        [XmlElement("font-name")]
        public string NameFontString
        {
            // Produces the family name, a comma and space, then the size formatted with the
            // current culture; a 12-point Times New Roman font gives "Times New Roman, 12". A null
            // font yields an empty string, which the setter later turns into the default font.
            get => NameFont == null ? "" : NameFont.Name + ", " + NameFont.Size.ToString();
            set
            {
                // An empty or null element value resets to Times New Roman at 15, so a font that
                // was null when saved comes back as this default rather than as null.
                if (string.IsNullOrEmpty(value))
                {
                    NameFont = new Font("Times New Roman", 15);
                    return;
                }

                // Splits at the last ", " so a family name that itself contains ", " stays intact;
                // for "Times New Roman, 9.75" the index is 15, giving name "Times New Roman" and,
                // from index 17, size text "9.75". If the text has no ", ", LastIndexOf returns -1
                // and Substring throws ArgumentOutOfRangeException.
                int commas = value.LastIndexOf(", ");
                string name = value.Substring(0, commas);
                // float.Parse uses the current culture, matching the getter's ToString, so the
                // size must carry that culture's decimal separator; non-numeric text throws
                // FormatException.
                float size = float.Parse(value.Substring(commas + 2));

                // The two-argument Font constructor measures size in points, so any other unit the
                // saved font used is not carried over.
                NameFont = new Font(name, size);
            }
        }

        [XmlElement("font-text")]
        public string TextFontString
        {
            // Same format as NameFontString, applied to the body text font.
            get => TextFont == null ? "" : TextFont.Name + ", " + TextFont.Size.ToString();
            set
            {
                // The text font falls back to Times New Roman at 10, smaller than the name font's
                // default of 15.
                if (string.IsNullOrEmpty(value))
                {
                    TextFont = new Font("Times New Roman", 10);
                    return;
                }

                // Parsed exactly as in NameFontString, with the same exceptions when ", " is
                // missing or the size is not a number.
                int commas = value.LastIndexOf(", ");
                string name = value.Substring(0, commas);
                float size = float.Parse(value.Substring(commas + 2));

                TextFont = new Font(name, size);
            }
        }

        /// <summary>
        /// Saved files carry the normal line color under this element name, not under the
        /// line-normal-color name on NormalLinesColor, which XmlIgnore suppresses.
        /// </summary>
        [XmlElement("LinienNormalFarbe")]
        public int LinienNormalFarbeArgb
        {
            // ToArgb packs alpha, red, green and blue into one int, so opaque colors come out
            // negative: opaque red is 0xFFFF0000, stored as -65536, while Color.Empty gives 0.
            get => NormalLinesColor.ToArgb();
            // Color.FromArgb rebuilds an unnamed color; reading 0 yields fully transparent black,
            // not Color.Empty, and a known color such as Color.Red compares unequal to its
            // round-tripped value.
            set => NormalLinesColor = Color.FromArgb(value);
        }

        [XmlElement("line-selected-color")]
        public int LinienMarkiertFarbeArgb
        {
            // Selected line color, with the same packing; from here on each proxy maps one ARGB
            // integer to one Color property.
            get => SelectedLinesColor.ToArgb();
            set => SelectedLinesColor = Color.FromArgb(value);
        }

        [XmlElement("line-normal-op-color")]
        public int LinienNormalAusgangspersonFarbeArgb
        {
            get => NormalLinesOriginatingPersonColor.ToArgb();
            set => NormalLinesOriginatingPersonColor = Color.FromArgb(value);
        }

        [XmlElement("line-selected-op-color")]
        public int LinienMarkiertAusgangspersonFarbeArgb
        {
            // Writes and reads the originating person's selected line color, so after a save and
            // load it is an unnamed color even if a known color was set.
            get => SelectedLinesOriginatingPersonColor.ToArgb();
            set => SelectedLinesOriginatingPersonColor = Color.FromArgb(value);
        }

        [XmlElement("text-normal-color")]
        public int TextNormalFarbeArgb
        {
            // Text colors use the same conversion; an unset text color is written as 0 and read
            // back as transparent black.
            get => NormalTextColor.ToArgb();
            set => NormalTextColor = Color.FromArgb(value);
        }

        [XmlElement("text-selected-color")]
        public int TextMarkiertFarbeArgb
        {
            get => SelectedTextColor.ToArgb();
            set => SelectedTextColor = Color.FromArgb(value);
        }

        [XmlElement("text-normal-op-color")]
        public int TextNormalAusgangspersonFarbeArgb
        {
            get => NormalTextOriginatingPersonColor.ToArgb();
            set => NormalTextOriginatingPersonColor = Color.FromArgb(value);
        }

        [XmlElement("text-selected-op-color")]
        public int TextMarkiertAusgangspersonFarbeArgb
        {
            get => SelectedTextOriginatingPersonColor.ToArgb();
            set => SelectedTextOriginatingPersonColor = Color.FromArgb(value);
        }

        [XmlElement("background-normal-color")]
        public int HintergrundNormalFarbeArgb
        {
            // Background colors follow the same scheme; a background saved as 0 returns as
            // transparent black rather than Color.Empty.
            get => NormalBackgroundColor.ToArgb();
            set => NormalBackgroundColor = Color.FromArgb(value);
        }

        [XmlElement("background-selected-color")]
        public int HintergrundMarkiertFarbeArgb
        {
            get => SelectedBackgroundColor.ToArgb();
            set => SelectedBackgroundColor = Color.FromArgb(value);
        }

        [XmlElement("background-normal-op-color")]
        public int HintergrundNormalAusgangspersonFarbeArgb
        {
            get => NormalBackgroundOriginatingPersonColor.ToArgb();
            set => NormalBackgroundOriginatingPersonColor = Color.FromArgb(value);
        }

        [XmlElement("background-selected-op-color")]
        public int HintergrundMarkiertAusgangspersonFarbeArgb
        {
            // Last of the twelve proxies; together they let every Color property persist even
            // though each Color property itself is excluded from XML.
            get => SelectedBackgroundOriginatingPersonColor.ToArgb();
            set => SelectedBackgroundOriginatingPersonColor = Color.FromArgb(value);
        }
    }
}
