/*
 * Checks that a build survives a save and a reload. One test builds every part in code and saves
 * it, another reloads that file and compares fields, and a third loads a hand-written file, adds a
 * rollback step and saves it back. All of them write files in the working folder.
 */
using System;

using NUnit;
using NUnit.Framework;

namespace Sytarix.Data.Tests
{
	/// <summary>
	/// The second test reads back the file the first one writes in the working folder.
	/// </summary>
	[TestFixture]
	public class BuildTest
	{
		[Test]
		public void CreateBuildFromScratch()
		{
			Build b = new Build();
			b.Version.Major = 1;
			b.Version.Minor = 6;
			b.Version.Revision = 5;
			b.Version.Build = 122;
			b.Version.AutoIncrement = true;
			b.Version.IncrementField = VersionField.Build;
			b.Version.Timing = IncrementTiming.Before;
			
			b.Variables.Add("varname1", "varvalue1");
			b.Variables.Add("varname2", "varvalue2");
			
			Instruction i = new Instruction();
			i.Command = "Utils.Lookup";
			i.DisplayName = "looking something up";
			i.IgnoreFail = false;
			i.Parameters.Add("thing1", "value1");
			b.BuildInstructions.Add(i);
			
			Instruction r = new Instruction();
			r.Command = "This.Rollback";
			r.DisplayName = "doing something else";
			r.Parameters.Add("thing2", "value2");
			b.RollbackInstructions.Add(r);
			
			Instruction c = new Instruction();
			c.Command = "Environment.DeleteTempDir";
			c.DisplayName = "cleaning something up";
			b.CleanupInstructions.Add(c);
			
			// Writes the file that CreateBuildFromFile reads back.
			b.Save("testunit.xml");
		}
		
		[Test]
		public void CreateBuildFromFile()
		{
			// Calling the first test here writes testunit.xml, so this test does not depend on the
			// order in which tests run.
			CreateBuildFromScratch();
			Build b = new Build("testunit.xml");
			
			// Only the four version numbers are compared; AutoIncrement, IncrementField and Timing
			// are not checked after the reload.
			Assertion.AssertEquals(1, b.Version.Major);
			Assertion.AssertEquals(6, b.Version.Minor);
			Assertion.AssertEquals(5, b.Version.Revision);
			Assertion.AssertEquals(122, b.Version.Build);
			
			Assertion.AssertEquals("varvalue1", b.Variables["varname1"]);
			Assertion.AssertEquals("varvalue2", b.Variables["varname2"]);
			
			// Each list holds one step, so index 0 reads it; if a list came back empty, index 0
			// would give null.
			Assertion.AssertEquals("Utils.Lookup", b.BuildInstructions[0].Command);
			Assertion.AssertEquals("This.Rollback", b.RollbackInstructions[0].Command);
			Assertion.AssertEquals("Environment.DeleteTempDir", b.CleanupInstructions[0].Command);
		}

		/// <summary>
		/// A rollback step added to a build whose file had none is saved as rollback; variables and
		/// parameters are saved in the order of the file.
		/// </summary>
		[Test]
		public void SavedBuildKeepsItsListsAndOrder()
		{
			string variables = "<variables><variable name=\"ZETA\" value=\"z\" /><variable name=\"ALPHA\" value=\"a\" />" +
				"<variable name=\"MID\" value=\"m\" /></variables>";
			string parameters = "<parameters><parameter name=\"ZETA\" value=\"z\" /><parameter name=\"ALPHA\" value=\"a\" />" +
				"<parameter name=\"MID\" value=\"m\" /></parameters>";
			// The file has no rollback element and the instruction has no ignorefail attribute.
			// Loading therefore gives an empty rollback list named instructions and a step whose
			// IgnoreFail is true.
			System.IO.File.WriteAllText("norollback.xml", "<build>" + variables + "<instructions><instruction displayname=\"step\" " +
				"lib=\"Core\" cmd=\"WriteToLog\">" + parameters + "</instruction></instructions></build>");
			Build b = new Build("norollback.xml");
			b.RollbackInstructions.Add(new Instruction("undo"));
			// Save() writes back to norollback.xml, the name the build was loaded from.
			b.Save();

			Build saved = new Build("norollback.xml");
			Assertion.AssertEquals("step", saved.BuildInstructions[0].DisplayName);
			Assertion.AssertEquals("undo", saved.RollbackInstructions[0].DisplayName);
			// ZETA, ALPHA and MID are not in alphabetical order, so an exact string match shows
			// that the file's order is kept rather than sorted.
			Assertion.AssertEquals(variables, saved.Variables.ToString());
			Assertion.AssertEquals(parameters, saved.BuildInstructions[0].Parameters.ToString());
		}
	}
}
