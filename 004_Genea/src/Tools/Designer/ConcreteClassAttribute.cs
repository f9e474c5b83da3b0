using System;

namespace Genea.Tools.Designer
{
	/// <summary>
	/// This attribute can be used to specifically set the concrete type for
	/// the given abstrct class. When a topmost control is designed, the Control
	/// with the concrete type is created and shown instead of the abstract one.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ConcreteClassAttribute : Attribute
	{
		private Type concreteType;

		/// <summary>
		/// The constructor.
		/// </summary>
		public ConcreteClassAttribute(Type ConcreteType)
		{
			concreteType = ConcreteType;
		}

		/// <summary>
		/// The concrete Type which should be shown in the designer view.
		/// </summary>
		public Type ConcreteType
		{
			get { return concreteType; }
		}

		/// <summary>
		/// Usual custom attribute implementation
		/// </summary>
		public override object TypeId
		{
			// A constant TypeId makes all instances of this attribute count as one type identity,
			// so only one is kept per class.
			get { return "ConcreteClass"; }
		}
	}
}
