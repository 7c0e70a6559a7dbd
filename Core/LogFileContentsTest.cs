using System;
using NUnit.Framework;

namespace Core
{
    [TestFixture]
    public class LogFileContentsTest
    {
        /// <summary>
        /// Writes a real file in the working folder.
        /// </summary>
        [Test]
        public void Execute()
        {
            // Create our Logger and clear it
            Logger.GetInstance().Clear();

            // Write our test file contents
            FileUtils.WriteFile("temp.txt", "this is a test file");


            // Create our object and set everything up
            LogFileContents file = new LogFileContents();
            // The parameters are set in an order unlike the log order, showing the output order
            // comes from Execute.
            file.SetParamValue("Filename", "temp.txt");
            file.SetParamValue("Footer", "FOOTERFOOTER");
            file.SetParamValue("Header", "HEADERHEADER");

            // Execute our object, and log it
            file.Execute(Logger.GetInstance());

            // Check the fullcontents
            Assertion.AssertEquals("Log File Info", "HEADERHEADER\r\nthis is a test file\r\nFOOTERFOOTER\r\n", Logger.GetInstance().FullContents);
        }

        [Test]
        [ExpectedException(typeof(ArgumentOutOfRangeException))]
        public void BadParameter()
        {
            // Create our object and set everything up
            LogFileContents file = new LogFileContents();
            // An unknown parameter name must throw.
            file.SetParamValue("Badparam", "This is a test");
        }
    }
}
