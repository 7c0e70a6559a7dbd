using System;
using System.CodeDom.Compiler;
using System.IO;
using Sytarix.Interface;

namespace DotNet
{
	/// <summary>
	/// Compiles source files with a framework code provider for the CSC and VBC commands.
	/// </summary>
	internal sealed class Compiler
	{
		private Compiler() { }

		/// <summary>
		/// SourceFiles is split on ';'; sources and output not rooted are taken relative to baseDir.
		/// Each error and warning goes to the log, and errors fail the step.
		/// </summary>
		public static void Compile(CodeDomProvider provider, ILogWriter writer, string sourceFiles,
			string target, string output, string baseDir, bool includeDebugInfo)
		{
			CompilerParameters parameters = new CompilerParameters();
			parameters.GenerateInMemory = false;
			parameters.IncludeDebugInformation = includeDebugInfo;
			parameters.OutputAssembly = InBaseDir(baseDir, output);
			// Anything else, an empty Target included, builds a library.
			switch (target)
			{
				case "ConsoleApp":
					parameters.GenerateExecutable = true;
					break;
				case "WindowsApp":
					parameters.GenerateExecutable = true;
					parameters.CompilerOptions = "/target:winexe";
					break;
				case "Module":
					parameters.CompilerOptions = "/target:module";
					break;
			}

			string[] files = sourceFiles.Split(';');
			for (int i = 0; i < files.Length; i++)
				files[i] = InBaseDir(baseDir, files[i].Trim());

			writer.WriteLine("Compiling " + parameters.OutputAssembly);
			CompilerResults results = provider.CompileAssemblyFromFile(parameters, files);
			foreach (CompilerError error in results.Errors)
				writer.WriteLine("  " + error.ToString());
			if (results.Errors.HasErrors)
				throw new CommandFailedException("Compile failed: " + parameters.OutputAssembly);
		}

		private static string InBaseDir(string baseDir, string path)
		{
			if (baseDir.Length == 0 || Path.IsPathRooted(path))
				return path;
			return baseDir + (baseDir.EndsWith("\\") ? "" : "\\") + path;
		}
	}
}
