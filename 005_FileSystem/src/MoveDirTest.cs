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
			// TestFolder3 is expected to already hold Testyyy.txt, which MoveFileTest leaves
			// there, so this test relies on MoveFileTest running first.
			Assertion.Assert( "SourcDirExists", System.IO.Directory.Exists( @"C:\Testing\TestFolder3" ) );

			MoveDir mvsingle = new MoveDir();
			mvsingle.SetParamValue( "SourceDir", @"C:\Testing\TestFolder3" );
			mvsingle.SetParamValue( "DestDir", @"C:\Testing\TestFolder2\TestFolder3\TestFolder4" );
			mvsingle.Execute( Logger.GetInstance() );

			// The check looks for the moved file inside the new location, not only for the folder.
			Assertion.Assert( "DestDirExists", System.IO.File.Exists( @"C:\Testing\TestFolder2\TestFolder3\TestFolder4\Testyyy.txt" ) );
			Assertion.AssertEquals( "SourceDirNotExists", false, System.IO.Directory.Exists( @"C:\Testing\TestFolder3" ));
		}

		[Test, ExpectedException( typeof(ArgumentOutOfRangeException) )]
		public void BadParameter()
		{
			MoveDir mvsingle = new MoveDir();
			mvsingle.SetParamValue( "badparam", "bad value" );
		}
	}
}
