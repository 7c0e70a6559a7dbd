/*
 * Deletes every file matching a path that ends in a file name or wildcard pattern, and writes one
 * log line per deleted file to the supplied writer.
 */
using System;
using Sytarix.Interface;
using System.IO;
using System.Collections;

namespace FileSystem
{
	public class DeleteFile : ICommand
	{
		private const String PARAM_FILENAME = "Filename";

		private String mFilename = "";

		public String Name
		{
			get{ return this.GetType().Name; }
		}

		public void Clear()	
		{
			mFilename = "";
		}

		public void Execute(ILogWriter writer)
		{
			// Splitting at the last backslash gives the folder and the pattern, e.g.
			// Testing\test*.txt yields Testing and test*.txt. A name without a backslash makes
			// Substring(0, -1) throw, and a pattern with no match deletes and logs nothing.
			int lastSlashIndex = mFilename.LastIndexOf("\\");
			string searchSpec = mFilename.Substring(lastSlashIndex + 1);
			string filePath = mFilename.Substring(0, lastSlashIndex);

			// Delete file or files
			String[] files = Directory.GetFiles(filePath, searchSpec);
			foreach (String file in files)
			{
				File.Delete(file);
				writer.WriteLine(file + " deleted.");
			} // End Foreach
		}

		public void SetParamValue(string name, string value)
		{
			switch (name)
			{
				case PARAM_FILENAME:
					mFilename = value;
					break;

				default:
					throw new ArgumentOutOfRangeException(name, value, "Parameter not allowed");
			}
		}

		public String Description
		{
			get{ return "Deletes a file from the file system"; }
		}

		public ICollection ParameterDefs
		{
			get
			{
				ArrayList defs = new ArrayList();

				defs.Add(new FileParamDef(PARAM_FILENAME, "File to be deleted"));
				return defs;
			}
		}
	}
}
