/*
 * Creates the named directory, together with any missing parent folders, unless a directory or
 * file with that name already exists. SetParamValue and Clear manage the single stored name.
 */
using System;
using Sytarix.Interface;
using System.IO;
using System.Collections;

namespace FileSystem
{

	public class MakeDir : ICommand
	{
		private const String PARAM_DIRNAME = "DirName";
		private String mDirName = "";

		public String Name
		{
			get{ return this.GetType().Name; }
		}

		public void Clear()	
		{
			mDirName = "";
		}

		public void Execute(ILogWriter writer)
		{
			// A file with the same name is skipped because Directory.CreateDirectory would throw,
			// and an existing directory needs no work.
			if (!Directory.Exists(mDirName) && !File.Exists(mDirName))
			{
				Directory.CreateDirectory(mDirName);
			}
		}

		public void SetParamValue(string name, string value)
		{
			switch (name)
			{
				case PARAM_DIRNAME:
					mDirName = value;
					break;

				default:
					throw new ArgumentOutOfRangeException(name, value, "Parameter not allowed");
			}
		}

		public String Description
		{
			get{ return "Makes a new directory on the file system if a file or directory by that name does not already exist"; }
		}

		public ICollection ParameterDefs
		{
			get
			{
				ArrayList defs = new ArrayList();

				defs.Add(new TextParamDef(PARAM_DIRNAME, "Name of the directory to create"));
				return defs;
			}
		}
	}
}
