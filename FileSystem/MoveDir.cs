/*
 * Moves a directory tree by copying it and then deleting the source. Execute runs the recursive
 * CopyDirectory, which always descends into subdirectories, and then the recursive Delete on the
 * original path. If the copy throws, the delete is not reached and the source stays in place. A
 * missing source directory makes both steps do nothing.
 */
using System;
using System.IO;
using Sytarix.Interface;
using System.Collections;

namespace FileSystem
{
	public class MoveDir : ICommand
	{
		public String Name
		{
			get { return this.GetType().Name; }
		}

		private const String PARAM_SOURCEDIR = "SourceDir";
		private const String PARAM_DESTDIR = "DestDir";

		private String mSourceDir = "";
		private String mDestDir = "";


		public void Clear()
		{
			mSourceDir = "";
			mDestDir = "";
		}
		public void Execute(ILogWriter writer)
		{
			CopyDirectory(mSourceDir, mDestDir);
			Delete(mSourceDir);
		}

		private void CopyDirectory(String sourceDir, String destDir)
		{
			if (Directory.Exists(sourceDir))
			{
				// The trailing backslash lets names be appended directly, e.g. Out plus a.txt
				// gives Out\a.txt.
				destDir += (destDir.EndsWith(@"\") ? "" : @"\");
				// Create Directory
				if (!Directory.Exists(destDir))
				{
					Directory.CreateDirectory(destDir);
				}

				String[] files = Directory.GetFiles(sourceDir);
				foreach (string file in files)
				{
					// Assign Attributes and Copy
					if (File.Exists(destDir + Path.GetFileName(file)))
					{
						// Read-only destination files are reset so the overwriting File.Copy can
						// replace them.
						File.SetAttributes(destDir + Path.GetFileName(file), FileAttributes.Normal);
					}
					File.Copy(file, destDir + Path.GetFileName(file), true);
				}

				String[] fileDirs = Directory.GetDirectories(sourceDir);
				foreach (String dir in fileDirs)
				{
					CopyDirectory(dir, destDir + Path.GetFileName(dir));
				}
			}
		}

		private void Delete(String path)
		{
			if (Directory.Exists(path))
			{
				path += (path.EndsWith(@"\") ? "" : @"\");
				// Iterate through folders 
				String[] dirs = Directory.GetDirectories(path);
				// Subfolders and files are removed before the folder itself, since the
				// non-recursive Directory.Delete needs an empty folder. Read-only files are reset
				// first so File.Delete succeeds.
				foreach (string dir in dirs)
				{
					Delete(dir);
				} // End Foreach

				String[] files = Directory.GetFiles(path);
				foreach (string file in files)
				{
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
				case PARAM_SOURCEDIR:
					mSourceDir = value;
					break;

				case PARAM_DESTDIR:
					mDestDir = value;
					break;

				default:
					throw new ArgumentOutOfRangeException(name, value, "Parameter is not allowed");
			}
		}

		public String Description
		{
			get{ return "Moves a directory from one location to another"; }
		}

		public ICollection ParameterDefs
		{
			get
			{
				ArrayList defs = new ArrayList();

				defs.Add(new FileParamDef(PARAM_SOURCEDIR, "Directory to be moved"));
				defs.Add(new FileParamDef(PARAM_DESTDIR, "Destination directory"));
				return defs;
			}
		}


	}
}
