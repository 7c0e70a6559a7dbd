/*
 * NUnit tests for WaitForFile: one waits for a file that exists, one waits with a timeout for a
 * file that is never made, and one passes an unknown parameter.
 */
using System;
using NUnit.Framework;
using FileSystem;
using Sytarix.Interface;

namespace FileSystem
{
	/// <summary>
	/// Summary description for WaitForFileTest.
	/// </summary>
	[TestFixture]
	public class WaitForFileTest
	{
		[Test]
		public void Execute()
		{
			System.IO.Directory.CreateDirectory( "Testing" );
			// With the file present, Execute returns at its first check without sleeping.
			if( !System.IO.File.Exists( @"Testing\touch.txt" ) )
				FileUtils.WriteFile( @"Testing\touch.txt", "test" );
			WaitForFile wait = new WaitForFile();
			wait.SetParamValue( "Filename", @"Testing\touch.txt" );
			wait.Execute( Logger.GetInstance() );
		}

		[Test, ExpectedException( typeof(CommandFailedException) )]
		public void Execute1()
		{
			WaitForFile wait = new WaitForFile();
			wait.SetParamValue( "Filename", @"Testing\NeverGonnaHappen.txt" );
			// The timeout is in seconds, and integer division means the throw comes once 2000 ms
			// have passed.
			wait.SetParamValue( "Timeout", "1" );
			wait.Execute( Logger.GetInstance() );
		}

		[Test, ExpectedException(typeof(System.ArgumentOutOfRangeException))]
		public void BadParameter()
		{
			WaitForFile wait = new WaitForFile();
			wait.SetParamValue( "badparam", "bad value" );
		}
	}
}
