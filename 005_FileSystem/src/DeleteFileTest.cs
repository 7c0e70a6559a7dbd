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
			// Validate Source
			Assertion.Assert("FileExists", File.Exists(@"C:\Testing\testxxx.txt"));
			Assertion.Assert("FileExists", File.Exists(@"C:\Testing\testsss.txt"));

			// Execute
			DeleteFile utils = new DeleteFile();
			utils.SetParamValue("Filename",@"C:\Testing\test*.txt");
			utils.Execute(Logger.GetInstance());

			// Validate Sources Deleted
			Assertion.Assert("FileDeleted", !File.Exists(@"C:\Testing\testxxx.txt"));
			Assertion.Assert("FileDeleted", !File.Exists(@"C:\Testing\testsss.txt"));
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
