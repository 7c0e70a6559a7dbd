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
			Directory.CreateDirectory( "Testing" );
			if( !File.Exists( @"Testing\touch.txt" ) )
				FileUtils.WriteFile( @"Testing\touch.txt", "test" );
            // reset the touch.txt file to normal
            File.SetAttributes(@"Testing\touch.txt", FileAttributes.Normal);

			// Only the flags set to "true" below end up on the file; Hidden stays clear because
			// Execute replaces the whole attribute set.
			SetAttributes setattr = new SetAttributes();
			setattr.SetParamValue( "Path", @"Testing\touch.txt" );
			setattr.SetParamValue( "ReadOnly", "true" );
			setattr.SetParamValue( "Archive", "true" );
			setattr.Execute( Logger.GetInstance() );

			// verify that the requested attributes were set and no others

			FileAttributes attr = File.GetAttributes( @"Testing\touch.txt" );
			// Each check masks a single flag, so other attributes the file system adds do not
			// affect the result.
			// Unix file systems keep no archive flag, so it is checked only where one is kept.
			if( Environment.OSVersion.Platform != PlatformID.Unix )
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
