/*
 * Callback signature with no parameters and no return value.
 */
namespace Genea.Tools
{
	public delegate void EmptyEventHandler();
}
