/*
 * Runs an IDE command-line build as a command object and reports whether it succeeded. A caller
 * sets parameters by name through SetParamValue, and can reset them with Clear. Execute then
 * starts the IDE executable with /build and /out arguments. It waits for the process, either with
 * no limit or with a limit in seconds, and afterwards parses the written log with CheckForSuccess.
 * FileUtils supplies the whole-file text reads used to parse and report that log.
 */
namespace VStudio
{
   using System;
   using Sytarix.Interface;

	/// <summary>
	/// Static text-file helpers; the private constructor keeps the class from being instantiated.
	/// </summary>
	internal sealed class FileUtils
	{
		private FileUtils()
		{
		}

		/// <summary>
		/// Returns the entire file as one string; the finally block closes the reader and then the
		/// stream even when opening or reading throws.
		/// </summary>
		public static string ReadFile(string filename)
		{
			System.IO.FileStream stream = null;
			System.IO.StreamReader reader = null;

			try
			{
				stream = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				reader = new System.IO.StreamReader(stream);
				return reader.ReadToEnd();
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
					reader = null;
				}

				if (stream != null)
				{
					stream.Close();
					stream = null;
				}
			}
		}

		/// <summary>
		/// Overwrites the file with contents, truncating an existing file or creating a new one;
		/// Flush runs before the writer and stream are closed.
		/// </summary>
		public static void WriteFile(string filename, string contents)
		{
			System.IO.FileStream stream = null;
			System.IO.StreamWriter writer = null;
			try
			{
				if (System.IO.File.Exists(filename))
				{
					stream = new System.IO.FileStream(filename, System.IO.FileMode.Truncate, System.IO.FileAccess.Write);
				}
				else
				{
					stream = new System.IO.FileStream(filename, System.IO.FileMode.Create, System.IO.FileAccess.Write);
				}

				writer = new System.IO.StreamWriter(stream);
				writer.Write(contents);
				writer.Flush();
			}
			finally
			{
				if (writer != null)
				{
					writer.Close();
					writer = null;
				}

				if (stream != null)
				{
					stream.Close();
					stream = null;
				}
			}
		}
	}

   /// <summary>
   /// Supplies the library description through the inherited mDescription field.
   /// </summary>
   public class LibraryDef : _LibraryDef
   {
      public LibraryDef()
      {
         this.mDescription = "Provides access to Visual Studio's Build command";
      }
   }

   public class VSBuild : ICommand
   {
      // Parameter names
      const string PARAM_IDEPATH       = "IDEPath";
      /// <summary>
      /// These names are matched case-sensitively by SetParamValue and advertised by ParameterDefs,
      /// so the two must stay in step.
      /// </summary>
      const string PARAM_CONFIGNAME    = "ConfigName";
      const string PARAM_OUTPUTFILE    = "OutputFile";
      const string PARAM_SOLUTIONFILE  = "SolutionFile";
      const string PARAM_BUILDTIMEOUT  = "BuildTimeout";

		/// <summary>
		/// Name of this class (to enable it to self-identify)
		/// </summary>
		public string Name
		{
			get
			{
				return this.GetType().Name;
			}
		}

		/// <summary>
		/// Resets all parameters to their defaults
		/// </summary>
		public void Clear()
		{
			// Restores the same values the field initializers set.
			mIDEPath    = "";
			mConfigName = "";
         mOutputFile = "";
         mSolutionFile = "";
         mBuildTimeout   = 0;
		}

      string mIDEPath     = "";
      string mConfigName  = "";
      string mOutputFile  = "";
      string mSolutionFile = "";
      int    mBuildTimeout   = 0;
		public VSBuild()
		{
		}

		/// <summary>
		/// Core method of the command object
		/// </summary>
		public void Execute(ILogWriter writer)
		{
         // For example, Release, build.log and a.sln give: /build "Release" /out "build.log"
         // /nologo "a.sln".
         string arguments = "/build " + QuoteArg(mConfigName) + " /out " + QuoteArg(mOutputFile) + " /nologo " + QuoteArg(mSolutionFile);

         System.Diagnostics.Process proc = new System.Diagnostics.Process();
         proc.StartInfo.RedirectStandardOutput = false;
         proc.StartInfo.FileName = mIDEPath;
         proc.StartInfo.Arguments = arguments;
         // Output is not redirected, so build results are only available through the log file
         // named by /out.
         proc.StartInfo.UseShellExecute = true;
         proc.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;

         proc.Start();

         if (mBuildTimeout > 0)
         {
            // Converts seconds to milliseconds in long arithmetic to avoid overflow; 3,000,000
            // seconds gives 3,000,000,000 ms, which is clamped to int.MaxValue.
            int timeoutMs = (int)Math.Min((long)mBuildTimeout * 1000, int.MaxValue);
            if (proc.WaitForExit(timeoutMs))
            {
               if (!CheckForSuccess(mOutputFile))
               {
                  writer.Write("  Build Failed: " + FileUtils.ReadFile(mOutputFile));
                  throw new CommandFailedException("   Build Failed!");
               }
            }
            else
            {
               // A timeout throws without reading or checking the log.
               throw new CommandFailedException("   Build Timed Out");
            }
         }
         else
         {
            // A timeout of zero or less waits with no limit.
            proc.WaitForExit();
            
            if (!CheckForSuccess(mOutputFile))
            {
               writer.Write("  Build Failed: " + FileUtils.ReadFile(mOutputFile));
               throw new CommandFailedException("   Build Failed!");
            }
         }
      }

      #region ---- Private Methods ----

      /// <summary>
      /// A null value becomes "" and is quoted as a pair of quotes. A value already wrapped in
      /// quotes is passed through unchanged. Otherwise inner quotes are backslash-escaped, so a"b
      /// becomes "a\"b".
      /// </summary>
      private static string QuoteArg(string value)
      {
         if (value == null)
         {
            value = "";
         }

         if (value.Length >= 2 && value.StartsWith("\"") && value.EndsWith("\""))
         {
            return value;
         }

         return "\"" + value.Replace("\"", "\\\"") + "\"";
      }

      /// <summary>
      /// Needs the Done banner and a later "Build: " line, otherwise returns false. The text after
      /// "Build: " is split on commas. The first segment with "failed" past its start decides the
      /// result: "2 succeeded, 1 failed" yields 1, so false. With no such segment the result is
      /// true. Convert.ToInt32 throws if the text left after removing "failed" is not a number.
      /// </summary>
      private bool CheckForSuccess(string filename)
      {
         string txt = FileUtils.ReadFile(filename);
         int index = txt.IndexOf("---------------------- Done ----------------------");
         if (index >= 0)
         {
            index = txt.IndexOf("Build: ", index);
            if (index >= 0)
            {
               // Skips the seven characters of "Build: ".
               string counts = txt.Substring(index + 7);
               // Line breaks and tabs become spaces so the text after the summary line cannot
               // leave control characters in the segments.
               counts = counts.Replace("\r", " ");
               counts = counts.Replace("\n", " ");
               counts = counts.Replace("\t", " ");

               string[] segments = counts.Split(',');
               foreach (string segment in segments)
               {
                  if (segment.IndexOf("failed") > 0)
                  {
                     string strval = segment.Replace("failed", "").Trim();
                     if (strval.Length > 0)
                     {
                        int val = Convert.ToInt32(strval);
                        if (val > 0)
                        {
                           return false;
                        }
                        else
                        {
                           return true;
                        }
                     }
                  }
               }

               return true;
            }
            else
            {
               return false;
            }
         }
         else
         {
            return false;
         }
      }

      #endregion

      #region ICommand Members

      /// <summary>
      /// Set the value of the parameter for this command
      /// </summary>
      public void SetParamValue(string name, string value)
      {
         // An unknown name throws ArgumentOutOfRangeException. BuildTimeout goes through
         // Convert.ToInt32, which returns 0 for null and throws for non-numeric text.
         switch (name)
         {
            case PARAM_IDEPATH:
               mIDEPath = value;
               break;
            case PARAM_CONFIGNAME:
               mConfigName = value;
               break;
            case PARAM_OUTPUTFILE:
               mOutputFile = value;
               break;
            case PARAM_SOLUTIONFILE:
               mSolutionFile = value;
               break;
            case PARAM_BUILDTIMEOUT:
               mBuildTimeout = Convert.ToInt32(value);
               break;
            default:
               throw new System.ArgumentOutOfRangeException(name, value, "Parameter not allowed");
         }
      }

      /// <summary>
      /// Description of what this command does
      /// </summary>
      public string Description
      {
         get
         {
            return "Visual Studio Build Command.  This command can build a solution as well as a project.";
         }
      }

      /// <summary>
      /// Parameters collection with type/name/description
      /// </summary>
      public System.Collections.ICollection ParameterDefs
      {
         get
         {
            // A new list is built on every access. The BuildTimeout default of "0" means Execute
            // waits without a limit.
            System.Collections.ArrayList args = new System.Collections.ArrayList();

            args.Add( new FileParamDef( VSBuild.PARAM_IDEPATH, "Full path to devenv.exe", "devenv.exe") );
            args.Add( new TextParamDef( VSBuild.PARAM_CONFIGNAME, "Name of the build folder. The Visual Studio default is Debug or Release.", "Release") );
            args.Add( new FileParamDef( VSBuild.PARAM_OUTPUTFILE, "Name of the text file where the build output is to be recorded.") );
            args.Add( new FileParamDef( VSBuild.PARAM_SOLUTIONFILE, "Solution file to be built.") );
            args.Add( new IntParamDef( VSBuild.PARAM_BUILDTIMEOUT, "Maximum time to wait in seconds for the build to succeed.", "0") );
            return args;
         }
      }

      #endregion
   }
}
