using System;
using System.IO;
using Sytarix.Interface;
using System.Collections;

namespace FileSystem
{
	/// <summary>
	/// Sets the attributes on a file or directory
	/// </summary>
	public class SetAttributes:ICommand
	{
		private const string PARAM_PATH = "Path";
		private const string PARAM_READONLY = "ReadOnly";
		private const string PARAM_HIDDEN = "Hidden";
		private const string PARAM_ARCHIVE = "Archive";
		private const string PARAM_NORMAL = "Normal";

		#region Private Fields

		private string mPath = "";
		private bool mReadOnly = false;
		private bool mHidden = false;
		private bool mArchive = false;
		private bool mNormal = false;
		#endregion

		#region ICommand Members

		/// <summary>
		/// Returns the name of this command
		/// </summary>
		public string Name
		{
			get
			{
				return this.GetType().Name;
			}
		}

		/// <summary>
		/// Resets parameters to default value
		/// </summary>
		public void Clear()
		{
			mPath = "";
			mReadOnly = false;
			mHidden = false;
			mArchive = false;
			mNormal = false;
		}

		/// <summary>
		/// Sets the file attributes 
		/// </summary>
		public void Execute(ILogWriter writer)
		{
			// The attribute set starts empty and is rebuilt from the flags each time, so
			// attributes already on the file that are not requested get cleared rather than kept.
			FileAttributes attrib = 0;

			// Each flag is XORed into a value that starts at zero and is touched once, so XOR acts
			// like OR here; for example ReadOnly and Archive give ReadOnly | Archive.
			if( mReadOnly )
				attrib = attrib ^ FileAttributes.ReadOnly;
			if( mHidden )
				attrib = attrib ^ FileAttributes.Hidden;
			if( mArchive )
				attrib = attrib ^ FileAttributes.Archive;
			if( mNormal )
				attrib = attrib ^ FileAttributes.Normal;

	        // Path defaults to an empty string, so Path has to be set before Execute runs.
	        File.SetAttributes( mPath, attrib );
        }

		/// <summary>
		/// Sets a command parameter to a specified value
		/// </summary>
		/// <param name="name">Name of the parameter to be set</param>
		/// <param name="value">Value to set the parameter to</param>
		public void SetParamValue(string name, string value)
		{
			switch( name )
			{
				case PARAM_PATH:
					mPath = value;
					break;

				case PARAM_READONLY:
					// Any value other than "true" in any letter case, such as "yes" or "1", turns
					// the flag off; a null value throws.
					mReadOnly = value.ToLower() == "true";
					break;

				case PARAM_HIDDEN:
					mHidden = value.ToLower() == "true";
					break;

				case PARAM_ARCHIVE:
					mArchive = value.ToLower() == "true";
					break;

				case PARAM_NORMAL:
					mNormal = value.ToLower() == "true";
					break;

				default:
					// Unknown parameter names are rejected here instead of being ignored, and the
					// tests depend on that.
					throw new ArgumentOutOfRangeException( name, value, "Parameter not allowed" );
			}
		}

		/// <summary>
		/// Returns the description of this command
		/// </summary>
		public string Description
		{
			get
			{
				return "Sets the attributes on a file or directory";
			}
		}

		/// <summary>
		/// Returns a list of the possible parameters that can be supplied to this command
		/// </summary>
		public ICollection ParameterDefs
		{
			get
			{
				ArrayList paramDefs = new ArrayList();

				paramDefs.Add( new TextParamDef( PARAM_PATH, "Path of the file or directory") );
				paramDefs.Add( new BoolParamDef( PARAM_READONLY, "Flag to indicate if the ReadOnly attribute should be set") );
				paramDefs.Add( new BoolParamDef( PARAM_HIDDEN, "Flag to indicate if the Hidden attribute should be set") );
				paramDefs.Add( new BoolParamDef( PARAM_ARCHIVE, "Flag to indicate if the Archive attribute should be set") );
				// Nothing in Execute checks this rule; when Normal is set along with other flags,
				// its bit is simply added to theirs.
				paramDefs.Add( new BoolParamDef( PARAM_NORMAL, "Flag to indicate that the file should be put into a normal state.  Not valid if any other flags are set") );

				return paramDefs;
			}
		}
		#endregion
	}
}
