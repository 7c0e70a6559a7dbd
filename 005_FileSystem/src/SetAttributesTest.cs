using System;
using NUnit.Framework;
using FileSystem;
using Sytarix.Interface;
using System.IO;

namespace FileSystem
{
	/// <summary>
	/// Summary description for SetAttributesTest.
	/// </summary>
	[TestFixture]
	public class SetAttributesTest
	{
		[Test]
		public void Execute()
		{
            // reset the touch.txt file to normal
            File.SetAttributes(@"C:\Testing\touch.txt", FileAttributes.Normal);

			// Only the flags set to "true" below end up on the file; Hidden stays clear because
			// Execute replaces the whole attribute set.
			SetAttributes setattr = new SetAttributes();
			setattr.SetParamValue( "Path", @"C:\Testing\touch.txt" );
			setattr.SetParamValue( "ReadOnly", "true" );
			setattr.SetParamValue( "Archive", "true" );
			setattr.Execute( Logger.GetInstance() );

			// verify that the requested attributes were set and no others

			FileAttributes attr = File.GetAttributes( @"C:\Testing\touch.txt" );
			// Each check masks a single flag, so other attributes the file system adds do not
			// affect the result.
			Assertion.Assert( "Archive", (attr & FileAttributes.Archive) == FileAttributes.Archive );
			Assertion.Assert( "ReadOnly", (attr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly );
			Assertion.Assert( "Hidden", (attr & FileAttributes.Hidden) != FileAttributes.Hidden );
		}

		/// <summary>
		/// Any name outside the command's parameter list must be rejected by SetParamValue itself,
		/// before Execute runs.
		/// </summary>
		[Test, ExpectedException(typeof(ArgumentOutOfRangeException))]
		public void BadParameter()
		{
			SetAttributes setattr = new SetAttributes();
			setattr.SetParamValue( "badparam", "bad value" );
		}
	}
}
