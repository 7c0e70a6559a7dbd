/*
 * Keeps everything written to it in memory: FullContents accumulates all text, while LastWritten
 * holds only the most recent piece. One shared instance comes from GetInstance, so Clear must be
 * called before each use to drop earlier output.
 */
using System;
using Sytarix.Interface;

namespace Core
{
    /// <summary>
    /// Summary description for Logger.
    /// </summary>
    class Logger : Sytarix.Interface.ILogWriter
    {
        public void Clear()
        {
            FullContents = "";
            LastWritten = "";
        }

        static Logger _inst = new Logger();

        public static Logger GetInstance()
        {
            return _inst;
        }

        public void WriteLine(string line)
        {
            // CRLF is appended, so "abc" gives LastWritten "abc\r\n", and that whole string is
            // added to FullContents.
            LastWritten = line + "\r\n";
            FullContents += LastWritten;
        }

        public void Write(string data)
        {
            LastWritten = data;
            FullContents += LastWritten;
        }

        public void Write(Exception exception)
        {
            LastWritten = exception.Message + "\r\n" + exception.StackTrace;
            FullContents += LastWritten;
        }

        public void WriteLine()
        {
            LastWritten = "\r\n";
            FullContents += LastWritten;
        }

        public string LastWritten = "";
        public string FullContents = "";
    }
}
