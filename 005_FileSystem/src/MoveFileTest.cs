using System;
using NUnit.Framework;
using FileSystem;
using Sytarix.Interface;
using System.IO;

namespace FileSystem
{
	/// <summary>
	/// Summary description for MoveFileTest.
	/// </summary>
	[TestFixture]
	public class MoveFileTest
	{
		[Test]
		public void Execute()
		{
			
			// This needs Testzzz.txt in C:\Testing and a TestFolder3 folder to move it into; the
			// test changes shared disk state.
			MoveFile mvsingle = new MoveFile();
			mvsingle.SetParamValue( "SourceFile", @"C:\Testing\Testzzz.txt" );
			mvsingle.SetParamValue( "DestFile", @"C:\Testing\TestFolder3\Testyyy.txt" );
			mvsingle.Execute( Logger.GetInstance() );

			// A move has to leave no file behind at the source path.
			Assertion.AssertEquals( "SourceFile Should not exist", false, File.Exists( @"C:\Testing\Testzzz.txt" ) );
			Assertion.AssertEquals( "DestFile Should exist", true, File.Exists( @"C:\Testing\TestFolder3\Testyyy.txt" ) );
		}

		[Test, ExpectedException(typeof(ArgumentOutOfRangeException))]
		public void BadParameter()
		{
			MoveFile mvsingle = new MoveFile();
			mvsingle.SetParamValue( "badparam", "bad value" );
		}
	}
}
