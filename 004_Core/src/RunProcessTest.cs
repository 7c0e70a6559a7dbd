using System;
using NUnit.Framework;

namespace Core
{
    [TestFixture]
    public class RunProcessTest
    {
        [Test]
        public void Execute()
        {
            // Create our Logger and clear it
            Logger.GetInstance().Clear();

            // Create our object and set everything up
            RunProcess process = new RunProcess();
            // "true" exits 0 at once and writes nothing.
            process.SetParamValue("Filename", "true");
            process.SetParamValue("WaitForExit", "true");
            process.SetParamValue("LogExitCode", "true");
            process.SetParamValue("LogOutput", "true");


            // Execute our object, and log it
            process.Execute(Logger.GetInstance());

            // Check the fullcontents
            Assertion.AssertEquals("Log File Info", 
                "Starting Process: true\r\n  Exit Code: 0\r\n================================================\r\n        Output For: true\r\n\r\n================================================\r\n",
                Logger.GetInstance().FullContents);
        }

        [Test]
        [ExpectedException(typeof(ArgumentOutOfRangeException))]
        public void BadParameter()
        {
            // Create our object and set everything up
            RunProcess process = new RunProcess();
            // An unknown parameter name must throw.
            process.SetParamValue("Badparam", "This is a test");
        }
    }
}
