/*
 * Callback signature mapping one value of T to an int.
 */
namespace Genea.Tools
{
	public delegate int IntAction<T>(T Val);
}
