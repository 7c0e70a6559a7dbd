using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Xml;

namespace Sytarix.Tests
{
	/// <summary>
	/// Test helper: the command library Extra.dll in the application folder, which exports an
	/// interface, an abstract base command and a class without a parameterless constructor beside
	/// its command Hello and its custom editor Colour; and the listing of a library in the
	/// folder's SytarixLibraries.xml.
	/// </summary>
	internal class TestLibrary
	{
		private const string Source = @"
using System.Collections;
using System.Windows.Forms;
using Sytarix.Interface;
namespace Extra
{
	public class LibraryDef : _LibraryDef { }
	public interface IGreeting { string Greeting { get; } }
	public abstract class GreetingCommand : ICommand, IGreeting
	{
		private string mWho = """";
		public string Name { get { return GetType().Name; } }
		public string Description { get { return ""greets""; } }
		public ICollection ParameterDefs { get { return new ParamDef[] { new TextParamDef(""Who"", ""who"") }; } }
		public abstract string Greeting { get; }
		public void Execute(ILogWriter writer) { writer.WriteLine(Greeting + "", "" + mWho); }
		public void SetParamValue(string name, string value) { if (name == ""Who"") mWho = value; }
		public void Clear() { mWho = """"; }
	}
	public class Hello : GreetingCommand { public override string Greeting { get { return ""Hello""; } } }
	public class Named { public Named(string name) { } }
	public class Colour : ICustomEditor
	{
		public DialogResult Display() { return DialogResult.OK; }
		public object GetResult() { return ""green""; }
	}
}";

		public static void Compile()
		{
			string appPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
			if (File.Exists(appPath + "Extra.dll"))
				return;
			CompilerParameters options = new CompilerParameters(
				new string[] { appPath + "Sytarix.Interface.dll", "System.Windows.Forms.dll" }, appPath + "Extra.dll");
			CompilerResults results = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(options, Source);
			if (results.Errors.HasErrors)
				throw new Exception(results.Errors[0].ToString());
		}

		/// <summary>
		/// Lists the file, relative to the application folder, as an enabled library.
		/// </summary>
		public static void Enable(string filename)
		{
			string libraries = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "SytarixLibraries.xml";
			XmlDocument doc = new XmlDocument();
			doc.Load(libraries);
			if (doc.SelectSingleNode("libraries/library[@filename='" + filename + "']") != null)
				return;
			XmlElement lib = doc.CreateElement("library");
			lib.SetAttribute("filename", filename);
			lib.SetAttribute("enabled", "true");
			doc.DocumentElement.AppendChild(lib);
			doc.Save(libraries);
		}
	}
}
