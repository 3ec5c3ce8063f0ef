/*
 * Declares a delegate type for callbacks that take no arguments and return nothing.
 */
namespace MelsaVo
{
	public delegate void VoidDelegate();
}
