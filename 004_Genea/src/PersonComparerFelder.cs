/*
 * Nothing comes first, so a default-initialized value is Nothing.
 */
namespace Genea
{
	public enum PersonComparerFelder
	{
		Nothing,
		
		Name,
		DateOfBirth,
		DateOfBaptism,
		DateOfDeath,
		Age,
		Occupation,
		
		Gender,
		IsDeceased,
		Father,
		Mother,
		
		NumberOfChildren
	}
}
