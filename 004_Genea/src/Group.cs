using System;
using System.Xml.Serialization;
using Genea.ImExport.Database;

namespace Genea
{
	[Table("groups")]
	public class Group : IImExportable<Group>
	{
		private long id;
		public long Id
		{
			get { return id; }
			set { id = value; }
		}

		private string name;
		[Column("name", "", false)]
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		private static readonly Group unknownGroup;
		/// <summary>
		/// An unknown group, representing the values of a group that is not known.
		/// </summary>
		public static Group UnknownGroup
		{
			get { return unknownGroup; }
		}

		public Group UnknownValue
		{
			get { return UnknownGroup; }
		}

		static Group()
		{
			unknownGroup = new Group();
		}

		public Group()
		{
			this.Name = "";
		}

		/// <summary>
		/// Unlike User.CopyTo, does not copy Id.
		/// </summary>
		public void CopyTo(Group Object)
		{
			Object.Name = this.Name;
		}

		#region overrided methods

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			Group g = obj as Group;
			if (g == null)
				return false;

			// Equality compares Id and Name, matching the fields used by GetHashCode.
			if (!this.Id.Equals(g.Id))
				return false;

			if (!this.Name.Equals(g.Name))
				return false;

			return true;
		}

		public override int GetHashCode()
		{
			return this.Id.GetHashCode() ^ (this.Name != null ? this.Name.GetHashCode() : 0);
		}
		#endregion
	}
}
