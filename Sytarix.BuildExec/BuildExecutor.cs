/*
 * Runs one build's instruction lists through a single shared Executor and writes progress to the
 * caller's log writer. ExecuteBuild may first bump one version field and save the build, then
 * hands the libraries, variables, version and file name to the executor and runs the build
 * instructions in order. Any exception from that block sends control to ExecuteRollback. The
 * finally block then runs ExecuteCleanup, which can bump the version afterwards instead. Rollback
 * and cleanup each catch and log their own exceptions rather than rethrowing them.
 */
using System;
using System.Collections;

using Sytarix.Data;
using Sytarix.Interface;

namespace Sytarix.BuildExec
{
	public class BuildExecutor
	{
		private Executor executor = new Executor();
		private Sytarix.Data.Build mBuild = null;
		private string mBasePath = "";
		private Hashtable mLibraries = new Hashtable();
		
		public BuildExecutor(string buildFile, Hashtable libraries)
		{
			mBuild = new Sytarix.Data.Build(buildFile);
			mLibraries = libraries;
			mBasePath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
		}
		
		public BuildExecutor(Sytarix.Data.Build build, Hashtable libraries)
		{
			mBuild = build;
			mLibraries = libraries;
			mBasePath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
		}
		
		public void ExecuteBuild(Sytarix.Interface.ILogWriter writer)
		{
			try
			{
				writer.WriteLine("Starting Build: " + mBuild.Filename);
				writer.WriteLine("Start Date/Time: " + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm"));
				
				// With Before timing the increment and save happen ahead of every build
				// instruction, so they stand even if the build then fails and rolls back.
				if (mBuild.Version.AutoIncrement && mBuild.Version.Timing == IncrementTiming.Before)
				{
					writer.WriteLine("Incrementing Build Version... ");
					
					switch (mBuild.Version.IncrementField)
					{
						case VersionField.Build :
							mBuild.Version.Build++;
							break;
						case VersionField.Major:
							mBuild.Version.Major++;
							break;
						case VersionField.Minor:
							mBuild.Version.Minor++;
							break;
						case VersionField.Revision:
							mBuild.Version.Revision++;
							break;
						default:
							// This exception is caught below, so an unknown field triggers
							// rollback before any build instruction has run.
							throw new FormatException("Unknown Field identified to increment");
					}
					
					if (mBuild.Filename != String.Empty)
					{
						mBuild.Save();
					}
					
					writer.WriteLine("New Version: " + mBuild.Version.VersionString);
				}
				
				// Parameter substitution reads these settings. If an exception occurs before this
				// point, rollback and cleanup run with the executor's defaults, including an empty
				// library table.
				executor.Libraries = mLibraries;
				executor.Variables = mBuild.Variables;
				executor.Version = mBuild.Version;
				
				if (mBuild.Filename != null && mBuild.Filename.Length > 0)
					executor.BuildFile = mBuild.Filename;
				else
					executor.BuildFile = "Unspecified";
				
				writer.WriteLine("Executing BUILD instructions...");
				foreach (Instruction instruction in mBuild.BuildInstructions)
				{
					executor.ExecuteInstruction(writer, instruction);
				}
				
				writer.WriteLine("BUILD instructions complete.");
			}
			catch (Exception ex)
			{
				// Reached by a failed version step or by any instruction not marked IgnoreFail;
				// later build instructions are skipped.
				ExecuteRollback(writer, ex);
			}
			finally
			{
				// Runs after both success and rollback.
				ExecuteCleanup(writer);

				writer.WriteLine("End Date/Time: " + System.DateTime.Now.ToString("MM/dd/yyyy HH:mm"));
				writer.WriteLine("Build Complete: " + mBuild.Filename);
			}
		}

		private void ExecuteCleanup(Sytarix.Interface.ILogWriter writer)
		{
			// Execute Cleanup Instructions
			try
			{
				writer.WriteLine("Executing CLEANUP instructions...");
				foreach (Instruction instruction in mBuild.CleanupInstructions)
				{
					executor.ExecuteInstruction(writer, instruction);
				}
				
				// This sits inside the same try as the cleanup loop, so a failing cleanup
				// instruction skips the After increment and its save.
				if (mBuild.Version.AutoIncrement && mBuild.Version.Timing == IncrementTiming.After)
				{
					writer.WriteLine("Incrementing Build Version... ");
					
					switch (mBuild.Version.IncrementField)
					{
						case VersionField.Build :
							mBuild.Version.Build++;
							break;
						case VersionField.Major:
							mBuild.Version.Major++;
							break;
						case VersionField.Minor:
							mBuild.Version.Minor++;
							break;
						case VersionField.Revision:
							mBuild.Version.Revision++;
							break;
						default:
							throw new FormatException("Unknown Field identified to increment");
					}

					if (mBuild.Filename != String.Empty)
					{
						mBuild.Save();
					}
					
					writer.WriteLine("New Version: " + mBuild.Version.VersionString);
				}

				writer.WriteLine("CLEANUP instructions complete");
			}
			catch (Exception ex)
			{
				// The failure is logged but not rethrown, so ExecuteBuild still writes its closing
				// lines.
				writer.WriteLine("CLEANUP instructions failed to execute.  Exception follows:");
				writer.Write(ex);
			}
		}

		private void ExecuteRollback(Sytarix.Interface.ILogWriter writer, Exception e)
		{
			try
			{
				writer.WriteLine("BUILD instructions failed. Exception follows:");
				writer.Write(e);

				writer.WriteLine();

				writer.WriteLine("Executing ROLLBACK instructions...");
				foreach (Instruction instruction in mBuild.RollbackInstructions)
				{
					executor.ExecuteInstruction(writer, instruction);
				}

				writer.WriteLine("ROLLBACK instructions complete");
			}
			catch (Exception ex)
			{
				writer.WriteLine("ROLLBACK instructions failed to execute.  Exception follows:");
				writer.Write(ex);
			}
		}
	}
}
