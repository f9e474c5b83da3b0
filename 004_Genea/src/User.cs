/*
 * Represents a stored user identified by Id and Name, with one shared instance for an unknown
 * user.
 */
using System;
using System.Xml.Serialization;
using Genea.ImExport.Database;

namespace Genea
{
	[Table("users")]
	public class User : IImExportable<User>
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

		/// <summary>
		/// Created once in the static constructor, so UnknownUser and every UnknownValue return the
		/// same instance, with Id 0 and an empty Name unless it is changed.
		/// </summary>
		private static readonly User unknownUser;
		/// <summary>
		/// An unknown user, representing the values of an unknown user.
		/// </summary>
		public static User UnknownUser
		{
			get { return unknownUser; }
		}

		public User UnknownValue
		{
			get { return UnknownUser; }
		}

		static User()
		{
			unknownUser = new User();
		}

		public User()
		{
			this.Name = "";
		}


		public void CopyTo(User Object)
		{
			// Copies the Id as well as the Name.
			Object.Id = this.Id;
			Object.Name = this.Name;
		}

		#region overrided methods

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			User g = obj as User;
			if (g == null)
				return false;

			if (!this.Id.Equals(g.Id))
				return false;

			if (!this.Name.Equals(g.Name))
				return false;

			return true;
		}

		public override int GetHashCode()
		{
			// Combines the same two fields that Equals compares, so equal users hash alike; a null
			// Name contributes 0.
			return Id.GetHashCode() ^ (Name == null ? 0 : Name.GetHashCode());
		}
		#endregion
	}
}
