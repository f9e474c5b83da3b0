using System;

namespace Genea
{
	public interface IImExportable<T>
	{
		/// <summary>
		/// Gets/Sets the local id of the object.
		/// </summary>
		long Id {
			get;
			set;
		}
		
		T UnknownValue {
			get;
		}
		
		void CopyTo(T Object);
	}
}
