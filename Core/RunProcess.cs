using System;
using System.Collections;
using System.Diagnostics;
using System.Text;
using Sytarix.Interface;

namespace Core
{
    /// <summary>
    /// Starts an external program and can log its start and end times, exit code and standard
    /// output.
    /// </summary>
    public class RunProcess : Sytarix.Interface.ICommand
    {
        public string Name { get { return GetType().Name; } }
        /// <summary>
        /// Restores the defaults: no wait, no timeout and nothing extra logged.
        /// </summary>
        public void Clear()
        {
            mFilename       = "";
            mArguments      = "";
            mWorkingDir     = "";
            mTimeout        = 0;
            mLogTime        = false;
            mLogExitCode    = false;
            mLogOutput      = false;
            mWaitForExit    = false;
        }

        public void Execute(ILogWriter writer)
        {
            // Setup our process
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = mFilename;
            // Redirecting the output streams needs UseShellExecute to be false.
            startInfo.UseShellExecute = false;
            // Set arguments if we have some
            if (mArguments.Length > 0)
            {
                startInfo.Arguments = mArguments;
            }
            
            // Set our working dir if we have it
            if (mWorkingDir.Length > 0)
            {
                startInfo.WorkingDirectory = mWorkingDir;
            }

            // If we have to log the output, we have to redirect the output streams of the process;
            // output is logged only when waiting, so a process that is not waited for keeps ours.
            OutputReader reader = null;
            if (mLogOutput == true && mWaitForExit == true)
            {
                // Standard error is redirected too, but only standard output is logged. Both are
                // read while the process runs, so neither pipe can fill up and stop it.
                startInfo.RedirectStandardError = true;
                startInfo.RedirectStandardOutput = true;
                reader = new OutputReader();
            }

            // Now create the process
            Process process = new Process();
            process.StartInfo = startInfo;

            // Start the process and log it
            writer.WriteLine("Starting Process: " + mFilename);

            // Default start and end time
            DateTime start, end;

            // Timing, exit code and output are logged only when waiting; without a wait the
            // process is started and left running.
            if (mWaitForExit == true)
            {
                // If we have a timeout, then wait for exit with that timeout
                if (mTimeout > 0)
                {
                    // Get time start BEFORE starting it... it could get the start time after starting 
                    // the process depending on PC speed
                    start = DateTime.Now;
                    process.Start();
                    if (reader != null) reader.Read(process);
                    // If the timeout elapses first, the process is left running and has no exit
                    // code yet. Once it has exited, the wait without a timeout lets the reader
                    // take the last of its output.
                    if (process.WaitForExit(mTimeout)) process.WaitForExit();
                    end = DateTime.Now;
                }
                else
                {
                    // Get time start BEFORE starting it... it could get the start time after starting 
                    // the process depending on PC speed
                    start = DateTime.Now;
                    process.Start();
                    if (reader != null) reader.Read(process);
                    process.WaitForExit();
                    end = DateTime.Now;
                }

                // The times use DateTime.ToString, so their format follows the current culture.
                if (mLogTime == true)
                {
                    writer.WriteLine("  Start Time: " + start.ToString());
                    writer.WriteLine("  Exit Time: " + end.ToString());
                }

                if (mLogExitCode == true)
                {
                    // Nothing reads ExitCode unless LogExitCode is set.
                    writer.WriteLine("  Exit Code: " + (process.HasExited ? process.ExitCode.ToString() : "none, still running"));
                }

                // If we are supposed to log our output, then do that now
                if(mLogOutput == true)
                {
                    // After a timeout this is what the process has written so far.
                    string output = reader.ToString();

                    writer.WriteLine("================================================");
                    writer.WriteLine("        Output For: " + mFilename);
                    writer.WriteLine(output);
                    writer.WriteLine("================================================");
                }

                // A process still running after the timeout keeps its handle and streams.
                if (process.HasExited)
                    process.Close();
            }
            else
            {
                process.Start();
                process.Close();
            }
        }

        /// <summary>
        /// Reads a process's standard output, line by line, and its standard error, which is
        /// dropped, while the process runs.
        /// </summary>
        private class OutputReader
        {
            private StringBuilder mText = new StringBuilder();

            public void Read(Process process)
            {
                process.OutputDataReceived += new DataReceivedEventHandler(OutputDataReceived);
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
            }

            private void OutputDataReceived(object sender, DataReceivedEventArgs e)
            {
                if (e.Data != null)
                    lock (mText) mText.Append(e.Data + Environment.NewLine);
            }

            public override string ToString()
            {
                lock (mText) return mText.ToString();
            }
        }

        /// <summary>
        /// Names are case sensitive; an unknown name throws ArgumentOutOfRangeException.
        /// </summary>
        public void SetParamValue(string name, string value)
        {
            switch(name)
            {
                case PARAM_FILENAME:
                    mFilename = value;
                    break;

                case PARAM_ARGUMENTS:
                    mArguments = value;
                    break;

                case PARAM_WORKINGDIR:
                    mWorkingDir = value;
                    break;
            
                case PARAM_TIMEOUT:
                    // Convert.ToInt32 throws FormatException on non-numeric text and treats null
                    // as zero.
                    mTimeout = Convert.ToInt32(value);
                    break;

                case PARAM_WAITFOREXIT:
                    // Only "true", in any case, sets the flag; any other value clears it.
                    mWaitForExit = (value.ToLower() == "true") ? true : false;
                    break;

                case PARAM_LOGTIME:
                    mLogTime = (value.ToLower() == "true") ? true : false;
                    break;

                case PARAM_LOGEXITCODE:
                    mLogExitCode = (value.ToLower() == "true") ? true : false;
                    break;

                case PARAM_LOGOUTPUT:
                    mLogOutput = (value.ToLower() == "true") ? true : false;
                    break;

                default:
                    throw new ArgumentOutOfRangeException(name, value, "Parameter is not allowed");
            }
        }

        public string Description
        {
            get { return "Runs an application"; }
        }

        /// <summary>
        /// WaitForExit is settable but not listed here.
        /// </summary>
        public System.Collections.ICollection ParameterDefs
        {
            get
            {
                ArrayList list = new ArrayList();

                list.Add(new FileParamDef(PARAM_FILENAME, "Filename of the application to start"));
                list.Add(new TextParamDef(PARAM_ARGUMENTS, "Command line arguments to pass to the application"));
                list.Add(new DirectoryParamDef(PARAM_WORKINGDIR, "Initial directory for the application"));
                list.Add(new TextParamDef(PARAM_TIMEOUT, "Time in milliseconds to wait for the application to complete execution"));
                list.Add(new BoolParamDef(PARAM_LOGTIME, "Indicates if the log should reflect the start and end times for the application"));
                list.Add(new BoolParamDef(PARAM_LOGEXITCODE, "Indicates if the log should reflect the exit code for the application"));
                list.Add(new BoolParamDef(PARAM_LOGOUTPUT, "Indicates if the standard output for the application should be included in the log"));

                return list;
            }
        }

        // Private variables
        private string mFilename = "";
        private string mArguments = "";
        private string mWorkingDir = "";
        private int    mTimeout = 0;
        private bool   mLogTime = false;
        private bool   mLogExitCode = false;
        private bool   mLogOutput = false;
        private bool   mWaitForExit = false;
        

        // Constants
        const string PARAM_FILENAME         = "Filename";
        const string PARAM_ARGUMENTS        = "Arguments";
        const string PARAM_WORKINGDIR       = "WorkingDir";
        const string PARAM_TIMEOUT          = "Timeout";
        const string PARAM_WAITFOREXIT      = "WaitForExit";
        const string PARAM_LOGTIME          = "LogTime";
        const string PARAM_LOGEXITCODE      = "LogExitCode";
        const string PARAM_LOGOUTPUT        = "LogOutput";
    }
}
