/*
 * Removes a directory tree when executed. The recursive Delete clears each subdirectory first,
 * then the files of the current folder, and finally the now empty folder itself. A path that is
 * not an existing directory is silently ignored.
 */
using System;
using Sytarix.Interface;
using System.IO;
using System.Collections;

namespace FileSystem
{
	public class DeleteDir : ICommand
	{
		private const String PARAM_DIRPATH = "DirPath";

		private String mDirPath = "";

		public String Name
		{
			get{ return this.GetType().Name; }
		}

		public void Clear()	
		{
			mDirPath = "";
		}

		public void Execute(ILogWriter writer)
		{
			Delete(mDirPath);
		}

		private void Delete(String path)
		{
			if (Directory.Exists(path))
			{
				path += (path.EndsWith(@"\") ? "" : @"\");
				// Iterate through folders 
				String[] dirs = Directory.GetDirectories(path);
				foreach (string dir in dirs)
				{
					// Children go first because Directory.Delete without the recursive flag throws
					// on a folder that still has contents.
					Delete(dir);
				} // End Foreach

				String[] files = Directory.GetFiles(path);
				foreach (string file in files)
				{
					// Read-only files cannot be deleted, so their attributes are reset to Normal
					// before each File.Delete.
					File.SetAttributes(file, FileAttributes.Normal);
					File.Delete(file);
				} // End Foreach
				Directory.Delete(path);
			} // End if
		}

		public void SetParamValue(string name, string value)
		{
			switch (name)
			{
				case PARAM_DIRPATH:
					mDirPath = value;
					break;

				default:
					throw new ArgumentOutOfRangeException(name, value, "Parameter not allowed");
			}
		}

		public String Description
		{
			get{ return "Deletes a directory and all sub-directories"; }
		}

		public ICollection ParameterDefs
		{
			get
			{
				ArrayList defs = new ArrayList();

				defs.Add(new DirectoryParamDef(PARAM_DIRPATH, "Directory to be deleted"));
				return defs;
			}
		}
	}
}
