/*
 * Runs the nunit-console executable as a command and fails when its output reports any failures.
 * The host lists parameters through ParameterDefs and stores them by name with SetParamValue, and
 * Clear resets them. Execute builds quoted arguments from the stored values and runs the console
 * with its standard output captured. It can then apply an XSL transform to the XML result and log
 * the text, and it parses the failure count from the captured output.
 */
using System;
using System.Diagnostics; 
using Sytarix.Interface;

namespace NUnit 
{
	/// <summary>
	/// Summary description for LibraryDef.
	/// </summary>
	public class LibraryDef : _LibraryDef
	{
		#region Constructor
		public LibraryDef()
		{
			mDescription = "Provides access to the NUnit unit testing framework";
		}
		#endregion
	}

	public class RunTest : ICommand
	{
		#region Member variables
		const string PARAM_NUNITCONSOLE = "NUnitConsoleFileLoc"; 
		const string PARAM_ASSEMBLY = "AssemblyFilename"; 
		const string PARAM_FIXTURE = "Fixture"; 
		const string PARAM_OUTPUT = "OutputFilename";
		const string PARAM_TRANSFORM = "TransformFilename"; 

		/// <summary>
		/// Every value starts empty, and Clear resets it to empty; an empty fixture, output or
		/// transform leaves that step out.
		/// </summary>
		string mNUnitConsoleFilename = ""; 
		string mAssemblyFilename = ""; 
		string mFixture = ""; 
		string mOutputFilename = "";
		string mTransformFilename = ""; 
		#endregion

      
		#region Properties

		#region Name
		public string Name
		{ 
			get {return GetType().Name;}
		}
		#endregion

		#region Description
		public string Description
		{ 
			get {return "Runs a NUnit test or tests";}
		}
		#endregion

		#region ParameterDefs
		public System.Collections.ICollection ParameterDefs
		{ 
			get
			{ 
				// A new list is built on each read, and its names match the cases in
				// SetParamValue.
				System.Collections.ArrayList paramDefs = new System.Collections.ArrayList();

				paramDefs.Add(new TextParamDef(PARAM_NUNITCONSOLE, "Full path to nunit-console.exe")); 
				paramDefs.Add(new TextParamDef(PARAM_ASSEMBLY, "Full path to the assembly file to be tested")); 
				paramDefs.Add(new TextParamDef(PARAM_FIXTURE, "Name of the fixture to test - blank tests all fixtures")); 
				paramDefs.Add(new TextParamDef(PARAM_OUTPUT, "Full path to the output XML file"));
				paramDefs.Add(new TextParamDef(PARAM_TRANSFORM, "Full path to the XSL transformation file for the output file"));

				return paramDefs; 
			}
		}
		#endregion

		
		#endregion


		#region Methods

		#region Clear
		public void Clear()
		{ 
			mNUnitConsoleFilename = ""; 
			mAssemblyFilename = ""; 
			mFixture = ""; 
			mOutputFilename = ""; 
			mTransformFilename = ""; 
		}
		#endregion

		#region Execute
		public void Execute(ILogWriter writer)
		{ 
			// The assembly goes first and options start with '-', the form nunit-console 2.6 takes on
			// every platform.
			string argString = QuoteArg(mAssemblyFilename);
			// Example: assembly C:\a.dll with fixture My.Tests gives "C:\a.dll"
			// -fixture:"My.Tests", each value in double quotes.
			if (mFixture != null && mFixture.Length > 0) 
				argString = argString + " -fixture:" + QuoteArg(mFixture); 
			if (mOutputFilename != null && mOutputFilename.Length > 0)
				argString = argString + " -xml:" + QuoteArg(mOutputFilename);

			// Create the nunit-console startup info
			ProcessStartInfo psi = new ProcessStartInfo( mNUnitConsoleFilename, argString ); 
			psi.CreateNoWindow = true; 
			psi.RedirectStandardOutput = true; 
			// Redirecting standard output requires UseShellExecute to be false.
			psi.UseShellExecute = false; 
			// Start the nunit-console process and wait for it to finish
			Process proc = Process.Start( psi );
			// Output is read to the end before WaitForExit, so a full output buffer cannot block
			// the child while this thread waits.
			string contents = proc.StandardOutput.ReadToEnd();
			proc.WaitForExit();
			proc.Close();

			// nunit-console 2.5 and later have no transform option, so the XSL is applied here to
			// the XML result, and the text it gives goes to the log.
			if (mTransformFilename != null && mTransformFilename.Length > 0)
			{
				System.Xml.Xsl.XslCompiledTransform xsl = new System.Xml.Xsl.XslCompiledTransform();
				xsl.Load(mTransformFilename);
				System.IO.StringWriter text = new System.IO.StringWriter();
				// With no output file set, the relative path TestResult.xml is read against the
				// current directory.
				xsl.Transform(mOutputFilename.Length > 0 ? mOutputFilename : "TestResult.xml", null, text);
				writer.Write(text.ToString());
			}

			// The check comes after the transform, so the log gets the transformed text even when
			// the run fails.
			if (!CheckForSuccess(contents))
				throw new CommandFailedException("NUnit Test Failed: " + contents);
		}

		private static string QuoteArg(string value)
		{
			// A null value becomes a pair of empty quotes, so the assembly argument is present
			// even when it is unset.
			if (value == null)
				value = "";
			// Embedded double quotes are removed rather than escaped, so a value cannot end its
			// quoted argument early.
			return "\"" + value.Replace("\"", "") + "\"";
		}

		private bool CheckForSuccess(string contents) 
		{
			// Trace: in "Tests run: 5, Failures: 2, Not run: 0", the index moves 10 past
			// "Failures: " and the text before the next comma is "2", which gives false. A missing
			// label or comma also gives false, and text that is not a number makes Convert.ToInt32
			// throw.
			int i = contents.IndexOf("Failures: "); 
			if (i >= 0)
			{
				i += 10;
				int j = contents.IndexOf(",", i); 
				if (j > 0)
				{ 
					string matchStr = contents.Substring(i, j-i);
					if (Convert.ToInt32(matchStr.Trim()) == 0)
						return true; 
					else
						return false; 
				}
				else
					return false; // Didn't find match on comma
			}
			else
				return false; 

		}

		#endregion

		#region SetParamValue
		/// <summary>
		/// Values are stored as given, including null, and any other name throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public void SetParamValue(string name, string value)
		{
			switch (name)
			{
				case PARAM_NUNITCONSOLE:
					mNUnitConsoleFilename = value; 
					break;
				case PARAM_ASSEMBLY:
					mAssemblyFilename = value; 
					break;
				case PARAM_FIXTURE:
					mFixture = value; 
					break; 
				case PARAM_OUTPUT:
					mOutputFilename = value;
					break;
				case PARAM_TRANSFORM:
					mTransformFilename = value;
					break;

				default:
					throw new ArgumentOutOfRangeException(name, value, "Parameter not allowed");
			}
		}
		#endregion

		#endregion


	}
}
