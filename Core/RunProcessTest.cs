using System;
using System.IO;
using System.Threading;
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

        /// <summary>
        /// A RunProcess for a shell script that waits for it and logs its output.
        /// </summary>
        private static RunProcess Script(string name, string script)
        {
            File.WriteAllText(name, script);
            Logger.GetInstance().Clear();
            RunProcess process = new RunProcess();
            process.SetParamValue("Filename", "sh");
            process.SetParamValue("Arguments", name);
            process.SetParamValue("WaitForExit", "true");
            process.SetParamValue("LogOutput", "true");
            return process;
        }

        /// <summary>
        /// A process that writes more than a pipe holds, to standard output and to standard error,
        /// runs to its end whether it is waited for or not.
        /// </summary>
        [Test, Timeout(30000)]
        public void LargeOutputDoesNotStopTheProcess()
        {
            RunProcess process = Script("large.sh", "head -c 300000 /dev/zero >&2\nhead -c 300000 /dev/zero | tr '\\000' o\necho\necho last line\ntouch large.done\n");
            process.Execute(Logger.GetInstance());
            StringAssert.Contains("\nlast line\n", Logger.GetInstance().FullContents);

            File.Delete("large.done");
            process.SetParamValue("WaitForExit", "false");
            process.Execute(Logger.GetInstance());
            for (int i = 0; i < 100 && !File.Exists("large.done"); i++)
                Thread.Sleep(100);
            Assert.IsTrue(File.Exists("large.done"), "the process that was not waited for did not end");
        }

        /// <summary>
        /// After the timeout the process runs on; the log has what it wrote so far and no exit code.
        /// </summary>
        [Test]
        public void TimeoutLeavesTheProcessRunning()
        {
            RunProcess process = Script("slow.sh", "echo early\nsleep 3\n");
            process.SetParamValue("Timeout", "1000");
            process.SetParamValue("LogExitCode", "true");
            process.Execute(Logger.GetInstance());
            StringAssert.Contains("Exit Code: none, still running\r\n", Logger.GetInstance().FullContents);
            StringAssert.Contains("early\n", Logger.GetInstance().FullContents);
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
