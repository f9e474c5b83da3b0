namespace Genea
{
	/// <summary>
	/// Interface that needs to be implemented by events
	/// that can provide new parents of an individual.
	/// </summary>
	public interface IChangeParents
	{
		/// <summary>
		/// Gets the individuals new mother.
		/// </summary>
		Individual Mother {
			get;
			set;
		}
		
		/// <summary>
		/// Expected to be kept in step with Mother, as Funeral does for its participants.
		/// </summary>
		long MotherId {
			get;
			set;
		}
		
		/// <summary>
		/// Gets the individuals new father.
		/// </summary>
		Individual Father {
			get;
			set;
		}
		
		long FatherId {
			get;
			set;
		}
		
		/// <summary>
		/// Gets the individual whose parents are provided..
		/// </summary>
		Individual Individual {
			get;
			set;
		}
		
		/// <summary>
		/// Id counterpart of Individual; 0 is used by callers for a person not yet stored.
		/// </summary>
		long IndividualId {
			get;
			set;
		}
		
		/// <summary>
		/// gets whether the parents of this individual
		/// can be changed by this class.
		/// </summary>
		/// <param name="Individual">the individual to check.</param>
		/// <returns>whether the parents of this individual
		/// can be changed by this class.</returns>
		bool CanChangeParents(Individual Individual);
	}
}
