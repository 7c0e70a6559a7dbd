/*
 * Runs VSBuild with parameters set through SetParamValue and checks that a present solution logs
 * success, a missing one throws with the failure in the log, and a slow IDE times out.
 */
using System;
using System.Diagnostics;
using System.IO;
using NUnit.Framework;
using Sytarix.Interface;
using Sytarix.Tests;

namespace VStudio.Tests
{
	/// <summary>
	/// Builds through the devenv stand-in of stubs/, which the test run puts on PATH.
	/// </summary>
	[TestFixture]
	public class VSBuildTest
	{
		private static VSBuild Command(string ide, string solution, string timeout)
		{
			VSBuild build = new VSBuild();
			build.SetParamValue("IDEPath", ide);
			build.SetParamValue("ConfigName", "Release");
			build.SetParamValue("OutputFile", "vsbuild.log");
			build.SetParamValue("SolutionFile", solution);
			build.SetParamValue("BuildTimeout", timeout);
			return build;
		}

		/// <summary>
		/// Gives the message of the CommandFailedException that Execute throws; the null return
		/// after Assert.Fail is never reached, since Assert.Fail throws.
		/// </summary>
		private static string Failure(VSBuild build, TestLog log)
		{
			try
			{
				build.Execute(log);
			}
			catch (CommandFailedException e)
			{
				return e.Message;
			}
			Assert.Fail("no CommandFailedException");
			return null;
		}

		[Test]
		public void ExistingSolutionBuilds()
		{
			File.WriteAllText("app.sln", "");
			Command("devenv", "app.sln", "30").Execute(new TestLog());
			StringAssert.Contains("Build: 1 succeeded, 0 failed", File.ReadAllText("vsbuild.log"));
		}

		[Test]
		public void FailedBuildFailsTheStepWithTheLog()
		{
			TestLog log = new TestLog();
			StringAssert.Contains("Build Failed", Failure(Command("devenv", "missing.sln", "0"), log));
			StringAssert.Contains("0 succeeded, 1 failed", log.ToString());
		}

		[Test]
		public void BuildPastItsTimeoutFails()
		{
			// The script sleeps 5 seconds against a 1-second timeout; chmod makes it executable so
			// it can be started as the IDE by its full path.
			File.WriteAllText("slow-devenv", "#!/bin/sh\nsleep 5\n");
			Process.Start("chmod", "+x slow-devenv").WaitForExit();
			StringAssert.Contains("Timed Out", Failure(Command(Path.GetFullPath("slow-devenv"), "app.sln", "1"), new TestLog()));
		}
	}
}
