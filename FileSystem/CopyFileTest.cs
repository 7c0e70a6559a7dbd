/*
 * Exercises CopyFile in its single-file mode, in its directory mode with a wildcard source and
 * read-only destinations, and with an unknown parameter name. The tests share the Testing folder
 * and its file names with the other fixtures, so files left by one test can be present in another.
 */
using System;
using System.IO;
using NUnit.Framework;
using FileSystem;

namespace FileSystem
{
	[TestFixture]
	public class CopyFileTest
	{
		[Test]
		public void Execute()
		{
			Directory.CreateDirectory("Testing");
			// Create temp test file
			FileUtils.WriteFile(@"Testing\testsss.txt", "testtesttest\r\n");

			// First remove destination file if it exists
			if (File.Exists(@"Testing\testxxx.txt"))
			{
				File.Delete(@"Testing\testxxx.txt");
			}

			// Deleting the file first means the later existence check can only pass if the copy
			// created it.
			Assertion.Assert("New File is not there", ! File.Exists(@"Testing\testxxx.txt"));
			
			// Setup Command
			CopyFile copy = new CopyFile();
			copy.SetParamValue("SourceFile", @"Testing\testsss.txt");
			copy.SetParamValue("DestFile", @"Testing\testxxx.txt");

			// Execute
			copy.Execute(Logger.GetInstance());

			// Validate
			Assertion.Assert("New File is there", File.Exists(@"Testing\testxxx.txt"));
			Assertion.Assert("Old File is there", File.Exists(@"Testing\testsss.txt"));

			// Check Contents
			String strDest = FileUtils.ReadFile(@"Testing\testxxx.txt");
			String strSource = FileUtils.ReadFile(@"Testing\testsss.txt");
			// Comparing contents, not just existence, confirms the bytes were copied and not only
			// a file created.
			Assertion.Assert("File Contents Equal", strDest == strSource);

		} // End Exec

		[Test]
		public void Execute1()
		{
			Directory.CreateDirectory(@"Testing\TestFolder1");
			// Create temp test file
			FileUtils.WriteFile(@"Testing\testsss.txt", "testtesttest\r\n");
			
			FileUtils.WriteFile(@"Testing\TestFolder1\testsss.txt", "testtesttest\r\n");
			// testxxx.txt inside TestFolder1 must exist, or the next SetAttributes throws.
			FileUtils.WriteFile(@"Testing\TestFolder1\testxxx.txt", "testtesttest\r\n");
			// Both targets are made read-only, so the run only passes if CopyFile clears the
			// attribute before overwriting.
			File.SetAttributes(@"Testing\TestFolder1\testsss.txt", FileAttributes.ReadOnly);
			File.SetAttributes(@"Testing\TestFolder1\testxxx.txt", FileAttributes.ReadOnly);
			
			// Setup Command
			CopyFile copy = new CopyFile();
			copy.SetParamValue("SourceFile", @"Testing\test*.txt");
			// An existing folder as DestFile selects the wildcard branch, and the pattern matches
			// files directly under Testing, including testsss.txt.
			copy.SetParamValue("DestFile", @"Testing\TestFolder1\");

			// Execute
			copy.Execute(Logger.GetInstance());

			// Validate
			Assertion.Assert("New File is there", File.Exists(@"Testing\TestFolder1\testxxx.txt"));
			Assertion.Assert("New File is there", File.Exists(@"Testing\TestFolder1\testsss.txt"));

		}


		[Test]
		[ExpectedException(typeof(ArgumentOutOfRangeException))]
		public void BadParameter()
		{
			CopyFile copy = new CopyFile();
			copy.SetParamValue("badparam", "bad value");
		}
	}
}
