using System;

namespace Genea
{
    /// <summary>
    /// EventArgs for an simple Event
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class SimpleEventArgs<T> : EventArgs
    {
        T obj;

        public SimpleEventArgs(T Obj)
        {
            obj = Obj;
        }

        public T Object
        {
            get { return obj; }
            set { obj = value; }
        }
    }
}
