/*
 * Base for stored objects that carry an owning user, a group and a permission value; the user and
 * the group can each be read as a loaded object or as a bare id.
 */
using System.Xml.Serialization;
using Genea.ImExport.Database;

namespace Genea
{
	public abstract class OwnedObject<T>
	{
		private long userId;
		[XmlElement("UserId")]
		[Column("user_id", 0L, false)]
		public long UserId
		{
			get
			{
				// When a User object is loaded, its Id wins over the stored id.
				if (this.user != null)
					return this.user.Id;
				else
					return this.userId;
			}
			set
			{
				// Setting the current value keeps the loaded User; a different id drops it.
				// Example: after setting a User with Id 5, assigning UserId = 7 makes the getter
				// return 7.
				if (value == this.UserId)
					return;

				this.userId = value;
				this.user = null;
			}
		}

		private User user;

		/// <summary>
		/// Gets or sets the user
		/// </summary>
		[XmlIgnore]
		public User User
		{
			get
			{
				return this.user;
			}
			set
			{
				// A null value is stored as the shared UnknownUser.
				if (value == null)
					value = User.UnknownUser;
				this.user = value;
			}
		}

		private long groupId;
		[Column("group_id", 0L, false)]
		[XmlElement("GroupId")]
		public long GroupId
		{
			get
			{
				if (this.group != null)
					return this.group.Id;
				else
					return this.groupId;
			}
			set
			{
				// Follows the same rule as UserId, applied to the loaded Group.
				if (value == this.GroupId)
					return;

				this.groupId = value;
				this.group = null;
			}
		}

		private Group group;

		/// <summary>
		/// Gets or sets the group
		/// </summary>
		[XmlIgnore]
		public Group Group
		{
			get
			{
				return this.group;
			}
			set
			{
				if (value == null)
					value = Group.UnknownGroup;
				this.group = value;
			}
		}

		private int permissions;
		[Column("permissions", 0, false)]
		[XmlElement("Permissions")]
		public int Permissions
		{
			get
			{
				return this.permissions;
			}
			set
			{
				this.permissions = value;
			}
		}
	}
}
