using System;
using Sytarix.Interface;
using System.IO;
using System.Collections;

namespace FileSystem
{
	/// <summary>
	/// Sets the last write date time of a file.
	/// </summary>
	public class TouchFile:ICommand
	{
		private const string PARAM_FILENAME = "Filename";
		private const string PARAM_DATETIME = "DateTime";

		#region Private Fields

		private string mFilename = "";
		/// <summary>
		/// The default time is taken when the instance is built, not when Execute runs, so a
		/// command created early stamps the file with that earlier time.
		/// </summary>
		private DateTime mDateTime = DateTime.Now;
		
		#endregion

		#region ICommand Members

		/// <summary>
		/// Returns the command name
		/// </summary>
		public string Name
		{
			get
			{
				return this.GetType().Name;
			}
		}

		/// <summary>
		/// Resets parameters to their default values
		/// </summary>
		public void Clear()
		{
			mFilename = "";
			// Clear takes a fresh current time, so after Clear the default is when Clear was
			// called.
			mDateTime = DateTime.Now;
		}

		/// <summary>
		/// Sets the date time of the last file write
		/// </summary>
		public void Execute(ILogWriter writer)
		{
			File.SetLastWriteTime( mFilename, mDateTime );
		}

		/// <summary>
		/// Sets a parameter to a specific value.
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

				case PARAM_DATETIME:
					// DateTime.Parse follows the current culture, so a string like "1/1/1900" can
					// be read as month-first or day-first depending on the machine.
					mDateTime = DateTime.Parse( value );
					break;

				default:
					throw new ArgumentOutOfRangeException( name, value, "Parameter not allowed" );
			}
		}

		/// <summary>
		/// Returns a brief description of this command
		/// </summary>
		public string Description
		{
			get
			{
				return "Sets the last write date time of a file";
			}
		}

		/// <summary>
		/// Returns a list of the acceptable parameters for this command
		/// </summary>
		public ICollection ParameterDefs
		{
			get
			{
				ArrayList paramDefs = new ArrayList();

				paramDefs.Add( new TextParamDef( PARAM_FILENAME, "File to be touched" ) );
				// The shown default is fixed when ParameterDefs is read and may not match the
				// command's own default time.
				paramDefs.Add( new DateTimeParamDef( PARAM_DATETIME, "Date/Time to be used applied to the file.", DateTime.Now.ToString( "MM/dd/yyyy HH:mm" ) ) );

				return paramDefs;
			}
		}
		#endregion
	}
}
