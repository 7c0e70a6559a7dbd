/*
 * Creates or replaces a file and can write initial text into it. Execute removes any existing file
 * before opening a fresh one, then writes InitData as ASCII bytes. SetParamValue fills the two
 * fields and Clear empties them.
 */
using System;
using Sytarix.Interface;
using System.IO;
using System.Collections;
using System.Text;

namespace FileSystem
{
	public class CreateFile : ICommand
	{
		private const String PARAM_FILENAME = "Filename";
		private const String PARAM_INITDATA = "InitData";

		private String mFilename = "";
		private String mInitData = "";

		public String Name
		{
			get{ return this.GetType().Name; }
		}

		public void Clear()	
		{
			mFilename = "";
			mInitData = "";
		}


		public void Execute(ILogWriter writer)
		{
			// Check to see if file already exists.  
			if (File.Exists(mFilename))
			{
				// Get rid of old file
				File.SetAttributes(mFilename, FileAttributes.Normal);
				File.Delete(mFilename);
			} // End if


			FileStream fStream = File.OpenWrite(mFilename);
			if (mInitData.Length > 0)
			{
				// ASCII encoding turns any character outside the 7-bit range into a question mark.
				// With empty InitData the file is left zero bytes long.
				ASCIIEncoding encoding = new ASCIIEncoding();
				byte[] bytes = encoding.GetBytes(mInitData) ;
				fStream.Write(bytes, 0, bytes.Length);
			} // End If

			fStream.Close() ;
		}

		public void SetParamValue(string name, string value)
		{
			switch (name)
			{
				case PARAM_FILENAME:
					mFilename = value;
					break;

				case PARAM_INITDATA:
					mInitData = value;
					break;

				default:
					throw new ArgumentOutOfRangeException(name, value, "Parameter not allowed");
			}
		}

		public String Description
		{
			get{ return "Creates a file.  Overwrites the file if it already exists."; }
		}

		public ICollection ParameterDefs
		{
			get
			{
				ArrayList defs = new ArrayList();

				defs.Add(new TextParamDef(PARAM_FILENAME, "Name of file to create"));
				defs.Add(new TextParamDef(PARAM_INITDATA, "Initial data to be saved to the file"));
				return defs;
			}
		}
	}
}
