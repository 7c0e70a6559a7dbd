using System;
using System.Text;
using Sytarix.Interface;

namespace Sytarix.Tests
{
	/// <summary>
	/// Test helper: an ILogWriter that keeps what is written, lines ending in "\n".
	/// </summary>
	internal class TestLog : ILogWriter
	{
		public StringBuilder Text = new StringBuilder();
		public void WriteLine(string line) { Text.Append(line + "\n"); }
		public void Write(string data) { Text.Append(data); }
		public void Write(Exception exception) { Text.Append(exception.Message + "\n"); }
		public void WriteLine() { Text.Append("\n"); }
		public override string ToString() { return Text.ToString(); }
	}
}
