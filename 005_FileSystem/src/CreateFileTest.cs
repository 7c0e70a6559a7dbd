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
			// Remove Destination File (if it exists)
			if (File.Exists(@"C:\Testing\testzzz.txt"))
			{
				File.Delete(@"C:\Testing\testzzz.txt");
			}
			
			// Setup Command
			CreateFile utils = new CreateFile();
			utils.SetParamValue("Filename",@"C:\Testing\testzzz.txt");
			utils.SetParamValue("InitData","This is a test");

			// Execute
			utils.Execute(Logger.GetInstance());

			// Assert File Exists
			Assertion.Assert("FileCreated", File.Exists(@"C:\Testing\testzzz.txt"));

			// Check Contents
			String strContents = FileUtils.ReadFile(@"C:\Testing\testzzz.txt");
			// Only ASCII text is used, so the ASCII write and the default read agree.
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
