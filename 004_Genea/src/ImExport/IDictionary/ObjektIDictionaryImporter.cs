/*
 * Serves objects of one type from an in-memory dictionary keyed by id, through the same importer
 * contract as other importers. Lookups by id hand out clones of the stored objects. Similarity
 * searches take the template's column values from DatabaseMetadataReader and test each stored
 * object against them by reflection in isSimilar.
 */
using System.Collections;
using System.Diagnostics;
using Genea.ImExport;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Genea.ImExport.Database;
using Genea.ImExport.Database.Switch;

namespace Genea.ImExport.IDictionary {
	public class ObjektIDictionaryImporter<T> : ObjectImporter<T>
  		where T : class, IImExportable<T>, ICloneable {

		/// <summary>
		/// Shared with the caller, not copied: entries added or removed there are seen by every
		/// later call.
		/// </summary>
		protected readonly IDictionary<long, T> objects;
		
		public ObjektIDictionaryImporter(IDictionary<long, T> Objects) {
			objects = Objects;
		}
		
		public override long GetSimilarObjectCount(T O) {
			Trace.WriteLine(string.Format(LogMessages.DictionaryImporterGetSimilarObjectCount, typeof(T)), TraceCategories.ImExport);
			int count = 0;
			List<FieldDescriptor> fields = DatabaseMetadataReader.BuildColumnValueDictionary<T>(O);
			foreach (KeyValuePair<long, T> pair in objects) {
				if (isSimilar(fields, pair.Value)) {
					// Checked only for matching objects: a stored object whose Id differs from its
					// key makes the count fail with InternalException instead of being counted.
					if (pair.Key != pair.Value.Id) {
						throw new InternalException("the object's Id and key mustn't be different");
					}
					count++;
				}
			}
			return count;
		}
		
		/// <summary>
		/// Iterator: the template's fields are read when enumeration starts, and the ids yielded
		/// are the objects' own Ids, not the dictionary keys.
		/// </summary>
		public override IEnumerable<long> LoadSimilarObjectIds(T Object) {
			List<FieldDescriptor> fields = DatabaseMetadataReader.BuildColumnValueDictionary<T>(Object);
			foreach (KeyValuePair<long, T> pair in objects) {
				if (isSimilar(fields, pair.Value)) { yield return pair.Value.Id; }
			}
		}
		
		/// <summary>
		/// Compares as the database does: only the template's columns that are set to something
		/// other than their default (Fields) count. Names and lists match when they contain the
		/// template's parts (for names without the last one, the display name).
		/// </summary>
		private static bool isSimilar(List<FieldDescriptor> Fields, T Object) {
			// Columns come from the object's runtime type, so a field whose column that type lacks
			// makes the object dissimilar.
			Dictionary<string, PropertyInfo> columns = DatabaseMetadataReader.GetColumns(Object.GetType());
			foreach (FieldDescriptor field in Fields) {
				if (!columns.ContainsKey(field.ColumnName)) { return false; }
				object value = columns[field.ColumnName].GetValue(Object, null);
				if (field.ComparisonType == ComparisonType.Equals) {
					if (!field.Value.Equals(value)) { return false; }
					continue;
				}
				// Example: a Name field with value "a|b|c" splits into 3 parts, count becomes 2,
				// and the object matches only if its column text contains "a" and "b", ignoring
				// case. A single part is always checked; a value with no non-empty parts checks
				// nothing and matches; a null column value is tested as "".
				string[] parts = field.Value.ToString().Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
				int count = field.ComparisonType == ComparisonType.Name && parts.Length > 1 ? parts.Length - 1 : parts.Length;
				if (!parts.Take(count).All(part => (value ?? "").ToString().IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0)) { return false; }
			}
			return true;
		}
		
		public override long GetObjectCount() {
			Trace.WriteLine(string.Format(LogMessages.DictionaryImporterGetObjectCount, typeof(T)), TraceCategories.ImExport);
			return objects.Count;
		}
		
		public override T LoadObject(long LocalId) {
			Trace.WriteLine(string.Format(LogMessages.DictionaryImporterLoadObject, LocalId, typeof(T)), TraceCategories.ImExport);
			// Id 0 is rejected outright; an unknown nonzero id returns null.
			if (LocalId == 0) {
				throw new InternalException("can't load object with id 0");
			}
			if (objects.ContainsKey(LocalId)) {
				T Ret = objects[LocalId];
				// A clone is returned, so callers can change the result without altering the
				// stored object.
				return Ret.Clone() as T;
			} else return default(T);
		}
		
		public override IEnumerable<long> LoadAllObjectIds() {
			Trace.WriteLine(string.Format(LogMessages.DictionaryImporterGetAllObjectIds, typeof(T)), TraceCategories.ImExport);
			// Returns the dictionary's Keys collection itself rather than a snapshot.
			return objects.Keys;
		}
		
		public override bool ObjectAlreadySaved(long LocalId) {
			return objects.ContainsKey(LocalId);
		}
		
		public override bool SourceAvailable {
			// False only when the importer was built with a null dictionary.
			get { return (objects != null); }
		}
		
		public override bool Equals(object obj) {
			if (obj == null) { throw new ArgumentNullException(); }
			ObjektIDictionaryImporter<T>  converter = obj as ObjektIDictionaryImporter<T>;
			if (converter == null) { return false; }
			if (!base.Equals(obj)) { return false; }
			// Two importers are equal only when they wrap the very same dictionary instance.
			if (objects != converter.objects) { return false; }
			return true;
		}
		
		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}
}
