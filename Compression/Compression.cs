using System;
using System.IO;

using Sytarix.Interface;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksums;

namespace Compression
{
	public class LibraryDef : Sytarix.Interface._LibraryDef
	{
		public LibraryDef()
		{
			mDescription = "Provides access to compression algorithms.";
		}
	}

	public class UnZip : ICommand
	{
		private string mZipFilename = "";
		private string mDestination = "";
		private bool mUsePaths = false;

		private const string PARAM_ZIPFILE		= "ZipFilename";
		private const string PARAM_DESTINATION	= "DestinationDir";
		private const string PARAM_USEPATHS		= "UsePaths";

		public string Name
		{
			get{return this.GetType().Name;}
		}

		public void Clear()
		{
			mZipFilename = "";
			mDestination = "";
			mUsePaths = false;
		}

		public void Execute(ILogWriter writer)
		{
			//If the destination dir does not exist, then create it
			if(!Directory.Exists(mDestination))
			{
				Directory.CreateDirectory(mDestination);
			}

			string dest = mDestination + (mDestination.EndsWith("\\")?"":"\\");
			// The trailing backslash added above makes destRoot end in a separator, so the prefix
			// check in CheckWithinDestination cannot accept a sibling folder such as "C:\out2" for
			// a destination of "C:\out".
			string destRoot = Path.GetFullPath(dest.Replace('\\', Path.DirectorySeparatorChar));

			ZipInputStream s = new ZipInputStream(File.OpenRead(mZipFilename));

			ZipEntry theEntry;
			while ((theEntry = s.GetNextEntry()) != null)
			{

				string filePath = "";
				//If the path is being used, create the complete path
				if(mUsePaths)
				{
					filePath = theEntry.Name.Replace("/","\\");
					// The check runs before any directory is created, so an entry name with ".."
					// segments that escapes the destination throws before anything is written
					// outside it.
					CheckWithinDestination(destRoot, dest + filePath);
					//Get just the path
					int last = filePath.LastIndexOf("\\");
					if(last != -1)
					{
						//Pull out the directory path
						string dirName = "";
						dirName = filePath.Substring(0,last);
						//If the directory does not exist, then create it
						if(!Directory.Exists(dest + dirName))
						{
							Directory.CreateDirectory(dest + dirName) ;
						}
					}
				}
				else
				{
					//Pull off just the filename
					filePath = theEntry.Name.Replace("/","\\");

					int last = filePath.LastIndexOf("\\");
					if(last != -1)
					{
						filePath = filePath.Substring(last + 1);
					}
					// Checked after the path is stripped, since only the bare file name is joined
					// to the destination here.
					CheckWithinDestination(destRoot, dest + filePath);
				}

				// The entry is read until Read returns 0, which also finishes it before the next
				// GetNextEntry; its size is not needed, as an entry whose size is stored only after
				// its data reports -1.
				MemoryStream content = new MemoryStream();
				byte[] buffer = new byte[4096];
				for (int n; (n = s.Read(buffer, 0, buffer.Length)) > 0; )
					content.Write(buffer, 0, n);
				byte[] data = content.ToArray();

				// create file on disk
				if (!theEntry.IsDirectory)
				{
					FileStream streamWriter = File.Create(dest + filePath);

					// Write out content
					BinaryWriter binaryWriter = new BinaryWriter(streamWriter);
					binaryWriter.Write(data, 0, data.Length);
					binaryWriter.Close();

					streamWriter.Close();
				}
			}
			s.Close();
		}

		private static void CheckWithinDestination(string destRoot, string path)
		{
			string fullPath = Path.GetFullPath(path.Replace('\\', Path.DirectorySeparatorChar));
			// Case is ignored because Windows paths are case-insensitive; both sides have already
			// gone through GetFullPath, with the platform's separator put in for backslashes.
			if(!fullPath.StartsWith(destRoot, StringComparison.OrdinalIgnoreCase))
			{
				throw new IOException("Zip entry resolves outside the destination directory: " + path);
			}
		}

		public void SetParamValue(string name, string value)
		{
			switch (name)
			{
				case PARAM_ZIPFILE:
				mZipFilename = value;
				break;

				case PARAM_DESTINATION:
				mDestination = value;
				break;

				case PARAM_USEPATHS:
				// Any value other than "true", in any casing, turns the option off, including an
				// empty string.
				mUsePaths = (value.ToLower() == "true" ? true : false);
				break;
				
				default:
				throw new ArgumentOutOfRangeException(name, value, "Parameter not allowed");
			}
		}

		public string Description
		{
			get{return "Unzips files to a destination directory";}
		}

		public System.Collections.ICollection ParameterDefs
		{
			get
			{
				System.Collections.ArrayList parms = new System.Collections.ArrayList();
				parms.Add(new FileParamDef(PARAM_ZIPFILE, "File to unzip", "", "Required Parameters"));
				parms.Add(new DirectoryParamDef(PARAM_DESTINATION, "Destination Directory", "", "Required Parameters"));
				parms.Add(new BoolParamDef(PARAM_USEPATHS, "Indicates whether to use the stored path information in the unzip function", "", "Required Parameters"));
				return parms;
			}
		}

	}


	public class Zip : ICommand
	{
		private string mZipFilename = "";
		private string mPath = "";
		private bool mIncludeSubDirs = false;
		private bool mPreservePaths = false;

		private const string PARAM_ZIPFILENAME	= "ZipFilename";
		private const string PARAM_PATH			= "ToZipPath";
		private const string PARAM_INCLUDESUBDIRS = "IncludeSubDirs";
		private const string PARAM_PRESERVEPATHS	= "PreservePaths";

		public string Name
		{
			get{return this.GetType().Name;}
		}

		public void Clear()
		{
			mZipFilename = "";
			mPath = "";
			mIncludeSubDirs = false;
			mPreservePaths = false;
		}

		public void Execute(ILogWriter writer)
		{
			FileStream fsOut = File.Create(mZipFilename);
			ZipOutputStream zipStream = new ZipOutputStream(fsOut);

			// Level 5 trades speed against size; SharpZipLib accepts 0 to 9.
			zipStream.SetLevel(5); // 0 - store only to 9 - means best compression

			if(Directory.Exists(mPath))
			{
				//All files in the directory
				ZipFiles(zipStream, mPath, "*.*", "");
			}
			else
			{
				// With no backslash, last is -1, and a bare file name is looked for in the current
				// directory.
				int last = mPath.LastIndexOf("\\");
				string filename = mPath.Substring(last+1);
				string dir = last == -1 ? "." : mPath.Substring(0,last);

				ZipFiles(zipStream, dir, filename, "");
			}

			//Finish the Zip File
			zipStream.Finish();
			zipStream.Close();
		}

		private void ZipFiles(ZipOutputStream zipStream, string dir, string searchPattern, string rootDir)
		{
			//If sub-directories are included, recurse into them
			if(mIncludeSubDirs)
			{
				// Every subdirectory is searched; the pattern applies to the files in each.
				string[] dirs = Directory.GetDirectories(dir);
				foreach (string file in dirs)
				{
					DirectoryInfo di = new DirectoryInfo(file);
					// rootDir accumulates the relative folder chain, e.g. "a\b\", which becomes
					// the entry prefix when paths are preserved.
					ZipFiles(zipStream, di.FullName, searchPattern, rootDir + di.Name + "\\");
				}
			}

			//Add all files at the current directory level
			string[] files = Directory.GetFiles(dir, searchPattern);
			foreach (string file in files)
			{
				FileInfo fi = new FileInfo(file);

				//Create the zip entry name
				string entryName = "";
				if(mPreservePaths)
				{
					// Without preserved paths, files of the same name in different subdirectories
					// produce duplicate entry names.
					entryName = rootDir + fi.Name;
				}
				else
				{
					entryName = fi.Name;
				}

				//Create the checksum
				Crc32 crc = new Crc32();
				FileStream fs = File.OpenRead(fi.FullName);

				// The whole file is read into memory so its CRC and size can be set on the entry
				// before PutNextEntry writes the header.
				byte[] content = new byte[fs.Length];
				fs.Read(content, 0, content.Length);
				
				ZipEntry entry = new ZipEntry(entryName);

				entry.Size = fs.Length;
				fs.Close();

				// Reset is for a new instance here; a fresh Crc32 per file keeps each checksum
				// independent.
				crc.Reset();
				crc.Update(content);
				entry.Crc  = crc.Value;

				zipStream.PutNextEntry(entry);

				//Write the file contents
				zipStream.Write(content, 0, content.Length);
			}
		}

		public void SetParamValue(string name, string value)
		{
			switch (name)
			{
				case PARAM_ZIPFILENAME:
				mZipFilename = value;
				break;

				case PARAM_PATH:
				mPath = value;
				break;

				case PARAM_INCLUDESUBDIRS:
				mIncludeSubDirs = (value.ToLower() == "true" ? true : false);
				break;

				case PARAM_PRESERVEPATHS:
				mPreservePaths = (value.ToLower() == "true" ? true : false);
				break;
				
				default:
				throw new ArgumentOutOfRangeException(name, value, "Parameter not allowed");
			}
		}

		public string Description
		{
			get{return "Adds files to a zip file";}
		}

		public System.Collections.ICollection ParameterDefs
		{
			get
			{
				System.Collections.ArrayList parms = new System.Collections.ArrayList();
				parms.Add(new FileParamDef(PARAM_ZIPFILENAME, "Zip file that will be created", "", "Required Parameters"));
				parms.Add(new FileParamDef(PARAM_PATH, "File or Directory to include in the zip file.  Wildcards are accepted.", "", "Required Parameters"));
				parms.Add(new BoolParamDef(PARAM_INCLUDESUBDIRS, "Indicates if any sub-directories should also be zipped", "", "Required Parameters"));
				parms.Add(new BoolParamDef(PARAM_PRESERVEPATHS, "Indicates if the path information should be preserved for the compressed files", "", "Required Parameters"));
				return parms;
			}
		}
	}
}
