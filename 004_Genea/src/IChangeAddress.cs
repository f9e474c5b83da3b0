namespace Genea
{
	/// <summary>
	/// Interface that needs to be implemented by events
	/// that can provide a new address of an individual.
	/// </summary>
	public interface IChangeAddress
	{
		/// <summary>
		/// Gets the adress the individual
		/// changed to.
		/// </summary>
		/// <param name="Individual">The individual whose address should be returned.</param>
		/// <returns>the new address</returns>
		string GetNewAddress(Individual Individual);
		
		/// <summary>
		/// Sets the address the individual
		/// changed to.
		/// </summary>
		/// <param name="Individual">The individual whose address should be set.</param>
		/// <param name="NewAddress">the new address</param>
		void SetNewAddress(Individual Individual, string NewAddress);
		
		/// <summary>
		/// gets whether the address of this individual
		/// can be changed by this class.
		/// </summary>
		/// <param name="Individual">the individual to check.</param>
		/// <returns>whether the address of this individual
		/// can be changed by this class.</returns>
		bool CanChangeAddress(Individual Individual);
	}
}
