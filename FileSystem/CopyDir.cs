/*
 * Copies the files of a source directory into a destination directory, and with Deep set it also
 * recurses into every subdirectory. SetParamValue stores the three settings in fields, and Execute
 * hands the source and destination to the recursive CopyDirectory. Each recursive call reads the
 * same mDeep field. A missing source directory makes the command do nothing.
 */
using System;
using System.IO;
using Sytarix.Interface;
using System.Collections;

namespace FileSystem
{
	public class CopyDir : ICommand
	{
		public String Name
		{
			get { return this.GetType().Name; }
		}

		private const String PARAM_SOURCEDIR = "SourceDir";
		private const String PARAM_DESTDIR = "DestDir";
		private const String PARAM_DEEP = "Deep";

		private String mSourceDir = "";
		private String mDestDir = "";
		private Boolean mDeep = false;


		public void Clear()
		{
			mSourceDir = "";
			mDestDir = "";
			mDeep = false;
		}

		public void Execute(ILogWriter writer)
		{
			CopyDirectory(mSourceDir, mDestDir);
		}

		private void CopyDirectory(String sourceDir, String destDir)
		{
			if (Directory.Exists(sourceDir))
			{
				// A trailing backslash lets file and folder names be joined by plain
				// concatenation, e.g. Testing\Out plus a.txt gives Testing\Out\a.txt.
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
						// File.Copy with overwrite fails on a read-only destination, so its
						// attributes are reset to Normal first.
						File.SetAttributes(destDir + Path.GetFileName(file), FileAttributes.Normal);
					}
					File.Copy(file, destDir + Path.GetFileName(file), true);
				}

				if (mDeep)
				{
					String[] fileDirs = Directory.GetDirectories(sourceDir);
					foreach (String dir in fileDirs)
					{
						CopyDirectory(dir, destDir + Path.GetFileName(dir));
					}
				}
			}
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

				case PARAM_DEEP:
					// Any casing of true turns recursion on; every other value, including an empty
					// string, leaves it off.
					mDeep = value.ToLower() == "true";
					break;

				default:
					throw new ArgumentOutOfRangeException(name, value, "Parameter is not allowed");
			}
		}

		public String Description
		{
			get{ return "Copies a directory from one location to another"; }
		}

		public ICollection ParameterDefs
		{
			get
			{
				ArrayList defs = new ArrayList();

				defs.Add(new FileParamDef(PARAM_SOURCEDIR, "Directory to be copied"));
				defs.Add(new FileParamDef(PARAM_DESTDIR, "Destination directory"));
				defs.Add(new BoolParamDef(PARAM_DEEP, "Indicates if sub-directories should be copied"));
				return defs;
			}
		}


	}
}
