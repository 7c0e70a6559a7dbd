/*
 * Creates a two-level folder, runs DeleteDir on its top, and checks that the whole tree is gone. A
 * second test checks that an unknown parameter is rejected.
 */
using System;
using NUnit.Framework;
using System.IO;
using FileSystem;

namespace FileSystem
{
	[TestFixture]
	public class DeleteDirTest
	{
		[Test]
		public void Execute()
		{
			// The nested TestFolder3 makes the test exercise the recursive branch, not just the
			// delete of an empty folder.
			Directory.CreateDirectory(@"Testing\TestFolder2\TestFolder3");
			// Validate Source 
			Assertion.Assert("DirExists", Directory.Exists(@"Testing\TestFolder2"));

			DeleteDir utils = new DeleteDir();
			utils.SetParamValue("DirPath",@"Testing\TestFolder2");
			// Execute
			utils.Execute(Logger.GetInstance());

			// Validate
			Assertion.AssertEquals("DirDeleted", false, Directory.Exists(@"Testing\TestFolder2"));
		}

		[Test]
		[ExpectedException(typeof(ArgumentOutOfRangeException))]
		public void BadParameter()
		{
			DeleteDir utils = new DeleteDir();
			utils.SetParamValue("badparam", "bad value");
		}
	}
}
