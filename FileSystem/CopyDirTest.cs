/*
 * Builds a four-level source tree, runs a deep CopyDir into a destination whose parent folders do
 * not yet exist, and checks that the deepest folder was recreated. A second test checks that an
 * unknown parameter is rejected.
 */
using System;
using System.IO;
using NUnit.Framework;
using FileSystem;

namespace FileSystem
{
	[TestFixture]
	public class CopyDirTest
	{
		[Test]
		public void Execute()
		{
			Directory.CreateDirectory(@"Testing\TestFolder1\ConsoleApplication1\bin\Debug");
			// Validate Source
			Assertion.Assert("SourcDirExists", Directory.Exists(@"Testing\TestFolder1"));
			
			// Setup Command
			CopyDir cDir = new CopyDir();
			
			cDir.SetParamValue("SourceDir",@"Testing\TestFolder1");
			cDir.SetParamValue("DestDir",@"Testing\TestFolder2\TestFolder3\TestFolder4");
			// Without Deep only the top-level files would be copied, and the nested bin\Debug
			// folder would not appear.
			cDir.SetParamValue("Deep","true");

			// Execute
			cDir.Execute(Logger.GetInstance());

			// Validate
			Assertion.Assert("DestDirExists", Directory.Exists(@"Testing\TestFolder2\TestFolder3\TestFolder4\ConsoleApplication1\bin\Debug"));

		} // End Exec

		[Test]
		[ExpectedException(typeof(ArgumentOutOfRangeException))]
		public void BadParameter()
		{
			CopyDir cDir = new CopyDir();
			cDir.SetParamValue("badparam", "bad value");
		}


	}
}
