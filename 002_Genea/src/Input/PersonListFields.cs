namespace Genea.Input
{
	/// <summary>
	/// Columns selectable for the person list. Values are numbered from 0 in declaration order.
	/// Inserting or reordering members renumbers all the ones that follow, which matters wherever
	/// these values are stored or compared as integers.
	/// </summary>
	public enum PersonListFields
	{
		/// <summary>	An enum with a value of Id.	</summary>
		Id,

		/// <summary>
		/// Current name of the person (full name).
		/// </summary>
		Name,

		/// <summary>
		/// First name of the person.
		/// </summary>
		FirstName,

		/// <summary>
		/// Last name of the person at his birth.
		/// </summary>
		LastName,

		/// <summary>	An enum with a value of Age.	</summary>
		Age,

		/// <summary>	An enum with a value of AgeDeadOnly.	</summary>
		AgeDeadOnly,

		/// <summary>	An enum with a value of Gender.	</summary>
		Gender,

		/// <summary>	An enum with a value of Address.	</summary>
		Address,

		/// <summary>	An enum with a value of AddressOfBirth.	</summary>
		AddressOfBirth,

		/// <summary>	An enum with a value of DateOfBirth.	</summary>
		DateOfBirth,

		/// <summary>	An enum with a value of DateOfBaptism.	</summary>
		DateOfBaptism,

		/// <summary>	An enum with a value of DateOfDeath.	</summary>
		DateOfDeath,

		/// <summary>	An enum with a value of Father.	</summary>
		Father,

		/// <summary>	An enum with a value of Mother.	</summary>
		Mother,

		/// <summary>	An enum with a value of NumberOfChildren.	</summary>
		NumberOfChildren,

		/// <summary>	An enum with a value of NumberOfSiblings.	</summary>
		NumberOfSiblings,

		/// <summary>	An enum with a value of NumberOfHalfSiblings.	</summary>
		NumberOfHalfSiblings,

		/// <summary>	An enum with a value of Occupation.	</summary>
		Occupation,
	}
}
