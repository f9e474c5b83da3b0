/*
 * Holds a person's name as prefix, given, nickname, surname prefix, surname and suffix, plus a
 * separate display name. Every getter turns a null field into an empty string, so a default value,
 * Empty and a value built with empty strings all read, compare and hash alike. Names are stored as
 * one pipe-joined string through ToDBString and FromDBString. Parse reads free text by trying
 * three patterns in a fixed order. Combine, GetPossibleNameByRelation, Equals, GetHashCode and
 * CompareTo all work through the properties rather than the raw fields.
 */
using System;

namespace Genea
{
    public struct IndividualName : IComparable<IndividualName>
    {
        private string displayName;
        private string prefix;
        private string given;
        private string nickname;
        private string surnamePrefix;
        private string surname;
        private string suffix;

        private static readonly string parseRegexNatural;
        private static readonly string parseRegexGedcom;
        private static readonly string parseRegexNaturalReversed;

        public static readonly IndividualName Empty;

        /// <summary>
        /// Joins the seven parts in ToDBString and splits them again in FromDBString, so the two
        /// methods share this one value.
        /// </summary>
        private static readonly string dbStringSeperator = "|";

        static IndividualName()
        {
            // Either a single token of word characters and hyphens (group 1), or several words
            // (group 2) followed by whitespace and a last token (group 3); "Jane Ann Doe" gives
            // group 2 "Jane Ann" and group 3 " Doe".
            parseRegexNatural = @"^([\w-]+)$|^([\w\s-]+)(\s+[\w-]+)$";
            // Exactly one token, a comma, whitespace and one more token; "Doe, Jane" gives group 1
            // "Doe" and group 2 "Jane".
            parseRegexNaturalReversed = @"^([\w-]+),\s+([\w-]+)$";
            // Optional leading words (group 1), an optional slash-enclosed surname (group 3 inside
            // group 2) and optional trailing words (group 4); every part is optional, so only
            // characters outside words, spaces, hyphens, the plus sign and one slash pair make it
            // fail.
            parseRegexGedcom = @"^([\w\s-]+)?(/([\w+\s-]+)/)?([\s\w-]+)?$";

            Empty = new IndividualName();
        }

        /// <summary>
        /// Only the display name is set, and it is not trimmed because the field is assigned
        /// directly rather than through the property.
        /// </summary>
        public IndividualName(string DisplayName)
        {
            surname = "";
            given = "";
            prefix = "";
            nickname = "";
            surnamePrefix = "";
            suffix = "";

            displayName = DisplayName;
        }

        /// <summary>
        /// A struct constructor must assign every field before it calls an instance method, so
        /// displayName is set to "" before createDisplayName reads the properties.
        /// </summary>
        public IndividualName(string Surname, string Given)
        {
            surname = Surname;
            given = Given;
            prefix = "";
            nickname = "";
            surnamePrefix = "";
            suffix = "";
            displayName = "";

            displayName = createDisplayName();
        }

        /// <summary>
        /// Given "Jane" and Surname "Doe" give "Jane Doe"; if only one part is set, that part alone
        /// is returned; if neither is set, "" is returned.
        /// </summary>
        private string createDisplayName()
        {
            if (String.IsNullOrEmpty(Given)) {
                if (String.IsNullOrEmpty(Surname)) {
                    return "";
                }
                return Surname;
            } else {
                if (String.IsNullOrEmpty(Surname)) {
                    return Given;
                }
                return String.Format("{0} {1}", Given, Surname);
            }
        }

        /// <summary>
        /// Each setter calls Trim on the value, so a null assignment throws rather than storing
        /// null.
        /// </summary>
        public string DisplayName { get { return displayName != null ? displayName : ""; } set { displayName = value.Trim(); } }
        public string Prefix { get { return prefix != null ? prefix : ""; } set { prefix = value.Trim(); } }
        public string Given { get { return given != null ? given : ""; } set { given = value.Trim(); } }
        public string Nickname { get { return nickname != null ? nickname : ""; } set { nickname = value.Trim(); } }
        public string SurnamePrefix { get { return surnamePrefix != null ? surnamePrefix : ""; } set { surnamePrefix = value.Trim(); } }
        public string Surname { get { return surname != null ? surname : ""; } set { surname = value.Trim(); } }
        public string Suffix { get { return suffix != null ? suffix : ""; } set { suffix = value.Trim(); } }

        public string ToDBString()
        {
            // Empty is a default value, so this also catches any name whose parts are all empty,
            // and "" maps back to Empty in FromDBString.
            if (this.Equals(IndividualName.Empty)) {
                return "";
            }
            // This order is the storage format: FromDBString reads the same positions 0 to 6.
            string[] values = { 
                                  Prefix,
                                  Given,
                                  Nickname,
                                  SurnamePrefix,
                                  Surname,
                                  Suffix,
                                  DisplayName };

            // The round trip holds only while no part contains the separator, because an extra
            // separator shifts every later field when the string is read back.
            return String.Join(dbStringSeperator, values);
        }

        public static IndividualName FromDBString(string DBString)
        {
            if (String.IsNullOrEmpty(DBString)) {
                return IndividualName.Empty;
            }
            // At least six fields are required, or the indexing below throws; a six-field string
            // loads with an empty display name.
            string[] values = DBString.Split(new string[] { dbStringSeperator }, StringSplitOptions.None);

            IndividualName name = new IndividualName();
            name.Prefix = values[0];
            name.Given = values[1];
            name.Nickname = values[2];
            name.SurnamePrefix = values[3];
            name.Surname = values[4];
            name.Suffix = values[5];
            if (values.Length > 6) {
                name.DisplayName = values[6];
            }
            return name;
        }

        /// <summary>
        /// A stored display name wins; otherwise the parts are joined with spaces, leaving out the
        /// nickname. For example, Prefix "Dr", Given "Jane" and Surname "Doe" give "Dr Jane Doe".
        /// </summary>
        public override string ToString()
        {
            if (String.IsNullOrEmpty(DisplayName)) {
                string name = "";

                if (Prefix != "") {
                    name += Prefix + " ";
                }

                if (Given != "") {
                    name += Given + " ";
                }

                if (SurnamePrefix != "") {
                    name += SurnamePrefix + " ";
                }

                if (Surname != "") {
                    name += Surname + " ";
                }

                if (Suffix != "") {
                    name += Suffix;
                }

                return name.Trim();
            } else {
                return DisplayName;
            }
        }

        /// <summary>
        /// OldName is a copy of the struct, so the caller's value is unchanged; any empty part of
        /// NewName keeps the old part, so combining can never clear a part.
        /// </summary>
        public static IndividualName Combine(IndividualName OldName, IndividualName NewName)
        {
            IndividualName name = OldName;

            if (!String.IsNullOrEmpty(NewName.DisplayName)) {
                name.DisplayName = NewName.DisplayName;
            }
            if (!String.IsNullOrEmpty(NewName.Prefix)) {
                name.Prefix = NewName.Prefix;
            }
            if (!String.IsNullOrEmpty(NewName.Given)) {
                name.Given = NewName.Given;
            }
            if (!String.IsNullOrEmpty(NewName.Nickname)) {
                name.Nickname = NewName.Nickname;
            }
            if (!String.IsNullOrEmpty(NewName.SurnamePrefix)) {
                name.SurnamePrefix = NewName.SurnamePrefix;
            }
            if (!String.IsNullOrEmpty(NewName.Surname)) {
                name.Surname = NewName.Surname;
            }
            if (!String.IsNullOrEmpty(NewName.Suffix)) {
                name.Suffix = NewName.Suffix;
            }

            return name;
        }

        /// <summary>
        /// Only Child and Father carry the surname and surname prefix across; every other relation
        /// gets a default, empty name.
        /// </summary>
        public IndividualName GetPossibleNameByRelation(RelationTypes Relation)
        {
            IndividualName possibleName = new IndividualName();

            switch (Relation) {
                case RelationTypes.Child:
                    possibleName.Surname = this.Surname;
                    possibleName.SurnamePrefix = this.SurnamePrefix;
                    break;

                case RelationTypes.Father:
                    possibleName.Surname = this.Surname;
                    possibleName.SurnamePrefix = this.SurnamePrefix;
                    break;

                case RelationTypes.Mother:
                    break;

                case RelationTypes.OtherParent:
                    break;

                case RelationTypes.Spouse:
                    break;

                default:
                    break;
            }

            return possibleName;
        }

        public static IndividualName Parse(string Fullname)
        {
            IndividualName name = new IndividualName();

            // Null or empty input returns a default value, which equals Empty.
            if (String.IsNullOrEmpty(Fullname)) {
                return name;
            }

            Fullname = Fullname.Trim();            
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(parseRegexNatural);
            System.Text.RegularExpressions.Match match = regex.Match(Fullname);

            // A single token is taken as the surname, not the given name.
            if (match.Success) { // try parse name in "from given to surname" format
                if (!String.IsNullOrEmpty(match.Groups[1].Value)) {
                    name.Surname = match.Groups[1].Value.Trim();
                } else {
                    name.Given = match.Groups[2].Value.Trim();
                    name.Surname = match.Groups[3].Value.Trim();
                }
                // DisplayName is still empty here, so ToString composes the name from the parts
                // just set.
                name.DisplayName = name.ToString();
                return name;
            }

            regex = new System.Text.RegularExpressions.Regex(parseRegexNaturalReversed);
            match = regex.Match(Fullname);
            if (match.Success) {
                // These groups cannot contain whitespace, so they need no Trim, and the setters
                // trim anyway.
                name.Surname = match.Groups[1].Value;
                name.Given = match.Groups[2].Value;
                name.DisplayName = name.ToString();
                return name;// try parse name in "from surname to given" format
            }

            regex = new System.Text.RegularExpressions.Regex(parseRegexGedcom);
            match = regex.Match(Fullname);
            if (match.Success) {    // try parse name in GEDCOM format
                // Text before and after the slashes is joined into Given; "Jane /Doe/ Jr" gives
                // Given "Jane Jr" and Surname "Doe", and when both sides are empty the single
                // space is trimmed away by the setter.
                name.Given = match.Groups[1].Value.Trim() + " " + match.Groups[4].Value.Trim();
                name.Surname = match.Groups[3].Value;
                name.DisplayName = name.ToString();

                return name;
            }

            // Reached for text such as "Dr. Jane Doe", where the period matches none of the three
            // patterns.
            throw new FormatException("can't parse individual name \"" + Fullname + "\"");
        }

        #region IComparable<IndividualName> Member

        /// <summary>
        /// Sorts first by display name, then by surname, surname prefix, given, prefix, suffix and
        /// nickname, using the culture-sensitive String.CompareTo.
        /// </summary>
        public int CompareTo(IndividualName other)
        {
            if (this.DisplayName.CompareTo(other.DisplayName) != 0) { return this.DisplayName.CompareTo(other.DisplayName); }
            if (this.Surname.CompareTo(other.Surname) != 0) { return this.Surname.CompareTo(other.Surname); }
            if (this.SurnamePrefix.CompareTo(other.SurnamePrefix) != 0) { return this.SurnamePrefix.CompareTo(other.SurnamePrefix); }
            if (this.Given.CompareTo(other.Given) != 0) { return this.Given.CompareTo(other.Given); }
            if (this.Prefix.CompareTo(other.Prefix) != 0) { return this.Prefix.CompareTo(other.Prefix); }
            if (this.Suffix.CompareTo(other.Suffix) != 0) { return this.Suffix.CompareTo(other.Suffix); }
            if (this.Nickname.CompareTo(other.Nickname) != 0) { return this.Nickname.CompareTo(other.Nickname); }

            return 0;
        }

        #endregion

        /// <summary>
        /// Null throws instead of returning false, and a non-IndividualName argument fails at the
        /// cast; the seven parts are compared through their null-safe properties.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) {
                throw new ArgumentNullException("obj mustn't be null");
            }
            IndividualName compareName = (IndividualName)obj;


            return this.DisplayName.Equals(compareName.DisplayName) &&
                this.Prefix.Equals(compareName.Prefix) &&
                this.Given.Equals(compareName.Given) &&
                this.Nickname.Equals(compareName.Nickname) &&
                this.SurnamePrefix.Equals(compareName.SurnamePrefix) &&
                this.Surname.Equals(compareName.Surname) &&
                this.Suffix.Equals(compareName.Suffix);
        }

        /// <summary>
        /// Hashes the same seven properties that Equals compares, so equal names hash alike;
        /// unchecked lets the multiply-by-31 chain wrap on overflow.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked {
                int hash = DisplayName.GetHashCode();
                hash = hash * 31 + Prefix.GetHashCode();
                hash = hash * 31 + Given.GetHashCode();
                hash = hash * 31 + Nickname.GetHashCode();
                hash = hash * 31 + SurnamePrefix.GetHashCode();
                hash = hash * 31 + Surname.GetHashCode();
                hash = hash * 31 + Suffix.GetHashCode();
                return hash;
            }
        }
    }
}
