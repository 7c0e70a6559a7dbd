using System;
using System.Collections;
using System.IO;
using System.Text;
using NUnit.Framework;
using Sytarix.Tests;

using Sytarix.Data;
using Sytarix.Interface;
using Sytarix.Macro;

namespace Sytarix.BuildExec.Tests
{
	/// <summary>
	/// Runs build files through BuildExecutor with the libraries loaded as the console start loads
	/// them, a macro library included.
	/// </summary>
	[TestFixture]
	public class BuildRunTest
	{
		/// <summary>
		/// Loaded once in the fixture setup and shared by every test.
		/// </summary>
		private Hashtable mLibraries;

		[TestFixtureSetUp]
		public void LoadLibraries()
		{
			string appPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
			// Stamp creates %Target% holding "stamp @VERSION@" and then waits at most 1 for
			// %Wait%; its rollback and cleanup only write to the log. Greet passes "%Who% in
			// %Colour%" to the Extra library's Hello command. Colour is a CustomParamDef whose
			// editor type comes from Extra.
			File.WriteAllText(appPath + "TestMacros.vmf", "<library name=\"TestMacros\" description=\"d\">" +
				"<command name=\"Stamp\" description=\"d\"><paramdefs>" +
				"<paramdef name=\"Target\" description=\"d\" type=\"FileParamDef\" default=\"\" category=\"\" />" +
				"<paramdef name=\"Wait\" description=\"d\" type=\"TextParamDef\" default=\"\" category=\"\" /></paramdefs>" +
				"<instructions>" + Step("FileSystem", "CreateFile", "Filename", "%Target%", "InitData", "stamp @VERSION@") +
				Step("FileSystem", "WaitForFile", "Filename", "%Wait%", "Timeout", "1") + "</instructions>" +
				"<rollback>" + Step("Core", "WriteToLog", "DataValue", "macro rollback %Target%", "InsertNewLine", "true") + "</rollback>" +
				"<cleanup>" + Step("Core", "WriteToLog", "DataValue", "macro cleanup", "InsertNewLine", "true") + "</cleanup>" +
				"</command><command name=\"Greet\" description=\"d\"><paramdefs>" +
				"<paramdef name=\"Who\" description=\"d\" type=\"TextParamDef\" default=\"\" category=\"\" />" +
				"<paramdef name=\"Colour\" description=\"d\" type=\"CustomParamDef\" default=\"\" category=\"\" library=\"Extra\" editor=\"Extra.Colour\" />" +
				"</paramdefs><instructions>" + Step("Extra", "Hello", "Who", "%Who% in %Colour%", "Note", "") +
				"</instructions><rollback /><cleanup /></command></library>");
			// The libraries are enabled before LoadLibraries runs, which picks up only enabled
			// entries.
			TestLibrary.Compile();
			TestLibrary.Enable("Extra.dll");
			TestLibrary.Enable("TestMacros.vmf");
			mLibraries = BuildExecStart.LoadLibraries();
			MacroExecutor.Libraries = mLibraries;
		}

		private static string Step(string lib, string cmd, string name1, string value1, string name2, string value2)
		{
			// The shorter overload writes ignorefail="false", so a failure in that step stops the
			// build.
			return Step(lib, cmd, "false", name1, value1, name2, value2);
		}

		private static string Step(string lib, string cmd, string ignoreFail, string name1, string value1, string name2, string value2)
		{
			// Values are pasted into the attributes as they are, so they must not contain a quote,
			// < or &.
			return "<instruction displayname=\"" + cmd + "\" lib=\"" + lib + "\" cmd=\"" + cmd + "\" ignorefail=\"" + ignoreFail + "\">" +
				"<parameters><parameter name=\"" + name1 + "\" value=\"" + value1 + "\" />" +
				"<parameter name=\"" + name2 + "\" value=\"" + value2 + "\" /></parameters></instruction>";
		}

		private static string Log(string text)
		{
			return Step("Core", "WriteToLog", "DataValue", text, "InsertNewLine", "true");
		}

		/// <summary>
		/// The version fields are major 1, minor 2, revision 3, build 4, and the increment bumps
		/// build at the given time. MacroExecutor.Version is assigned before the run, as Main does.
		/// </summary>
		private string Run(string file, string when, string instructions, string rollback, string cleanup)
		{
			File.WriteAllText(file, "<build><variables><variable name=\"NAME\" value=\"demo\" /></variables>" +
				"<version><current major=\"1\" minor=\"2\" revision=\"3\" build=\"4\" />" +
				"<increment enabled=\"true\" field=\"build\" when=\"" + when + "\" /></version>" +
				"<instructions>" + instructions + "</instructions><rollback>" + rollback + "</rollback>" +
				"<cleanup>" + cleanup + "</cleanup></build>");
			Build build = new Build(file);
			MacroExecutor.Version = build.Version;
			TestLog writer = new TestLog();
			new BuildExecutor(build, mLibraries).ExecuteBuild(writer);
			return writer.ToString();
		}

		[Test]
		public void VariablesAndVersionBumpedBeforeBuild()
		{
			string log = Run("before.xml", "before",
				Log("%NAME% @VERSION@ @VMAJOR@ @VMINOR@ @VREVISION@ @VBUILD@ @BUILDFILE@ @DATE@") + Log("[@OUTPUT@]"), "", "");

			StringAssert.Contains("demo 1.2.5.3 1 2 3 5 before.xml " + DateTime.Now.ToString("MM/dd/yyyy") + "\n", log);
			// @OUTPUT@ expands to the log written so far, which begins with the step's display
			// line ending in \r\n.
			StringAssert.Contains("[   WriteToLog\r\ndemo 1.2.5.3", log);
			// The bumped build number, 5, is saved back into the build file.
			Assert.AreEqual(5, new Build("before.xml").Version.Build, "saved version");
		}

		[Test]
		public void VersionBumpedAfterBuild()
		{
			string log = Run("after.xml", "after", Log("during @VERSION@"), "", Log("cleanup @VERSION@"));

			StringAssert.Contains("during 1.2.4.3\n", log);
			StringAssert.Contains("cleanup 1.2.4.3\n", log);
			Assert.AreEqual(5, new Build("after.xml").Version.Build, "saved version");
		}

		[Test]
		public void FailedStepRunsRollbackAndCleanup()
		{
			// Neither file exists and each wait times out after 1. The first failure is ignored
			// and logging goes on. The second is not ignored, so the build stops before "skipped"
			// and runs rollback and then cleanup.
			string log = Run("fail.xml", "after",
				Step("FileSystem", "WaitForFile", "true", "Filename", "none1.txt", "Timeout", "1") + Log("went on") +
				Step("FileSystem", "WaitForFile", "Filename", "none2.txt", "Timeout", "1") + Log("skipped"),
				Log("rolled back"), Log("cleaned up"));

			StringAssert.Contains("Continue Processing...\n   WriteToLog\nwent on\n", log);
			Assert.IsFalse(log.IndexOf("skipped") >= 0, "step after the failure ran");
			StringAssert.Contains("rolled back\nROLLBACK instructions complete", log);
			StringAssert.Contains("cleaned up\n", log);
		}

		[Test]
		public void MacroCommandRunsWithItsParameters()
		{
			File.WriteAllText("there.txt", "");
			string log = Run("macro.xml", "after",
				Step("TestMacros", "Stamp", "Target", "stamp.txt", "Wait", "there.txt"), "", "");

			Assert.AreEqual("stamp 1.2.4.3", File.ReadAllText("stamp.txt"));
			StringAssert.Contains("macro cleanup\n", log);
			Assert.IsFalse(log.IndexOf("macro rollback") >= 0, "macro rollback ran");
		}

		/// <summary>
		/// A library that also exports an interface, an abstract class and a class without a
		/// parameterless constructor gives its command to steps and its editor to macro parameters.
		/// </summary>
		[Test]
		public void LibraryWithTypesThatAreNoCommandsStillLoads()
		{
			// The value "blue" reaches Hello through the %Colour% substitution.
			string log = Run("extra.xml", "after", Step("TestMacros", "Greet", "Who", "macro", "Colour", "blue"), "", "");

			StringAssert.Contains("Hello, macro in blue\n", log);
		}

		[Test]
		public void FailedMacroRunsMacroRollbackThenBuildRollback()
		{
			string log = Run("macrofail.xml", "after",
				Step("TestMacros", "Stamp", "Target", "stamp2.txt", "Wait", "never.txt"), Log("build rollback"), "");

			// never.txt does not exist, so the macro fails. Its own rollback and cleanup must both
			// come before the build's rollback.
			int macroRollback = log.IndexOf("macro rollback stamp2.txt");
			int macroCleanup = log.IndexOf("macro cleanup");
			int buildRollback = log.IndexOf("build rollback");
			Assert.IsTrue(macroRollback >= 0 && macroRollback < macroCleanup && macroCleanup < buildRollback, log);
		}
	}
}
