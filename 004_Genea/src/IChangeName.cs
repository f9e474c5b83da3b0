namespace Genea
{
	/// <summary>
	/// Interface that needs to be implemented by events
	/// that can provide a new name of an individual.
	/// </summary>
	public interface IChangeName
	{
		/// <summary>
		/// Gets the name the individual
		/// changed to.
		/// </summary>
		/// <param name="Individual">The individual whose name should be returned.</param>
		/// <returns>the new name</returns>
		IndividualName GetNewName(Individual Individual);
		
		/// <summary>
		/// Sets the Name the individual
		/// changed to.
		/// </summary>
		/// <param name="Individual">The individual whose name should be set.</param>
		/// <param name="IndividualName">the new name</param>
		void SetNewName(Individual Individual, IndividualName IndividualName);
		
		/// <summary>
		/// gets whether the name of this individual
		/// can be changed by this class.
		/// </summary>
		/// <param name="Individual">the individual to check.</param>
		/// <returns>whether the name of this individual
		/// can be changed by this class.</returns>
		bool CanChangeName(Individual Individual);
	}
}
