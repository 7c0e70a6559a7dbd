/*
 * Checks that a new LibraryDef reports the name Core and the description its constructor sets.
 */
using NUnit.Framework;

namespace Core
{
    [TestFixture]
    public class LibraryTest
    {
        [Test]
        public void Execute()
        {
            // Create our object, and check its name and description
            LibraryDef def = new LibraryDef();

            Assertion.AssertEquals("Library Name", "Core", def.Name);
            Assertion.AssertEquals("Library Description", 
                                   "This library contains core functionality for ForgeExpress.", def.Description);
        }
    }
}
