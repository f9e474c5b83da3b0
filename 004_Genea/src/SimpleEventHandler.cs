/*
 * Generic event signature whose argument type must derive from EventArgs.
 */
using System;

namespace Genea
{
	public delegate void SimpleEventHandler<TSender, TArg>(TSender sender, TArg e) where TArg : EventArgs;
}
