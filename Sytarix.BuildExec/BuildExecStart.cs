/*
 * Runs one build file from the console. Main checks for a single existing file argument and
 * returns 1 if it is missing. Otherwise it loads the build and the enabled libraries, assigns
 * MacroExecutor's static Libraries and Version, and only then runs BuildExecutor with a writer
 * that prints to the console. LoadLibraries is public so that tests can load the same command
 * table.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml;

using Sytarix.Interface;
using Sytarix.UI.BuildEditor;

namespace Sytarix.BuildExec
{
	/// <summary>
	/// The console start: runs one build file with every enabled library of SytarixLibraries.xml
	/// and writes the log to the console.
	/// </summary>
	public class BuildExecStart
	{
		public static int Main(string[] args)
		{
			if (args.Length != 1)
			{
				Console.WriteLine("Usage: SytarixBuildExec.exe <build file>");
				return 1;
			}
			if (!File.Exists(args[0]))
			{
				Console.WriteLine("Build file not found: " + args[0]);
				return 1;
			}

			Sytarix.Data.Build build = new Sytarix.Data.Build(args[0]);
			Hashtable libraries = LoadLibraries();
			// The same table is given both to MacroExecutor and to BuildExecutor.
			Sytarix.Macro.MacroExecutor.Libraries = libraries;
			Sytarix.Macro.MacroExecutor.Version = build.Version;
			new BuildExecutor(build, libraries).ExecuteBuild(new ConsoleLogWriter());
			// The exit code is 0 whenever ExecuteBuild returns.
			return 0;
		}

		/// <summary>
		/// Library name -> (command name -> ICommand), as Executor reads it, for each enabled
		/// library: a .vmf file is a macro library, anything else an assembly whose exported
		/// _LibraryDefs each name a library.
		/// </summary>
		public static Hashtable LoadLibraries()
		{
			// The base folder is joined to file names with no separator, so it must end in one.
			string appPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
			XmlDocument doc = new XmlDocument();
			doc.Load(appPath + "SytarixLibraries.xml");
			ArrayList items = new ArrayList();
			foreach (XmlNode node in doc.SelectNodes("libraries/library"))
			{
				// An entry without an enabled attribute, or whose value is not "true" in any
				// letter case, is skipped.
				if (node.Attributes["enabled"] == null || node.Attributes["enabled"].Value.ToLower() != "true")
					continue;
				string filename = node.Attributes["filename"].Value;
				// A filename with no ':' is taken relative to the application folder; one with a
				// drive colon is used as given.
				if (filename.IndexOf(":") == -1)
					filename = appPath + filename;
				if (filename.EndsWith(".vmf"))
				{
					XmlDocument vmf = new XmlDocument();
					vmf.Load(filename);
					// The library element of the .vmf file is wrapped in a macro LibraryDef, and
					// the file is not loaded as an assembly.
					items.Add(new LibraryItem(new Sytarix.Macro.LibraryDef(vmf.SelectSingleNode("library")), filename));
					continue;
				}
				Assembly assembly = Assembly.LoadFrom(filename);
				foreach (Type t in assembly.GetExportedTypes())
				{
					// Exported types that CanCreate rejects are skipped, and the as-cast below
					// drops any instance that is not a _LibraryDef.
					if (!_LibraryDef.CanCreate(t, typeof(_LibraryDef)))
						continue;
					_LibraryDef libDef = assembly.CreateInstance(t.FullName) as _LibraryDef;
					if (libDef != null)
						items.Add(new LibraryItem(libDef, filename));
				}
			}

			// Indexer assignment replaces silently, so a later library with the same name, or a
			// later command with the same name in one library, wins.
			Hashtable libraries = new Hashtable();
			foreach (LibraryItem item in items)
			{
				Hashtable commands = new Hashtable();
				foreach (CommandItem command in item.Commands)
					commands[command.Command.Name] = command.Command;
				libraries[item.Name] = commands;
			}
			return libraries;
		}

		private class ConsoleLogWriter : ILogWriter
		{
			public void WriteLine(string line)
			{
				Console.WriteLine(line);
			}

			public void Write(string data)
			{
				Console.Write(data);
			}

			/// <summary>
			/// An exception is written as its message line followed by its stack trace.
			/// </summary>
			public void Write(Exception exception)
			{
				Console.WriteLine(exception.Message);
				Console.WriteLine(exception.StackTrace);
			}

			public void WriteLine()
			{
				Console.WriteLine();
			}
		}
	}
}
