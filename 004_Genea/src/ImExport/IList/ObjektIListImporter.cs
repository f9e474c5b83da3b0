using System;
using System.Collections.Generic;
using System.Collections;

namespace Genea.ImExport.IList
{
    /// <summary>
    /// Imports a list of any generic object.
    /// </summary>
    /// <typeparam name="T">Any generic object.</typeparam>
    public class ObjektIListImporter<T> : ObjectImporter<T>
        where T : IImExportable<T>
    {
        #region Fields

        private IList<T> objekte;
        
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="Objekte">The list of objects.</param>
        public ObjektIListImporter(IList<T> Objekte)
        {
            objekte = Objekte;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the number of similar objects (without the object)
        /// (all objects where "object.Equals(otherObject) == true").
        /// </summary>
        /// <param name="O">The given object to compare with.</param>
        /// <returns>The number of similar persons.</returns>
        public override long GetSimilarObjectCount(T O)
        {
            // Every match counts, the object itself included if it is in the list.
            int count = 0;
            foreach (T o in objekte)
                if (o.Equals(O))
                    count++;
            return count;
        }

        /// <summary>
        /// Loads ids of similar objects (without the object)
        /// (all objects where "object.Equals(otherObject) == true").
        /// </summary>
        /// <param name="O">The given object to compare with.</param>
        /// <returns>Ids of similar persons.</returns>
        public override IEnumerable<long> LoadSimilarObjectIds(T O)
        {
            // Ids are yielded lazily; the list is read only while the caller enumerates.
            foreach (T o in objekte)
                if (o.Equals(O))
                    yield return o.Id;
        }

        /// <summary>
        /// Gets the count of objects stored in the datasource.
        /// </summary>
        /// <returns>The number of available objects in the datasource.</returns>
        public override long GetObjectCount()
        {
            return objekte.Count;
        }

        /// <summary>
        /// Checks whether or not the object was already saved in the datasource in
        /// the expected state.
        /// </summary>
        /// <param name="Id">Id of the object to check.</param>
        /// <returns>True, if the object was already saved; otherwise false.</returns>
        public override bool ObjectAlreadySaved(long Id)
        {
            // Linear scan; with duplicate ids the first match decides.
            foreach (T o in objekte)
                if (o.Id == Id)
                    return true;
            return false;
        }

        /// <summary>
        /// Loads ids from all objects in the datasource.
        /// </summary>
        /// <returns>Ids of all persons.</returns>
        public override IEnumerable<long> LoadAllObjectIds()
        {
            foreach (T o in objekte)
                yield return o.Id;
        }

        /// <summary>
        /// Loads an object from the datasource.
        /// </summary>
        /// <param name="Id">The id of the object to load.</param>
        /// <returns>The object.</returns>
        public override T LoadObject(long Id)
        {
        	// Returns the first object with the id, or default(T) (null for reference types) if
        	// none matches.
        	foreach (T obj in objekte)
        		if (obj.Id == Id)
        			return obj;
        	
        	return default(T);
        }
        
        /// <summary>
        /// Gets a value indicating whether or not objects are <i>currently</i> available in
        /// the datasource.
        /// </summary>
        public override bool SourceAvailable 
        {
        	// Only a null list counts as unavailable; an empty list is still available.
        	get { return objekte != null; }
        }
        
        public override bool Equals(object obj)
        {
            // Null throws instead of returning false.
            if (obj == null)
                throw new ArgumentNullException();
            ObjektIListImporter<T> ilistImp = obj as ObjektIListImporter<T>;
            if (ilistImp == null)
                return false;
            if (!base.Equals(obj))
                return false;
            // The lists are compared with their own Equals, which for ordinary lists means the
            // same list instance, not the same contents.
            if (!objekte.Equals(ilistImp.objekte))
                return false;
            return true;
        }
        
        /// <summary>
        /// The hash ignores the list while Equals uses it; equal importers still share the base
        /// hash.
        /// </summary>
        public override int GetHashCode()
        {
        	return base.GetHashCode();
        }
        #endregion
    }
}
