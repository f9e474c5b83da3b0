using System.Collections;
using System.Collections.Generic;
using GeneaGedcom;

namespace Genea.ImExport.GEDCOM {
    /// <summary>
    /// The families found while converting individuals. The same family is seen from every parent,
    /// spouse and child, so Add merges families with the same father and mother: children are
    /// joined and each event is kept once.
    /// </summary>
    class FamilyCollection : IEnumerable<Family> {
        readonly List<Family> families = new List<Family>();

        public void Add(Family Family) {
            Family known = families.Find(f => f.FatherId == Family.FatherId && f.MotherId == Family.MotherId);
            if (known == null) {
                families.Add(Family);
                return;
            }
            foreach (long childId in Family.ChildIds) {
                if (!known.ChildIds.Contains(childId)) {
                    known.ChildIds.Add(childId);
                }
            }
            foreach (FamilyRecord.FamilyEvent_ familyEvent in Family.Events) {
                if (!known.Events.Exists(e => sameEvent(e, familyEvent))) {
                    known.Events.Add(familyEvent);
                }
            }
        }

        /// <summary>
        /// Events of one family are the same when tag, date, address and cause agree (the spouses'
        /// copies of one marriage).
        /// </summary>
        static bool sameEvent(FamilyEvent E1, FamilyEvent E2) {
            return E1.Tag == E2.Tag &&
                   string.Equals(E1.Date?.ToString(), E2.Date?.ToString()) &&
                   string.Equals(E1.Address?.AddressLine, E2.Address?.AddressLine) &&
                   E1.Cause == E2.Cause;
        }

        public IEnumerator<Family> GetEnumerator() {
            return families.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }
}
