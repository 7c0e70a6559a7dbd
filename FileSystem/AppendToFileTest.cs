/*
 * Checks that AppendToFile adds text after existing content with no separator, and that an unknown
 * parameter name is rejected.
 */
using System;
using NUnit.Framework;
using FileSystem;

namespace FileSystem
{
	[TestFixture]
	public class AppendToFileTest
	{
		[Test]
		public void Execute()
		{
			System.IO.Directory.CreateDirectory("Testing");
			//create file 
			FileUtils.WriteFile(@"Testing\testsss.txt", "testtesttest\r\n");
			
			//setup 
			AppendToFile append = new AppendToFile();
			append.SetParamValue("Filename", @"Testing\testsss.txt");
			append.SetParamValue("Data", "this is a test");
			
			//now execute command
			append.Execute(Logger.GetInstance());
			
			//check for created
			string contents = FileUtils.ReadFile(@"Testing\testsss.txt");
			// The seeded line ends in \r\n, so the appended text starts a new line only because of
			// the seed; Execute adds no line break of its own.
			Assertion.AssertEquals("file contents", "testtesttest\r\nthis is a test", contents);
		} // End Exec
		
		[Test]
		[ExpectedException(typeof(ArgumentOutOfRangeException))]
		public void BadParameter()
		{
			AppendToFile append = new AppendToFile();
			append.SetParamValue("badparam", "bad value");
		}


	}
}
