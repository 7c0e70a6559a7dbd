/*
 * Derives from _LibraryDef and, on construction, sets mDescription to a fixed text.
 */
using Sytarix.Interface;

namespace DotNet
{
	public class LibraryDef : _LibraryDef
	{
		public LibraryDef()
		{
            mDescription = "LIBRARY DESCRIPTION GOES HERE";
		}
	}
}
