/*
 * Supplies the library description; mDescription comes from the base _LibraryDef.
 */
using Sytarix.Interface;

namespace FileSystem
{
	public class LibraryDef : _LibraryDef
	{
		public LibraryDef()
		{
			mDescription = "This library contains functionality to interact with the operating system file system";
		}
	}
}
