/*
 * Executes single build instructions. It looks up a command object by library and command name,
 * expands tokens in each parameter value, and runs the command. All output goes through a private
 * proxy that forwards to the caller's current writer and also keeps a copy of the text, so a later
 * instruction can insert everything logged so far through @OUTPUT@. The public fields are read at
 * substitution time and should be set before ExecuteInstruction is called.
 */
using System;
using System.Collections;
using System.Text;

using Sytarix.Data;
using Sytarix.Interface;

namespace Sytarix.BuildExec
{
	public class Executor
	{
		/// <summary>
		/// For exceptions only the message goes into the buffer, while the full exception is
		/// forwarded. With no Writer set, text is only buffered.
		/// </summary>
		private class LogWriterProxy : Sytarix.Interface.ILogWriter
		{
			public StringBuilder OutputText = new StringBuilder();
			public Sytarix.Interface.ILogWriter Writer = null;

			public void WriteLine()
			{
				OutputText.Append("\r\n");
				if (Writer != null)
					Writer.WriteLine();
			}

			public void WriteLine(string line)
			{
				OutputText.Append(line + "\r\n");
				if (Writer != null)
					Writer.WriteLine(line);
			}

			public void Write(Exception exception)
			{
				OutputText.Append("\r\nEXCEPTION: " + exception.Message + "\r\n\r\n");
				if (Writer != null)
					Writer.Write(exception);
			}

			public void Write(String data)
			{
				OutputText.Append(data);
				if (Writer != null)
					Writer.Write(data);
			}
		}

		private LogWriterProxy logProxy = new LogWriterProxy();
		public string BuildFile = "Unspecified";
		public Sytarix.Data.Version Version = new Sytarix.Data.Version();
		public Sytarix.Data.VariableList Variables = new Sytarix.Data.VariableList();
		public Hashtable Libraries = new Hashtable();

		/// <summary>
		/// Libraries maps a library name to a Hashtable of command objects keyed by command name.
		/// The same object is returned on every lookup.
		/// </summary>
		private ICommand GetCommand(string libName, string cmdName)
		{
			if (Libraries.ContainsKey(libName))
			{
				Hashtable library = (Hashtable)Libraries[libName];
				if (library.ContainsKey(cmdName))
				{
					return (ICommand)library[cmdName];
				}
				else
				{
					throw new NotImplementedException("Command: " + cmdName + " could not be found in " + libName);
				}
			}
			else
			{
				throw new NotImplementedException("Library: " + libName + " could not be found");
			}
		}
		
		private string PreprocessParamValue(string value)
		{
			string rval = value;
			
			foreach (Sytarix.Data.Variable variable in this.Variables)
				rval = rval.Replace("%" + variable.Name + "%", variable.Value);
			
			rval = rval.Replace("@VERSION@", this.Version.VersionString);
			rval = rval.Replace("@VMAJOR@", this.Version.Major.ToString());
			rval = rval.Replace("@VMINOR@", this.Version.Minor.ToString());
			rval = rval.Replace("@VREVISION@", this.Version.Revision.ToString());
			rval = rval.Replace("@VBUILD@", this.Version.Build.ToString());
			
			rval = rval.Replace("@DATE@", System.DateTime.Now.ToString("MM/dd/yyyy"));
			rval = rval.Replace("@TIME@", System.DateTime.Now.ToString("HH:mm"));
			
			rval = rval.Replace("@BUILDFILE@", this.BuildFile);
			
			// This is expanded last, so tokens inside logged text stay literal.
			rval = rval.Replace("@OUTPUT@", logProxy.OutputText.ToString());
			
			return rval;
		}
		
		/// <summary>
		/// Parameters are set on a shared command object from the library, which is cleared first,
		/// so a parameter the instruction leaves out has its default, not a value from an earlier use.
		/// </summary>
		public void ExecuteInstruction(ILogWriter logWriter, Instruction instruction)
		{
			this.logProxy.Writer = logWriter;
			
			// A missing library or command throws here, before the try below, so IgnoreFail does
			// not cover it.
			ICommand objCmd = GetCommand(instruction.Library, instruction.Command);
			objCmd.Clear();
			
			foreach (Parameter param in instruction.Parameters)
			{
				objCmd.SetParamValue(param.Name, PreprocessParamValue(param.Value));
			}
			
			logProxy.WriteLine("   " + instruction.DisplayName);
			try
			{
				objCmd.Execute(this.logProxy);
			}
			catch
			{
				logProxy.WriteLine("   " + instruction.Command + " FAILED.");
				if (instruction.IgnoreFail)
				{
					logProxy.WriteLine("      Continue Processing...");
				}
				else
				{
					throw;
				}
			}
		}		
	}
}
