/*
 * Checks that CreateFile produces a file holding exactly the InitData text, and that an unknown
 * parameter name throws ArgumentOutOfRangeException.
 */
using System;
using NUnit.Framework;
using FileSystem;
using System.IO;

namespace FileSystem
{
	[TestFixture]
	public class CreateFileTest
	{
		[Test]
		public void Execute()
		{
			Directory.CreateDirectory("Testing");
			// Remove Destination File (if it exists)
			if (File.Exists(@"Testing\testzzz.txt"))
			{
				// Removing the file first means the existence check cannot pass on a file left by
				// an earlier run.
				File.Delete(@"Testing\testzzz.txt");
			}
			
			// Setup Command
			CreateFile utils = new CreateFile();
			utils.SetParamValue("Filename",@"Testing\testzzz.txt");
			utils.SetParamValue("InitData","This is a test");

			// Execute
			utils.Execute(Logger.GetInstance());

			// Assert File Exists
			Assertion.Assert("FileCreated", File.Exists(@"Testing\testzzz.txt"));

			// Check Contents
			String strContents = FileUtils.ReadFile(@"Testing\testzzz.txt");
			// Only ASCII text is used, so the bytes written and the text read back match exactly.
			Assertion.Assert("Contents equal", strContents == "This is a test");
		} // End Exec

		[Test]
		[ExpectedException(typeof(ArgumentOutOfRangeException))]
		public void BadParameter()
		{
			CreateFile utils = new CreateFile();
			utils.SetParamValue("badparam", "bad value");
		}
	}
}
