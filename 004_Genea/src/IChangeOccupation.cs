namespace Genea
{
	/// <summary>
	/// Interface that needs to be implemented by events
	/// that can provide a new occupation of an individual.
	/// </summary>
	public interface IChangeOccupation
	{
		/// <summary>
		/// Gets the occupation the individual
		/// changed to.
		/// </summary>
		/// <param name="Individual">The individual whose occupation should be returned.</param>
		/// <returns>the new occupation</returns>
		string GetNewOccupation(Individual Individual);
		
		/// <summary>
		/// Sets the occupation the individual changed to.
		/// </summary>
		/// <param name="Individual">The individual whose occupation should be set.</param>
		/// <param name="NewOccupation">the new occupation.</param>
		void SetNewOccupation(Individual Individual, string NewOccupation);
		
		/// <summary>
		/// gets whether the occupation of this individual
		/// can be changed by this class.
		/// </summary>
		/// <param name="Individual">the individual to check.</param>
		/// <returns>whether the occupation of this individual
		/// can be changed by this class.</returns>
		bool CanChangeOccupation(Individual Individual);
	}

}
