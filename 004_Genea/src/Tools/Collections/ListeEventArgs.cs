/*
 * Event data holding one object of type T, fixed at construction.
 */
using System;

namespace Genea.Tools.Collections {
public class ListeEventArgs<T> : EventArgs {
	private T obj;

	public ListeEventArgs(T Objekt) {
		obj = Objekt;
	}

	public T Objekt {
		get {
			return obj;
		}
	}
}
}
