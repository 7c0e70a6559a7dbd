using System;
using Sytarix.Interface;

namespace DotNet
{
	/// <summary>
	/// Compiles C# source files into a library, module or application.
	/// </summary>
	public class CSC : ICommand
	{
		//
		// Command "parameters HTML"
		//
		// <HTML>
		// <P ALIGN="center"></P>
		// <P>The following parameters are supported:</P>
		// <P><B>SourceFiles</B>
		// <P><I> List of files that are to be compiled.</I><BR>
		// Example:
		// <BLOCKQUOTE><TT><FONT color=cornflowerblue>&lt;</FONT>
		// <FONT color=cornflowerblue></FONT><FONT color=crimson>Param</FONT>
		// <FONT color=crimson> name</FONT><FONT color=#69005d>=</FONT><FONT color=#8c5e13>&quot;SourceFiles&quot;</FONT>
		// <FONT color=crimson>value</FONT><FONT color=#69005d>=</FONT><FONT color=#8c5e13>&quot;file1.cs;file2.cs&quot;</FONT>
		// <FONT color=cornflowerblue>/&gt;</FONT></TT></BLOCKQUOTE>
		// <P><B>Target</B>
		// <P><I> Indicates the target of the build.</I>&nbsp;&nbsp; Valid Values: 
		// Module, Library, WindowsApp, ConsoleApp </P>
		// Example:
		// <BLOCKQUOTE>
		//   <P><TT><FONT color=cornflowerblue>&lt;</FONT><FONT color=cornflowerblue></FONT><FONT color=crimson>Param</FONT>
		// <FONT color=crimson> name</FONT><FONT color=#69005d>=</FONT><FONT color=#8c5e13>&quot;Target&quot;</FONT>
		// <FONT color=crimson>value</FONT><FONT color=#69005d>=</FONT><FONT color=#8c5e13>&quot;Library&quot;</FONT>
		// <FONT color=cornflowerblue>/&gt;</FONT></TT></P></BLOCKQUOTE>
		// <P><B>Output</B>
		// <P><I> Name of output file to produce.</I>&nbsp;&nbsp;
		// Example:
		// <TABLE border=0>
		//   <TR>
		//     <TD>
		// <BLOCKQUOTE>
		//   <P><TT><FONT color=cornflowerblue>&lt;</FONT><FONT color=cornflowerblue></FONT><FONT color=crimson>Param</FONT>
		// <FONT color=crimson> name</FONT><FONT color=#69005d>=</FONT><FONT color=#8c5e13>&quot;Output&quot;</FONT>
		// <FONT color=crimson> value</FONT><FONT color=#69005d>=</FONT><FONT color=#8c5e13>&quot;utility.dll&quot;</FONT>
		// <FONT color=cornflowerblue>/&gt;</FONT></TT></P></BLOCKQUOTE>
		// </TABLE>
		// <P><B>BaseDir</B>
		// <P><I> Base directory where files are to be located and written.</I>&nbsp;
		// Example:
		// <BLOCKQUOTE>
		//   <P><TT><FONT color=cornflowerblue>&lt;</FONT><FONT color=cornflowerblue></FONT><FONT color=crimson>Param</FONT>
		// <FONT color=crimson> name</FONT><FONT color=#69005d>=</FONT><FONT color=#8c5e13>&quot;BaseDir&quot;</FONT>
		// <FONT color=crimson> value</FONT><FONT color=#69005d>=</FONT><FONT color=#8c5e13>&quot;..\..&quot;</FONT>
		// <FONT color=cornflowerblue>/&gt;</FONT></TT></P></BLOCKQUOTE>
		// <P><B>IncludeDebugInfo</B>
		// <P><I> Indicates if debug information is to be included in the build.</I>
		// Use &quot;<FONT color=#8b0000>true</FONT>&quot; or &quot;<FONT color=#8b0000>false</FONT>&quot;.
		// <TABLE border=0>
		//   <TR>
		//     <TD>
		//       Example:
		// <BLOCKQUOTE>
		//   <P><TT><FONT color=cornflowerblue>&lt;</FONT><FONT color=cornflowerblue></FONT><FONT color=crimson>Param</FONT>
		// <FONT color=crimson> name</FONT><FONT color=#69005d>=</FONT><FONT color=#8c5e13>&quot;IncludeDebugInfo&quot;</FONT>
		// <FONT color=crimson> value</FONT><FONT color=#69005d>=</FONT><FONT color=#8c5e13>&quot;true&quot;</FONT>
		// <FONT color=cornflowerblue>/&gt;</FONT></TT></P></BLOCKQUOTE>
		// </TABLE>
		// </HTML>
		//

		private const string PARAM_SOURCEFILES = "SourceFiles";
		private const string PARAM_TARGET      = "Target";
		private const string PARAM_OUTPUT      = "Output";
		private const string PARAM_BASEDIR     = "BaseDir";
		private const string PARAM_INCLUDEDBG  = "IncludeDebugInfo";
		private const string DESCRIPTION	   = "C# .NET Compiler";

		#region Command Overrides
		//
		// ICommand Implementation (Common to all commands)
		//
		public string Name 
		{ 
			get 
			{
				// Reports the runtime class name, so a subclass reports its own name rather than
				// "CSC".
				return GetType().Name;
			}
		}

		/// <summary>
		/// Puts every setting back to its initial field value, so one instance can be configured
		/// again from scratch.
		/// </summary>
		public void Clear()
		{
			// clears the parameter values
			mSourceFiles = "";
			mTarget      = "";
			mOutput      = "";
			mBaseDir     = "";
			mIncludeDebugInfo = false;
		}

		public void Execute(ILogWriter writer)
		{
			Compiler.Compile(new Microsoft.CSharp.CSharpCodeProvider(), writer, mSourceFiles, mTarget, mOutput, mBaseDir, mIncludeDebugInfo);
		}

		/// <summary>
		/// Parameter names match case-sensitively against the constants; a later call for the same
		/// name overwrites the earlier value.
		/// </summary>
		public void SetParamValue(string name, string value)
		{
			switch(name)
			{
				case PARAM_SOURCEFILES:
					mSourceFiles = value;
					break;

				case PARAM_TARGET:
					mTarget = value;
					break;

				case PARAM_OUTPUT:
					mOutput = value;
					break;

				case PARAM_BASEDIR:
					mBaseDir = value;
					break;
				case PARAM_INCLUDEDBG:
					// Any casing of "true" gives true and every other text gives false, so "yes"
					// or "1" means false; a null value throws NullReferenceException.
					mIncludeDebugInfo = ((value.ToLower() == "true") ? true : false);
					break;

				default:
					// Unknown names fail here instead of being ignored, so a misspelt parameter
					// stops the command.
					throw new System.ArgumentOutOfRangeException(name,value,"Parameter not allowed");
			}
		}

		public string Description
		{
			get 
			{
				return DESCRIPTION;
			}
		}

		/// <summary>
		/// A new list is built on every read, so callers may change it without affecting later
		/// reads.
		/// </summary>
		public System.Collections.ICollection ParameterDefs
		{
			get
			{
				System.Collections.ArrayList list = new System.Collections.ArrayList();
				list.Add(new DirectoryParamDef(PARAM_BASEDIR, "Base Directory for finding and writing files"));
				// These four choices must stay in step with the Target values listed in the
				// header.
				list.Add(new ChoiceParamDef(PARAM_TARGET, "Target of the build", new string[] {"Module","Library","WindowsApp","ConsoleApp"}));
				list.Add(new FileParamDef(PARAM_OUTPUT, "Name of output file"));
				// Plain text, so the whole source list arrives as one string, for example
				// "file1.cs;file2.cs", and is stored unsplit.
				list.Add(new TextParamDef(PARAM_SOURCEFILES, "List of source files to compile"));
				list.Add(new BoolParamDef(PARAM_INCLUDEDBG, "Indicates if the build should include debug information"));

				return list;
			}
		}
		#endregion Command Overrides

		private string mSourceFiles = "";
		private string mTarget = "";
		private string mOutput = "";
		private string mBaseDir = "";
		private bool   mIncludeDebugInfo = false;
	}
}
