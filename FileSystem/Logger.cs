/*
 * Records everything written through the log interface in memory for the tests. LastWritten holds
 * the latest entry and FullContents accumulates every entry. GetInstance returns one shared
 * instance, so entries from all tests pile up until Clear is called.
 */
using System;
using Sytarix.Interface;

namespace FileSystem
{
	internal class Logger : ILogWriter
	{
		public void Clear()
		{
			FullContents = "";
			LastWritten = "";
		}

		private static readonly Logger _inst = new Logger();
		public string LastWritten="";
		public string FullContents="";

		public static Logger GetInstance()
		{
			return _inst;
		}

		public void WriteLine(string line)
		{
			LastWritten = line+"\r\n";
			FullContents += LastWritten;
		}

		public void Write(string data)
		{
			LastWritten = data;
			FullContents += LastWritten;
		}

		public void Write(System.Exception exception)
		{
			LastWritten = exception.Message+"\r\n"+exception.StackTrace;
			FullContents += LastWritten;
		}

		public void WriteLine()
		{
			LastWritten="\r\n";
			FullContents += LastWritten;
		}

	}
}
