/*
 * NUnit tests for the MoveFile command: Execute moves a freshly written file into TestFolder3
 * under a new name, then asserts that it left its source and reached its destination. BadParameter
 * expects an unknown parameter name to throw.
 */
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
			// The folder must exist first, since File.Delete throws when the folder is missing but
			// not when only the file is missing.
			Directory.CreateDirectory( @"Testing\TestFolder3" );
			File.Delete( @"Testing\TestFolder3\Testyyy.txt" );
			FileUtils.WriteFile( @"Testing\Testzzz.txt", "z" );
			// Testzzz.txt is moved into the TestFolder3 folder made above.
			MoveFile mvsingle = new MoveFile();
			mvsingle.SetParamValue( "SourceFile", @"Testing\Testzzz.txt" );
			mvsingle.SetParamValue( "DestFile", @"Testing\TestFolder3\Testyyy.txt" );
			mvsingle.Execute( Logger.GetInstance() );

			Assertion.AssertEquals( "SourceFile Should not exist", false, File.Exists( @"Testing\Testzzz.txt" ) );
			Assertion.AssertEquals( "DestFile Should exist", true, File.Exists( @"Testing\TestFolder3\Testyyy.txt" ) );
		}

		[Test, ExpectedException(typeof(ArgumentOutOfRangeException))]
		public void BadParameter()
		{
			MoveFile mvsingle = new MoveFile();
			mvsingle.SetParamValue( "badparam", "bad value" );
		}
	}
}
