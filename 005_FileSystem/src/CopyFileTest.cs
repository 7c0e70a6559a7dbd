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
			// Create temp test file
			FileUtils.WriteFile(@"C:\Testing\testsss.txt", "testtesttest\r\n");

			// First remove destination file if it exists
			if (File.Exists(@"C:\Testing\testxxx.txt"))
			{
				File.Delete(@"C:\Testing\testxxx.txt");
			}

			Assertion.Assert("New File is not there", ! File.Exists(@"C:\Testing\testxxx.txt"));
			
			// Setup Command
			CopyFile copy = new CopyFile();
			copy.SetParamValue("SourceFile", @"C:\Testing\testsss.txt");
			copy.SetParamValue("DestFile", @"C:\Testing\testxxx.txt");

			// Execute
			copy.Execute(Logger.GetInstance());

			// Validate
			Assertion.Assert("New File is there", File.Exists(@"C:\Testing\testxxx.txt"));
			Assertion.Assert("Old File is there", File.Exists(@"C:\Testing\testsss.txt"));

			// Check Contents
			String strDest = FileUtils.ReadFile(@"C:\Testing\testxxx.txt");
			String strSource = FileUtils.ReadFile(@"C:\Testing\testsss.txt");
			Assertion.Assert("File Contents Equal", strDest == strSource);

		} // End Exec

		[Test]
		public void Execute1()
		{
			// Create temp test file
			FileUtils.WriteFile(@"C:\Testing\testsss.txt", "testtesttest\r\n");
			
			FileUtils.WriteFile(@"C:\Testing\TestFolder1\testsss.txt", "testtesttest\r\n");
			// This line repeats the previous one, so testxxx.txt inside TestFolder1 must already
			// exist, or the next SetAttributes throws.
			FileUtils.WriteFile(@"C:\Testing\TestFolder1\testsss.txt", "testtesttest\r\n");
			File.SetAttributes(@"C:\Testing\TestFolder1\testsss.txt", FileAttributes.ReadOnly);
			File.SetAttributes(@"C:\Testing\TestFolder1\testxxx.txt", FileAttributes.ReadOnly);
			
			// Setup Command
			CopyFile copy = new CopyFile();
			copy.SetParamValue("SourceFile", @"C:\Testing\test*.txt");
			// The trailing backslash is kept as given. Execute only appends one when it is
			// missing.
			copy.SetParamValue("DestFile", @"C:\Testing\TestFolder1\");

			// Execute
			copy.Execute(Logger.GetInstance());

			// Validate
			Assertion.Assert("New File is there", File.Exists(@"C:\Testing\TestFolder1\testxxx.txt"));
			Assertion.Assert("New File is there", File.Exists(@"C:\Testing\TestFolder1\testsss.txt"));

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
