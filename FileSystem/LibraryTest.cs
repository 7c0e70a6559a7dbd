/*
 * Checks that LibraryDef reports FileSystem as its Name, which it inherits, along with the
 * description its constructor sets.
 */
using NUnit.Framework;

namespace FileSystem
{
	[TestFixture]
	public class LibraryTest
	{
		[Test]
		public void Execute()
		{
			LibraryDef library = new LibraryDef();
			Assertion.AssertEquals("Library Name", "FileSystem", library.Name);
			Assertion.AssertEquals("Library Description", "This library contains functionality to interact with the operating system file system", library.Description);
		}
	}
}
