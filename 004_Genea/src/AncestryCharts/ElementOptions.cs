/*
 * Holds the per-person switches that StandardTraversion.AnalysierePerson reads to decide which
 * relatives it brings into the tree and which of them it analyses in turn, plus three preset
 * combinations. A Search flag makes the traversal add that group of relatives, and the matching
 * Trace flag makes it recurse into them; for children and spouses a Trace flag takes effect only
 * when its Search flag is on. Being a struct, it is compared by value: a person met again with
 * options equal in all twelve flags to those last used is not analysed again.
 */
namespace Genea.AncestryCharts
{
    using System.Xml.Serialization;

    /// <summary>
    /// XmlSerializer maps the data by these type and element names, not by the property names, so
    /// renaming one stops previously saved options from being read back into the matching property.
    /// </summary>
    [XmlType("family-tree-element-options")]
    public struct ElementOptions
    {
        // 1. 1. Search Will for each ancestor find the family of origin (If father and mother is given), all spouses (all given in all existing marriages) and all childen from the main family and 
        // all other families
        // 1. 2. Trace will do the same for each spouse
        private bool searchChildrenInMainFamily;
        private bool searchSpouses;
        private bool searchChildrenInOtherFamilies;
        private bool searchFather;
        private bool searchMother;
        private bool traceFather;
        private bool traceMother;
        private bool traceChildrenInMainFamily;
        private bool traceChildrenInOtherFamilies;
        private bool traceSpouses;
        /// <summary>
        /// When true, the traversal places a father or mother in the tree even when it is
        /// Individual.UnknownIndividual; turning it from false to true on a person already analysed
        /// makes the traversal redo all five relative groups.
        /// </summary>
        private bool guessMissingRelations;
        /// <summary>
        /// Handed to FamilyTree.StammbaumPersonErstellen for every relative the traversal creates;
        /// turning it from true to false on a person already analysed also forces all five groups
        /// to be redone.
        /// </summary>
        private bool restrictSearch;

        static ElementOptions everything;
        static ElementOptions nothing;
        static ElementOptions searchOnly;

        /// <summary>
        /// Runs once, before any static member is first used, so the three presets are filled
        /// before Everything, Nothing or SearchOnly can return them.
        /// </summary>
        static ElementOptions()
        {
            everything = new ElementOptions();
            everything.SearchChildrenInOtherFamilies = true;
            everything.TraceChildrenInOtherFamilies = true;

            everything.SearchSpouses = true;
            everything.TraceSpouses = true;

            everything.SearchChildrenInMainFamily = true;
            everything.TraceChildrenInMainFamily = true;

            everything.SearchMother = true;
            everything.TraceMother = true;

            everything.SearchFather = true;
            everything.TraceFather = true;

            everything.GuessMissingRelations = true;

            everything.RestrictSearch = false;

            // A new ElementOptions already has every flag false, so Nothing differs from the
            // default value only in RestrictSearch being true.
            nothing = new ElementOptions();
            nothing.SearchChildrenInOtherFamilies = false;
            nothing.TraceChildrenInOtherFamilies = false;

            nothing.SearchSpouses = false;
            nothing.TraceSpouses = false;

            nothing.SearchChildrenInMainFamily = false;
            nothing.TraceChildrenInMainFamily = false;

            nothing.SearchMother = false;
            nothing.TraceMother = false;

            nothing.SearchFather = false;
            nothing.TraceFather = false;

            nothing.GuessMissingRelations = false;

            nothing.RestrictSearch = true;

            // SearchOnly adds every group of relatives of the person it is set on but recurses
            // into none of them, because each Trace flag stays false.
            searchOnly = new ElementOptions();
            searchOnly.SearchChildrenInOtherFamilies = true;
            searchOnly.TraceChildrenInOtherFamilies = false;

            searchOnly.SearchSpouses = true;
            searchOnly.TraceSpouses = false;

            searchOnly.SearchChildrenInMainFamily = true;
            searchOnly.TraceChildrenInMainFamily = false;

            searchOnly.SearchMother = true;
            searchOnly.TraceMother = false;

            searchOnly.SearchFather = true;
            searchOnly.TraceFather = false;

            searchOnly.GuessMissingRelations = false;

            searchOnly.RestrictSearch = true;



        }

        [XmlElement("search-children-in-originating-family")]
        public bool SearchChildrenInMainFamily
        {
            get { return searchChildrenInMainFamily; }
            set { searchChildrenInMainFamily = value; }
        }

        [XmlElement("search-spouses")]
        public bool SearchSpouses
        {
            get { return searchSpouses; }
            set { searchSpouses = value; }
        }

        [XmlElement("search-other-children")]
        public bool SearchChildrenInOtherFamilies
        {
            get { return searchChildrenInOtherFamilies; }
            set { searchChildrenInOtherFamilies = value; }
        }

        [XmlElement("search-fathers")]
        public bool SearchFather
        {
            get { return searchFather; }
            set { searchFather = value; }
        }

        [XmlElement("search-mothers")]
        public bool SearchMother
        {
            get { return searchMother; }
            set { searchMother = value; }
        }


        [XmlElement("trace-children-in-originating-family")]
        public bool TraceChildrenInMainFamily
        {
            get { return traceChildrenInMainFamily; }
            set { traceChildrenInMainFamily = value; }
        }

        [XmlElement("trace-spouses")]
        public bool TraceSpouses
        {
            get { return traceSpouses; }
            set { traceSpouses = value; }
        }

        [XmlElement("trace-other-children")]
        public bool TraceChildrenInOtherFamilies
        {
            get { return traceChildrenInOtherFamilies; }
            set { traceChildrenInOtherFamilies = value; }
        }

        [XmlElement("trace-fathers")]
        public bool TraceFather
        {
            get { return traceFather; }
            set { traceFather = value; }
        }

        [XmlElement("trace-mothers")]
        public bool TraceMother
        {
            get { return traceMother; }
            set { traceMother = value; }
        }

        [XmlElement("guess-missing-relations")]
        public bool GuessMissingRelations
        {
            get { return guessMissingRelations; }
            set { guessMissingRelations = value; }
        }

        [XmlElement("auto-restrict-search")]
        public bool RestrictSearch
        {
            get { return this.restrictSearch; }
            set { restrictSearch = value; }
        }



        /// <summary>
        /// Returns a copy of the preset, since ElementOptions is a struct; changing a flag on a
        /// variable holding the result leaves Everything itself unchanged.
        /// </summary>
        public static ElementOptions Everything
        {
            get { return everything; }
        }

        public static ElementOptions Nothing
        {
            get { return nothing; }
        }

        public static ElementOptions SearchOnly
        {
            get { return searchOnly; }
        }
    }
}
