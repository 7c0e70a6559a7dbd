using System;
using NUnit.Framework;

namespace Core
{
    /// <summary>
    /// Tests the WriteToLog command, despite the file name.
    /// </summary>
    [TestFixture]
    public class WriteToLogTest
    {
        [Test]
        public void Execute()
        {
            // Create our Logger and clear it
            Logger.GetInstance().Clear();

            // Create our object and set everything up
            WriteToLog file = new WriteToLog();
            // With InsertNewLine true, WriteLine appends "\r\n", which is why the expected text
            // ends with it.
            file.SetParamValue("DataValue", "This is a test");
            file.SetParamValue("InsertNewLine", "true");

            // Execute our object, and log it
            file.Execute(Logger.GetInstance());

            // Check the last written line
            Assertion.AssertEquals("Log File Info", "This is a test\r\n", Logger.GetInstance().LastWritten);
        }
        [Test]
        [ExpectedException(typeof(ArgumentOutOfRangeException))]
        public void BadParameter()
        {
            // Create our object and set everything up
            WriteToLog file = new WriteToLog();
            // An unknown parameter name must throw.
            file.SetParamValue("Badparam", "This is a test");
        }
    }
}
