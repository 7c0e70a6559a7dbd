/*
 * Creates two files that share a prefix, deletes both with one wildcard DeleteFile call, and
 * checks that neither remains. A second test checks that an unknown parameter throws
 * ArgumentOutOfRangeException.
 */
using System;
using NUnit.Framework;
using System.IO;
using FileSystem;

namespace FileSystem
{
	[TestFixture]
	public class DeleteFileTest
	{
		[Test]
		public void Execute()
		{
			Directory.CreateDirectory("Testing");
			FileUtils.WriteFile(@"Testing\testxxx.txt", "x");
			FileUtils.WriteFile(@"Testing\testsss.txt", "s");
			// Validate Source
			Assertion.Assert("FileExists", File.Exists(@"Testing\testxxx.txt"));
			Assertion.Assert("FileExists", File.Exists(@"Testing\testsss.txt"));

			// Execute
			DeleteFile utils = new DeleteFile();
			// The pattern test*.txt also matches any other test file left in Testing by earlier
			// fixtures, and those are deleted too.
			utils.SetParamValue("Filename",@"Testing\test*.txt");
			utils.Execute(Logger.GetInstance());

			// Validate Sources Deleted
			Assertion.Assert("FileDeleted", !File.Exists(@"Testing\testxxx.txt"));
			Assertion.Assert("FileDeleted", !File.Exists(@"Testing\testsss.txt"));
		} // End Exec
		
		[Test]
		[ExpectedException(typeof(ArgumentOutOfRangeException))]
		public void BadParameter()
		{
			DeleteFile utils = new DeleteFile();
			utils.SetParamValue("badparam", "bad value");
		}
	}
}
