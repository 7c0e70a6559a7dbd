/*
 * Copies one file, or every file matching a wildcard pattern when the destination is an existing
 * directory. Execute checks the destination first to pick between the two modes. If neither the
 * directory case nor an existing source file applies, it only writes a message to the supplied log
 * writer.
 */
using System;
using System.IO;
using Sytarix.Interface;
using System.Collections;

namespace FileSystem
{
	public class CopyFile : ICommand
	{
		private const String PARAM_SOURCEFILE = "SourceFile";
		private const String PARAM_DESTFILE = "DestFile";

		private String mSourceFile = "";
		private String mDestFile = "";


		public String Name
		{
			get { return this.GetType().Name; }
		}

		public void Clear()
		{
			mSourceFile = "";
			mDestFile = "";
		}

		public void Execute(ILogWriter writer)
		{
			if (Directory.Exists(mDestFile))
			{
				// Destination file is a directory
				mDestFile += (mDestFile.EndsWith(@"\") ? "" : @"\");
				// The source is split at its last backslash into folder and pattern, e.g.
				// Testing\test*.txt gives Testing and test*.txt. A source with no backslash makes
				// Substring(0, -1) throw.
				int sourceLastIndxSlash = mSourceFile.LastIndexOf(@"\");
				string searchSpec = mSourceFile.Substring(sourceLastIndxSlash+1);
				string sourceDir = mSourceFile.Substring(0, sourceLastIndxSlash);
				String[] files = Directory.GetFiles(sourceDir, searchSpec);
				foreach (string sourceFile in files)
				{
					// Assign Attributes and Copy
					string destFile = mDestFile + Path.GetFileName(sourceFile);
					if (File.Exists(destFile))
					{
						// Read-only destinations are reset first because File.Copy cannot
						// overwrite them.
						File.SetAttributes(destFile, FileAttributes.Normal);
					}
					File.Copy(sourceFile, destFile, true);
				} // End For
			} // End If
			else if (File.Exists(mSourceFile))
			{
				if (File.Exists(mDestFile))
				{
					File.SetAttributes(mDestFile, FileAttributes.Normal);
				}
				File.Copy(mSourceFile, mDestFile, true);
			} // End if
			else
			{
				// Source does not exist
				writer.WriteLine(mSourceFile + " does not exist");
			} // End If
		} // End Method
		
		public void SetParamValue(string name, string value)
		{
			switch (name)
			{
				case PARAM_SOURCEFILE:
					mSourceFile = value;
					break;

				case PARAM_DESTFILE:
					mDestFile = value;
					break;

				default:
					throw new ArgumentOutOfRangeException(name, value, "Parameter is not allowed");
			}
		}

		public String Description
		{
			get { return "Copies a file from one location to another"; }
		}

		public ICollection ParameterDefs
		{
			get
			{
				ArrayList defs = new ArrayList();

				defs.Add(new FileParamDef(PARAM_SOURCEFILE, "File to be copied"));
				defs.Add(new FileParamDef(PARAM_DESTFILE, "Destination filename"));
				return defs;
			}
		}
	}
}
