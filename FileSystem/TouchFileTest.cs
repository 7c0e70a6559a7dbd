/*
 * NUnit tests for the TouchFile command: Execute recreates touch.txt, sets its last write time to
 * a fixed date and reads it back to compare. BadParameter expects an unknown parameter name to
 * throw.
 */
using System;
using NUnit.Framework;
using FileSystem;
using Sytarix.Interface;
using System.IO;

namespace FileSystem
{
	/// <summary>
	/// Summary description for TouchFileTest.
	/// </summary>
	[TestFixture]
	public class TouchFileTest
	{
		[Test]
		public void Execute()
		{
			Directory.CreateDirectory( "Testing" );
			if( File.Exists( @"Testing\touch.txt" ) )
			{
				// SetAttributesTest leaves this file read-only, and File.Delete fails on a
				// read-only file.
				File.SetAttributes( @"Testing\touch.txt", FileAttributes.Normal );
				File.Delete(@"Testing\touch.txt" );
			}

			FileUtils.WriteFile( @"Testing\touch.txt", "test" );
		
			TouchFile touch = new TouchFile();
			touch.SetParamValue( "Filename", @"Testing\touch.txt" );
			touch.SetParamValue( "DateTime", "1/1/1900 12:00 AM" );

			touch.Execute( Logger.GetInstance() );

			// Verify that touch set the right value
			DateTime laststamp = File.GetLastWriteTime( @"Testing\touch.txt" );

			// Both values are parsed with DateTime.Parse, so they match under any culture.
			Assertion.Assert( "Last Date Time", laststamp.Equals( DateTime.Parse( "1/1/1900 12:00 AM" ) ) );
		}

		[Test, ExpectedException(typeof(ArgumentOutOfRangeException))]
		public void BadParameter()
		{
			TouchFile touch = new TouchFile();
			touch.SetParamValue( "badparam", "bad value" );
		}
	}
}
