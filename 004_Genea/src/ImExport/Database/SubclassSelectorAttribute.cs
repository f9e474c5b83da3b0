/*
 * Class-level attribute that creates and holds a SubclassSelector instance for the type it is
 * given.
 */
using System;

namespace Genea.ImExport.Database
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	class SubclassSelectorAttribute : Attribute
	{
		private readonly SubclassSelector selector;

		public SubclassSelectorAttribute(Type T)
		{
			// Reflection calls the parameterless constructor; if T is not a SubclassSelector, the
			// as cast leaves selector null.
			this.selector = T.GetConstructor(new Type[] {}).Invoke(new object[] {}) as SubclassSelector;
		}

		public SubclassSelector Selector
		{
			get
			{
				return this.selector;
			}
		}

		public override object TypeId
		{
			get
			{
				return base.TypeId;
			}
		}
	}
}
