/*
 * Tests the DotNet commands against real compilers and the mono runtime. CSC and VBC compile small
 * sources written into a dotnet folder, and the program they produce is run so its standard output
 * can be compared with the expected text. A further test calls Compiler.Compile directly to check
 * that compiler errors reach the log and fail the step. The last test checks that UpdateVersion
 * rewrites only the AssemblyVersion value of a file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using NUnit.Framework;
using Sytarix.Tests;
using Sytarix.Interface;

namespace DotNet.Tests
{
	[TestFixture]
	public class CompileTest
	{
		/// <summary>
		/// Redirecting standard output needs UseShellExecute off. The output is read to the end
		/// before WaitForExit, so the process is not left blocked on a full pipe.
		/// </summary>
		private static string RunMono(string exe)
		{
			ProcessStartInfo info = new ProcessStartInfo("mono", exe);
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			Process process = Process.Start(info);
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			return output;
		}

		private static void Compile(ICommand command, string sources, string target, string output)
		{
			// BaseDir makes the source names and Output relative to the dotnet folder.
			command.SetParamValue("BaseDir", "dotnet");
			command.SetParamValue("SourceFiles", sources);
			command.SetParamValue("Target", target);
			command.SetParamValue("Output", output);
			command.SetParamValue("IncludeDebugInfo", "false");
			command.Execute(new TestLog());
		}

		[SetUp]
		public void MakeFolder()
		{
			Directory.CreateDirectory("dotnet");
		}

		[Test]
		public void CscBuildsAConsoleAppFromTwoFiles()
		{
			File.WriteAllText("dotnet/Main.cs", "class P { static void Main() { System.Console.Write(G.Text); } }");
			File.WriteAllText("dotnet/G.cs", "class G { public const string Text = \"from csc\"; }");
			// The two names are split on ';' and compiled together, because Main.cs uses the
			// constant declared in G.cs.
			Compile(new CSC(), "Main.cs;G.cs", "ConsoleApp", "csc.exe");
			Assert.AreEqual("from csc", RunMono("dotnet/csc.exe"));
		}

		[Test]
		public void VbcBuildsAConsoleApp()
		{
			File.WriteAllText("dotnet/Hello.vb", "Module M\n Sub Main()\n  System.Console.Write(\"from vbc\")\n End Sub\nEnd Module\n");
			Compile(new VBC(), "Hello.vb", "ConsoleApp", "vbc.exe");
			Assert.AreEqual("from vbc", RunMono("dotnet/vbc.exe"));
		}

		[Test]
		public void CompileErrorsAreLoggedAndFailTheStep()
		{
			File.WriteAllText("dotnet/Bad.cs", "class Bad { int x = \"s\"; }");
			TestLog writer = new TestLog();
			try
			{
				// Assigning a string to an int field gives error CS0029. Compile writes each error
				// to the log and then throws CommandFailedException.
				Compiler.Compile(new Microsoft.CSharp.CSharpCodeProvider(), writer, "Bad.cs", "Library", "bad.dll", "dotnet", false);
				Assert.Fail("no CommandFailedException");
			}
			catch (CommandFailedException)
			{
			}
			StringAssert.Contains("error CS0029", writer.ToString());
		}

		[Test]
		public void UpdateVersionStampsTheAssemblyVersion()
		{
			File.WriteAllText("dotnet/AssemblyInfo.cs", "[assembly: AssemblyTitle(\"t\")]\n[assembly: AssemblyVersion(\"1.0.*\")]\n");
			UpdateVersion update = new UpdateVersion();
			update.SetParamValue("Filename", @"dotnet\AssemblyInfo.cs");
			update.SetParamValue("Version", "2.3.4.5");
			update.Execute(new TestLog());
			Assert.AreEqual("[assembly: AssemblyTitle(\"t\")]\n[assembly: AssemblyVersion(\"2.3.4.5\")]\n",
				File.ReadAllText("dotnet/AssemblyInfo.cs"));
		}
	}
}
