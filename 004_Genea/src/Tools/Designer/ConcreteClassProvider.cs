/*
 * Substitutes the type named in a ConcreteClassAttribute for the requested type when
 * TypeDescriptor reflects over or creates an instance of it, and otherwise delegates to the
 * default type description provider for Form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Genea.Tools.Designer
{
  public class ConcreteClassProvider : TypeDescriptionProvider
  {
    public ConcreteClassProvider()
      : base(TypeDescriptor.GetProvider(typeof(Form)))
    {} 

    public override Type GetReflectionType(Type objectType, object instance)
    {

      // Attributes are looked up with inheritance, and only the first ConcreteClassAttribute
      // counts; without one, the type passes through unchanged.
      ConcreteClassAttribute[] myAttributes = objectType.GetCustomAttributes(typeof(ConcreteClassAttribute), true) as ConcreteClassAttribute[];
      if (myAttributes.Length > 0)
      {
        Type NewType = myAttributes[0].ConcreteType;
        return base.GetReflectionType(NewType, instance);
      }
      return base.GetReflectionType(objectType, instance);
    }

    public override object CreateInstance(IServiceProvider provider, Type objectType, Type[] argTypes, object[] args)
    {
      ConcreteClassAttribute[] myAttributes = objectType.GetCustomAttributes(typeof(ConcreteClassAttribute), true) as ConcreteClassAttribute[];
      if (myAttributes.Length > 0)
      {
        Type NewType = myAttributes[0].ConcreteType;
        objectType = NewType;
      }
      return base.CreateInstance(provider, objectType, argTypes, args);
    }  
  }
}
