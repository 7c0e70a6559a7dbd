using System.IO;

namespace DotNet
{
	/// <summary>
	/// Only static helpers; the private constructor prevents creating instances.
	/// </summary>
	internal sealed class FileUtils
	{
		private FileUtils()
		{}

		// Read a file into a string
		public static string ReadFile(string filename)
		{
			FileStream infile = null;
			StreamReader reader = null;
			try
			{
				infile = new FileStream(filename, FileMode.Open, FileAccess.Read);
				reader = new StreamReader(infile);
				// The finally block still closes both objects when reading throws, so the file is
				// not left locked.
				return reader.ReadToEnd();
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
					reader = null;
				}
		
				if (infile != null)
				{
					infile.Close();
					infile = null;
				}
			}
		}

		// This is a public method with static scope. Can be invoked from other classes
		// Name of the procedure = WriteFile.
		public static void WriteFile(string filename, string contents)
		{
			FileStream outfile = null;
			StreamWriter writer = null;
			try
			{
				// An existing file is emptied before writing, so shorter contents leave no old
				// tail; CreateNew throws if another process creates the file between the check and
				// this call.
				if (File.Exists(filename))
				{
					outfile = new FileStream(filename, FileMode.Truncate, FileAccess.Write);
				}
				else
				{
					outfile = new FileStream(filename, FileMode.CreateNew, FileAccess.Write);
				}

				writer = new StreamWriter(outfile);
				writer.Write(contents);
				writer.Flush();
			}
			finally
			{
				if (writer != null)
				{
					writer.Close();
					writer = null;
				}
		
				if (outfile != null)
				{
					outfile.Close();
					outfile = null;
				}
			}
		}
	}
}
