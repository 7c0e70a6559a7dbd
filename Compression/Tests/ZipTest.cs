/*
 * Tests the Zip and UnZip commands by round trips through a relative ziptest folder. Each test
 * writes input files, runs the commands through Run, and then compares what was unpacked with what
 * went in. The cases cover a whole tree unpacked with and without its folders, a single named
 * file, a wildcard applied across subfolders, an archive written to an unseekable stream, and an
 * entry whose name climbs out of the destination.
 */
using System;
using System.IO;
using NUnit.Framework;
using ICSharpCode.SharpZipLib.Zip;
using Sytarix.Tests;

namespace Compression.Tests
{
	[TestFixture]
	public class ZipTest
	{
		/// <summary>
		/// Run sets exactly three named parameters and then executes with a fresh TestLog. Any
		/// further parameter, such as Zip's PreservePaths, has to be set on the command before Run
		/// is called.
		/// </summary>
		private static void Run(Sytarix.Interface.ICommand command, string name1, string value1, string name2,
			string value2, string name3, string value3)
		{
			command.SetParamValue(name1, value1);
			command.SetParamValue(name2, value2);
			command.SetParamValue(name3, value3);
			command.Execute(new TestLog());
		}

		[Test]
		public void FolderComesBackWithTheSameBytes()
		{
			Directory.CreateDirectory(@"ziptest\in\sub");
			byte[] big = new byte[200000];
			// The fixed seed 7 makes the 200000 bytes the same on every run, so a failure can be
			// reproduced.
			new Random(7).NextBytes(big);
			File.WriteAllBytes(@"ziptest\in\sub\big.bin", big);
			File.WriteAllText(@"ziptest\in\a.txt", "top");

			Zip zip = new Zip();
			zip.SetParamValue("PreservePaths", "true");
			Run(zip, "ZipFilename", @"ziptest\all.zip", "ToZipPath", @"ziptest\in", "IncludeSubDirs", "true");
			Run(new UnZip(), "ZipFilename", @"ziptest\all.zip", "DestinationDir", @"ziptest\paths", "UsePaths", "true");
			// With UsePaths false the folder part of each entry is dropped, so sub\big.bin lands
			// directly in flat, as the last assertion expects.
			Run(new UnZip(), "ZipFilename", @"ziptest\all.zip", "DestinationDir", @"ziptest\flat", "UsePaths", "false");

			Assert.AreEqual(big, File.ReadAllBytes(@"ziptest\paths\sub\big.bin"));
			Assert.AreEqual("top", File.ReadAllText(@"ziptest\paths\a.txt"));
			Assert.AreEqual(big, File.ReadAllBytes(@"ziptest\flat\big.bin"));
		}

		[Test]
		public void SingleFileIsZipped()
		{
			Directory.CreateDirectory(@"ziptest\one");
			File.WriteAllText(@"ziptest\one\only.txt", "only");
			File.WriteAllText(@"ziptest\one\other.txt", "other");
			// ToZipPath names one file and other.txt sits beside it. The assertion below requires
			// that only only.txt comes out, so the sibling must not be packed.
			Run(new Zip(), "ZipFilename", @"ziptest\one.zip", "ToZipPath", @"ziptest\one\only.txt", "IncludeSubDirs", "false");
			Run(new UnZip(), "ZipFilename", @"ziptest\one.zip", "DestinationDir", @"ziptest\oneout", "UsePaths", "false");

			Assert.AreEqual(new string[] { "only.txt" }, Array.ConvertAll(Directory.GetFiles(@"ziptest\oneout"), new Converter<string, string>(Path.GetFileName)));
		}

		[Test]
		public void PatternAppliesToTheFilesOfEverySubfolder()
		{
			Directory.CreateDirectory(@"ziptest\pattern\sub");
			File.WriteAllText(@"ziptest\pattern\a.txt", "a");
			File.WriteAllText(@"ziptest\pattern\sub\b.txt", "b");
			File.WriteAllText(@"ziptest\pattern\sub\c.log", "c");
			Zip zip = new Zip();
			zip.SetParamValue("PreservePaths", "true");
			// The pattern *.txt is applied in sub as well, so sub\b.txt is packed and sub\c.log is
			// left out.
			Run(zip, "ZipFilename", @"ziptest\pattern.zip", "ToZipPath", @"ziptest\pattern\*.txt", "IncludeSubDirs", "true");
			Run(new UnZip(), "ZipFilename", @"ziptest\pattern.zip", "DestinationDir", @"ziptest\patternout", "UsePaths", "true");

			Assert.AreEqual("b", File.ReadAllText(@"ziptest\patternout\sub\b.txt"));
			Assert.IsFalse(File.Exists(@"ziptest\patternout\sub\c.log"));
		}

		/// <summary>
		/// A stream that can't seek, which makes SharpZipLib store each entry's sizes after its data.
		/// </summary>
		private class UnseekableStream : MemoryStream
		{
			public override bool CanSeek { get { return false; } }
		}

		[Test]
		public void EntryWithItsSizeAfterItsDataUnzips()
		{
			Directory.CreateDirectory("ziptest");
			byte[] text = System.Text.Encoding.ASCII.GetBytes(new string('s', 50000));
			UnseekableStream streamed = new UnseekableStream();
			// The archive is built in memory on the unseekable stream and then copied to disk.
			// UnZip therefore has to read an entry whose sizes come after its data.
			ZipOutputStream zip = new ZipOutputStream(streamed);
			zip.PutNextEntry(new ZipEntry("dir/streamed.txt"));
			zip.Write(text, 0, text.Length);
			zip.Finish();
			File.WriteAllBytes(@"ziptest\streamed.zip", streamed.ToArray());
			Run(new UnZip(), "ZipFilename", @"ziptest\streamed.zip", "DestinationDir", @"ziptest\streamedout", "UsePaths", "true");

			Assert.AreEqual(text, File.ReadAllBytes(@"ziptest\streamedout\dir\streamed.txt"));
		}

		[Test]
		public void EntryThatClimbsOutIsRefused()
		{
			Directory.CreateDirectory("ziptest");
			ZipOutputStream zip = new ZipOutputStream(File.Create(@"ziptest\evil.zip"));
			// With UsePaths true, the name ../evil.txt would resolve to ziptest\evil.txt, outside
			// ziptest\dest.
			zip.PutNextEntry(new ZipEntry("../evil.txt"));
			zip.Write(new byte[] { 1, 2, 3 }, 0, 3);
			zip.Finish();
			zip.Close();

			// Only IOException is caught here, so any other exception type, or none at all, fails
			// the test.
			try
			{
				Run(new UnZip(), "ZipFilename", @"ziptest\evil.zip", "DestinationDir", @"ziptest\dest", "UsePaths", "true");
				Assert.Fail("no IOException");
			}
			catch (IOException)
			{
			}
			// The refusal must also leave no file behind at the place the entry pointed to.
			Assert.IsFalse(File.Exists(@"ziptest\evil.txt"));
		}
	}
}
