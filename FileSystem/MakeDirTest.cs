/*
 * Removes any earlier Testing\TestFolder3, runs MakeDir on it, and checks that the folder now
 * exists. A second test checks that an unknown parameter is rejected.
 */
using System;
using NUnit.Framework;
using System.IO;
using FileSystem;

namespace FileSystem
{
	[TestFixture]
	public class MakeDirTest
	{
	
		[Test]
		public void Execute()
		{
			if (Directory.Exists(@"Testing\TestFolder3"))
			{
				// The recursive delete ensures that MakeDir, not an earlier run, creates the
				// folder.
				Directory.Delete(@"Testing\TestFolder3", true);
			}
			
			MakeDir dir = new MakeDir();
			dir.SetParamValue("DirName", @"Testing\TestFolder3");
			
			dir.Execute(Logger.GetInstance());
			
			Assertion.Assert("Dir Should Exist", Directory.Exists(@"Testing\TestFolder3"));
		}
		
		[Test]
		[ExpectedException(typeof(ArgumentOutOfRangeException))]
		public void BadParameter()
		{
			MakeDir dir = new MakeDir();
			dir.SetParamValue("badparam", "bad value");
		}
	}
}
