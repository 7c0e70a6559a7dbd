/*
 * Declares a delegate that receives one boolean, named dirty.
 */
namespace Sytarix.Interface.UI
{
	public delegate void DirtyCallback(bool dirty);
}
