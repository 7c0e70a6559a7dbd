/*
 * NUnit tests for the MoveDir command: Execute builds a folder holding one file, moves it to a
 * nested destination, and asserts that the file is there and the source folder is gone.
 * BadParameter expects SetParamValue to reject an unknown name.
 */
using System;
using NUnit.Framework;
using FileSystem;


namespace FileSystem
{
	/// <summary>
	/// Summary description for MoveDirTest.
	/// </summary>
	[TestFixture]
	public class MoveDirTest
	{
		[Test]
		public void Execute()
		{
			System.IO.Directory.CreateDirectory( @"Testing\TestFolder3" );
			FileUtils.WriteFile( @"Testing\TestFolder3\Testyyy.txt", "y" );
			// TestFolder3 holds Testyyy.txt, made above.
			Assertion.Assert( "SourcDirExists", System.IO.Directory.Exists( @"Testing\TestFolder3" ) );

			MoveDir mvsingle = new MoveDir();
			mvsingle.SetParamValue( "SourceDir", @"Testing\TestFolder3" );
			// None of these destination folders is created by this test.
			mvsingle.SetParamValue( "DestDir", @"Testing\TestFolder2\TestFolder3\TestFolder4" );
			mvsingle.Execute( Logger.GetInstance() );

			Assertion.Assert( "DestDirExists", System.IO.File.Exists( @"Testing\TestFolder2\TestFolder3\TestFolder4\Testyyy.txt" ) );
			// Shows that the folder was moved rather than copied.
			Assertion.AssertEquals( "SourceDirNotExists", false, System.IO.Directory.Exists( @"Testing\TestFolder3" ));
		}

		[Test, ExpectedException( typeof(ArgumentOutOfRangeException) )]
		public void BadParameter()
		{
			MoveDir mvsingle = new MoveDir();
			mvsingle.SetParamValue( "badparam", "bad value" );
		}
	}
}
