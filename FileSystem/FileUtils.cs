using System;
using System.IO;

namespace FileSystem
{
	/// <summary>
	/// Static text-file helpers used by the tests. The private constructor stops anyone creating an
	/// instance.
	/// </summary>
	sealed internal class FileUtils
	{
		private FileUtils()
		{
		}


		static public string ReadFile(String filename)
		{
			FileStream fStream = null;
			StreamReader sRead = null;
			try
			{
				fStream = new FileStream(filename, FileMode.Open, FileAccess.Read);
				sRead = new StreamReader(fStream);
				return sRead.ReadToEnd();
			} // End Try
			finally
			{
				// Closing the reader also closes the stream beneath it. Closing the stream a
				// second time does no harm.
				if (sRead != null)
				{
					sRead.Close();
					sRead = null;
				} // End If
				if (fStream != null)
				{
					fStream.Close() ;
					fStream = null;
				} // End If
			} // End Finally
		} // End Method


		static public void WriteFile(String filename, String contents)
		{
			FileStream fStream = null;
			StreamWriter sWrite = null;
			try
			{
				// Truncate empties an existing file, and CreateNew makes a missing one. CreateNew
				// throws if the file appears between the check and the open.
				if (File.Exists(filename))
				{
					fStream = new FileStream(filename,FileMode.Truncate, FileAccess.Write);
				} 
				else
				{
					fStream = new FileStream(filename,FileMode.CreateNew, FileAccess.Write);
				} // End If
				
				sWrite = new StreamWriter(fStream);
				sWrite.Write(contents);
				sWrite.Flush();
			} // End Try
			finally
			{
				if (sWrite != null)
				{
					sWrite.Close();
					sWrite = null;
				} // End If
				if (fStream != null)
				{
					fStream.Close() ;
					fStream = null;
				} // End If
			} // End Finally
		} // End Method
	} // End Class
} // End Namespace
