/*
 * Appends the stored Data text to the end of the stored file when executed. The caller first sets
 * both values through SetParamValue, then calls Execute; Clear resets them to empty strings.
 */
using System;
using Sytarix.Interface;
using System.IO;
using System.Collections;

namespace FileSystem
{
	public class AppendToFile : ICommand
	{
		private const String PARAM_FILENAME = "Filename";
		private const String PARAM_DATA = "Data";

		private String mFilename = "";
		private String mData = "";

		public String Name
		{
			get{ return this.GetType().Name; }
		}

		public void Clear()	
		{
			mFilename = "";
			mData = "";
		}

		public void Execute(ILogWriter writer)
		{
			// File.AppendText creates the file when it does not exist, so a missing file is not an
			// error, but the parent directory must exist.
			StreamWriter sw = File.AppendText(mFilename);
			sw.Write(mData);
			sw.Close();
		}

		public void SetParamValue(string name, string value)
		{
			switch (name)
			{
				case PARAM_FILENAME:
					mFilename = value;
					break;

				case PARAM_DATA:
					mData = value;
					break;

				default:
					throw new ArgumentOutOfRangeException(name, value, "Parameter is not allowed");
			}
		}

		public String Description
		{
			get { return "Appends data to the end of a file"; }
		}

		public ICollection ParameterDefs
		{
			get
			{
				ArrayList defs = new ArrayList();

				defs.Add(new FileParamDef(PARAM_FILENAME, "File to which data will be appended"));
				defs.Add(new TextParamDef(PARAM_DATA, "Data to be appended to file"));
				return defs;
			}
		}
	}
}
