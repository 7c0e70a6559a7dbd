/*
 * Moves one file, or every file matching a wildcard pattern when the destination is an existing
 * directory, by copying each source and then deleting it. Execute chooses the mode from the
 * destination. With neither an existing destination directory nor an existing source file, it only
 * logs a message.
 */
using System;
using System.IO;
using Sytarix.Interface;
using System.Collections;

namespace FileSystem
{
	public class MoveFile : ICommand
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
				// The source splits at its last backslash into folder and pattern; a source
				// without one makes Substring(0, -1) throw.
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
						File.SetAttributes(destFile, FileAttributes.Normal);
					}
					File.Copy(sourceFile, destFile, true);
					// Each source is deleted right after its copy succeeds, with read-only cleared
					// first so File.Delete does not fail. A failure partway leaves the earlier
					// files moved and the later ones in place.
					File.SetAttributes(sourceFile , FileAttributes.Normal);
					File.Delete(sourceFile);
				} // End For
			} // End If
			else if (File.Exists(mSourceFile))
			{
				if (File.Exists(mDestFile))
				{
					File.SetAttributes(mDestFile, FileAttributes.Normal);
				}
				File.Copy(mSourceFile, mDestFile, true);
				File.SetAttributes(mSourceFile , FileAttributes.Normal);
				File.Delete(mSourceFile);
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
			get { return "Moves a file from one location to another"; }
		}

		public ICollection ParameterDefs
		{
			get
			{
				ArrayList defs = new ArrayList();

				defs.Add(new FileParamDef(PARAM_SOURCEFILE, "File to be moved"));
				defs.Add(new FileParamDef(PARAM_DESTFILE, "Destination filename"));
				return defs;
			}
		}

	}
}
