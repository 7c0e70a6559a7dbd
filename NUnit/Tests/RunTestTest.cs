/*
 * Before any test runs, the fixture setup compiles Sample.dll from source written on the spot and
 * writes a small XSL stylesheet. Command then builds a RunTest that points at nunit-console, that
 * assembly, and one fixture. The passing test checks both the transformed log and the XML result
 * file; the failing test checks the message of the thrown exception.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using NUnit.Framework;
using Sytarix.Interface;
using Sytarix.Tests;

namespace NUnit.Tests
{
	/// <summary>
	/// Runs Debian's nunit-console on a small test assembly made here, with one passing and one
	/// failing fixture.
	/// </summary>
	[TestFixture]
	public class RunTestTest
	{
		[TestFixtureSetUp]
		public void MakeTestAssembly()
		{
			File.WriteAllText("Sample.cs", "using NUnit.Framework;\n" +
				"[TestFixture] public class Passing { [Test] public void Ok() { } }\n" +
				"[TestFixture] public class Failing { [Test] public void Bad() { Assert.Fail(\"broken\"); } }\n");
			// The sample references the same NUnit framework assembly that this test has loaded,
			// found through the location of Assert's assembly.
			CompilerParameters parameters = new CompilerParameters(new string[] { typeof(Assert).Assembly.Location }, "Sample.dll");
			CompilerResults results = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromFile(parameters, "Sample.cs");
			Assert.IsFalse(results.Errors.HasErrors);
			// The stylesheet reduces the whole result document to "RUN " followed by the
			// test-results total. The passing fixture has one test, so the log should read exactly
			// "RUN 1".
			File.WriteAllText("summary.xsl", "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\">" +
				"<xsl:output method=\"text\"/><xsl:template match=\"/test-results\">RUN <xsl:value-of select=\"@total\"/>" +
				"</xsl:template></xsl:stylesheet>");
		}

		private static RunTest Command(string fixture)
		{
			RunTest command = new RunTest();
			command.SetParamValue("NUnitConsoleFileLoc", "/usr/bin/nunit-console");
			command.SetParamValue("AssemblyFilename", "Sample.dll");
			command.SetParamValue("Fixture", fixture);
			return command;
		}

		[Test]
		public void PassingFixtureEndsWellWithItsResultAndTransform()
		{
			RunTest command = Command("Passing");
			command.SetParamValue("OutputFilename", "passing.xml");
			command.SetParamValue("TransformFilename", "summary.xsl");
			TestLog log = new TestLog();
			command.Execute(log);

			// AreEqual rather than Contains: the transform's output must be the only thing this
			// run logs.
			Assert.AreEqual("RUN 1", log.ToString());
			StringAssert.Contains("name=\"Passing\"", File.ReadAllText("passing.xml"));
		}

		[Test]
		public void FailingFixtureFailsTheStepWithTheOutput()
		{
			try
			{
				// The failing fixture's Assert.Fail text, "broken", must come through in the
				// exception message.
				Command("Failing").Execute(new TestLog());
				Assert.Fail("no CommandFailedException");
			}
			catch (CommandFailedException e)
			{
				StringAssert.Contains("broken", e.Message);
			}
		}
	}
}
