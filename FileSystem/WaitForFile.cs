using System;
using Sytarix.Interface;
using System.Collections;
using System.IO;
using System.Threading;

namespace FileSystem
{
	/// <summary>
	/// Summary description for WaitForFile.
	/// </summary>
	public class WaitForFile:ICommand
	{
		private const string PARAM_FILENAME = "Filename";
		private const string PARAM_CHECKINTERVAL = "CheckInterval";
		private const string PARAM_TIMEOUT = "Timeout";

		#region Private Fields

		private string mFilename = "";
		/// <summary>
		/// CheckInterval is in milliseconds, while Timeout is in whole seconds.
		/// </summary>
		private int mCheckInterval = 1000;
		/// <summary>
		/// A Timeout of zero or less, including this default of -1, means wait with no limit.
		/// </summary>
		private int mTimeout = -1;
		
		#endregion

		#region ICommand Members

		/// <summary>
		/// Returns the command's name
		/// </summary>
		public string Name
		{
			get
			{
				return this.GetType().Name;
			}
		}

		/// <summary>
		/// Restores parameter values to their default settings
		/// </summary>
		public void Clear()
		{
			mFilename = "";
			mCheckInterval = 1000;
			mTimeout = -1;
		}

		/// <summary>
		/// Blocks the build process until the specified file is found on the disk
		/// </summary>
		public void Execute(ILogWriter writer)
		{
			// TickCount wraps around after about 24.9 days of uptime; subtracting two int values
			// still gives the correct elapsed time as long as the wait is shorter than that.
			int starttime = Environment.TickCount;

			while( !File.Exists( mFilename ) )
			{
				// Integer division drops fractions, so with a Timeout of 2 the wait fails only
				// once at least 3000 ms have passed, then at the next check; a timed-out wait can
				// run up to one more CheckInterval.
				if( mTimeout > 0 &&
					(Environment.TickCount - starttime) / 1000 > mTimeout )
				{
					throw new CommandFailedException( "Command timed out before file was found" );
				}
				// A CheckInterval of 0 gives up the thread's time slice without pausing; a
				// negative value other than -1 makes Thread.Sleep throw.
				Thread.Sleep( mCheckInterval );
			}
		}

		/// <summary>
		/// Sets the specified parameter to a specific value
		/// </summary>
		/// <param name="name">The name of the parameter to be set</param>
		/// <param name="value">The value to set the parameter to</param>
		public void SetParamValue(string name, string value)
		{
			switch( name )
			{
				case PARAM_FILENAME:
					mFilename = value;
					break;

				case PARAM_CHECKINTERVAL:
					// Convert.ToInt32 throws on text that is not a number and returns 0 for null.
					mCheckInterval = Convert.ToInt32( value );
					break;

				case PARAM_TIMEOUT:
					mTimeout = Convert.ToInt32( value );
					break;

				default:
					throw new ArgumentOutOfRangeException( name, value, "Parameter not allowed" );
			}
		}

		/// <summary>
		/// Returns a short description of this command
		/// </summary>
		public string Description
		{
			get
			{
				return "Blocks the build process until the specified file is found on the file system";
			}
		}

		/// <summary>
		/// Returns a list of parameters that can be passed into this command
		/// </summary>
		public ICollection ParameterDefs
		{
			get
			{
				ArrayList paramDefs = new ArrayList();

				paramDefs.Add( new TextParamDef( PARAM_FILENAME, "File to wait for") );
				paramDefs.Add( new TextParamDef( PARAM_CHECKINTERVAL, "Interval used for checking for the file.  Time is in milliseconds.  Default is 1000 mils") );
				paramDefs.Add( new TextParamDef( PARAM_TIMEOUT, "Maximum time to wait for a file in seconds.  If a timeout is encountered the command will fail.  Default is to wait indefinitely") );

				return paramDefs;
			}
		}
		#endregion
	}
}
