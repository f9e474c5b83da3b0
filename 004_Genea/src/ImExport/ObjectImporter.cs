using System.Collections.Generic;
using System.Linq;
using System.CodeDom;
using Genea;
using Genea.ImExport.Database;

namespace Genea.ImExport
{
	/// <summary>
	/// An ObjektImporter describes how to import objects of the type T from a source.
	/// The source can be a database, an xml-file etc.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public abstract class ObjectImporter<T> where T : IImExportable<T>
	{
		#region methods to load AND search objects at the same time

		/// <summary>
		/// Returns the amount of similar objects.
		/// </summary>
		/// <param name="O"></param>
		/// <returns></returns>
		public abstract long GetSimilarObjectCount(T O);

		/// <summary>
		/// Returns the ids of the similar objects.
		/// </summary>
		/// <returns></returns>
		public abstract IEnumerable<long> LoadSimilarObjectIds(T O);

		#region same methods with loaded objects

		/// <summary>
		/// Lazy; each object is loaded only when enumerated, so the source must stay open until
		/// enumeration ends.
		/// </summary>
		public IEnumerable<T> LoadSimilarObjects(T O)
		{
			foreach (long id in this.LoadSimilarObjectIds(O))
			{
				T obj = this.LoadObject(id);
				// Overwrites whatever Id LoadObject set with the local id from the source.
				obj.Id = id;

				yield return obj;
			}
		}


		#endregion
		#endregion

		#region load ALL objects

		/// <summary>
		/// Returns the amount of all objects.
		/// </summary>
		/// <returns></returns>
		public abstract long GetObjectCount();

		/// <summary>
		/// Returns the object with the given local id.
		/// </summary>
		/// <param name="LocalId"></param>
		/// <returns></returns>
		public abstract T LoadObject(long LocalId);

		/// <summary>
		/// Returns true if the object is already present in the target database.
		/// </summary>
		/// <param name="LocalId"></param>
		/// <returns></returns>
		public abstract bool ObjectAlreadySaved(long LocalId);

		/// <summary>
		/// Returns the ids of all objects.
		/// </summary>
		/// <returns></returns>
		public abstract IEnumerable<long> LoadAllObjectIds();

		#region same methods with loaded objects

		/// <summary>
		/// Similar to LoadAllObjectIds, but returns the loaded objects. The Id-property of each
		/// loaded object is set to its local id.
		/// </summary>
		/// <returns></returns>
		public IEnumerable<T> LoadAllObjects()
		{
			foreach (long id in this.LoadAllObjectIds())
			{
				T obj = this.LoadObject(id);
				obj.Id = id;

				yield return obj;
			}
		}


		#endregion
		#endregion

		#region for determining whether this importer can import from its source

		/// <summary>
		/// Returns true if the data-source is available. If it isn't the application will exit
		/// when the user tries to import objects.
		/// </summary>
		public abstract bool SourceAvailable
		{ get; }

		#endregion

		/// <summary>
		/// No-op by default; importers needing a connection override both methods.
		/// </summary>
		public virtual void OpenSource()
		{ }

		public virtual void CloseSource()
		{ }
	}
}
