using System;
using Sytarix.Interface;

namespace DotNet
{
	/// <summary>
	/// Replaces the assembly version attribute in a source file with the configured Version text.
	/// </summary>
	public class UpdateVersion : ICommand
	{
		//
		// Command "parameters HTML"
		//
		// <HTML>
		// <P ALIGN="center"></P>
		// <P>The following parameters are supported:</P>
		// <P><B>Filename</B>
		// <P><I> Full name of the version file.</I>&nbsp;
		// Example:
		// <BLOCKQUOTE>
		//   <P><TT><FONT color=cornflowerblue>&lt;</FONT><FONT color=cornflowerblue></FONT><FONT color=crimson>Param</FONT>
		// <FONT color=crimson> name</FONT><FONT color=#69005d>=</FONT><FONT color=#8c5e13>&quot;Filename&quot;</FONT>
		// <FONT color=crimson> value</FONT><FONT color=#69005d>=</FONT><FONT color=#8c5e13>&quot;AssemblyInfo.cs&quot;</FONT>
		// <FONT color=cornflowerblue>/&gt;</FONT></TT></P></BLOCKQUOTE>
		// <P><B>Version</B>
		// <P><I> Version of the assembly.</I>&nbsp;
		// Example:
		// <BLOCKQUOTE>
		//   <P><TT><FONT color=cornflowerblue>&lt;</FONT><FONT color=cornflowerblue></FONT><FONT color=crimson>Param</FONT>
		// <FONT color=crimson> name</FONT><FONT color=#69005d>=</FONT><FONT color=#8c5e13>&quot;Version&quot;</FONT>
		// <FONT color=crimson> value</FONT><FONT color=#69005d>=</FONT><FONT color=#8c5e13>&quot;1.3.4.99&quot;</FONT>
		// <FONT color=cornflowerblue>/&gt;</FONT></TT></P></BLOCKQUOTE>
		// </HTML>
		//

		private const string PARAM_FILENAME = "Filename";
        private const string PARAM_VERSION  = "Version";
        /// <summary>
        /// '.' does not match a line break, so the attribute must sit on one line. A commented-out
        /// attribute matches as well: "// [assembly: AssemblyVersion("1.0.*")]" keeps its "//" and
        /// gets the new version.
        /// </summary>
        private const string VERSION_REG_EXP = "\\[.*assembly.*:.*AssemblyVersion.*\\(.*\"(.*)\".*\\).*]";

		#region Command Overrides
		//
		// ICommand Implementation (Common to all commands)
		//
		public string Name 
		{ 
			get 
			{
				return GetType().Name;
			}
		}

		public void Clear()
		{
			// clears the parameter values
			mFilename = "";
			mVersion  = "";
		}

		public void Execute(ILogWriter writer)
		{
			// Throws when the file does not exist, before anything is written.
			string content = FileUtils.ReadFile(mFilename);
			string newVersion = "[assembly: AssemblyVersion(\"" + mVersion + "\")]";
            // Every match is replaced. With no match the content is unchanged but still written
            // back. A '$' inside Version is read as a substitution token.
            content = System.Text.RegularExpressions.Regex.Replace(content,VERSION_REG_EXP,newVersion);
            // The whole file is rewritten in place with no backup, so a failed write can leave it
            // truncated.
            FileUtils.WriteFile(mFilename,content);
		}

		public void SetParamValue(string name, string value)
		{
			switch(name)
			{
				case PARAM_FILENAME:
					mFilename = value;
					// Stored as given; the path is not resolved until Execute.
					break;
				case PARAM_VERSION:
					mVersion  = value;
					break;
				default:
					throw new System.ArgumentOutOfRangeException(name,value,"Parameter not allowed");
			}
		}

		public string Description
		{
			get 
			{
				return "Updates the version of a Dot Net assembly file.";
			}
		}

		public System.Collections.ICollection ParameterDefs
		{
			get
			{
				System.Collections.ArrayList list = new System.Collections.ArrayList();
				list.Add(new FileParamDef(PARAM_FILENAME, "Full name of the file to be modified", @"AssemblyInfo.cs"));
				// "#VERSION#" is only the default value offered by the parameter definition; if it
				// is not replaced, it is written into the file as the version.
				list.Add(new TextParamDef(PARAM_VERSION, "Version information to be included in the file", "#VERSION#"));

				return list;
			}
		}
		#endregion Command Overrides

		private string mFilename = "";
		private string mVersion  = "";
    }
}
