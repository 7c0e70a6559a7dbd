/*
 * Writes a header line, the full text of one file and a footer line to a log writer. Callers set
 * the three values by name through SetParamValue, using the names that ParameterDefs advertises,
 * then call Execute. Clear resets all three values to empty strings.
 */
using System;
using System.Collections;
using Sytarix.Interface;

namespace Core
{
    public class LogFileContents : Sytarix.Interface.ICommand
    {
        public string Name { get { return GetType().Name; } }

        public void Clear()
        {
            mFilename   = "";
            mHeader     = "";
            mFooter     = "";
        }

        public void Execute(ILogWriter writer)
        {
            // Read our file and log it
            string contents = FileUtils.ReadFile(mFilename);
            // The file is read before anything is written, so a missing file throws from ReadFile
            // and leaves no header in the log.
            writer.WriteLine(mHeader);
            writer.WriteLine(contents);
            writer.WriteLine(mFooter);
        }

        public void SetParamValue(string name, string value)
        {
            switch(name)
            {
                // Names are compared case-sensitively, so "filename" falls through to the default
                // case.
                case PARAM_FILENAME:
                    mFilename = value;
                    break;

                case PARAM_HEADER:
                    mHeader = value;
                    break;

                case PARAM_FOOTER:
                    mFooter = value;
                    break;

                default:
                    // The exception carries the rejected name as its parameter name and the value
                    // as its actual value.
                    throw new ArgumentOutOfRangeException(name, value, "Parameter is not allowed");
            }
        }

        public string Description
        {
            get { return "Command to log the contents of a file to the build log"; }
        }

        public System.Collections.ICollection ParameterDefs
        {
            get
            {
                // A new list is built on each get, so a caller that changes it does not affect
                // later reads.
                ArrayList list = new ArrayList();

                list.Add(new FileParamDef(PARAM_FILENAME, "The name of file that will be logged"));
                list.Add(new TextParamDef(PARAM_HEADER, "Header text that will be inserted into the log before the file contents"));
                list.Add(new TextParamDef(PARAM_FOOTER, "Footer text that will be inserted into to log after the file contents"));

                return list;
            }
        }

        // Private variables

        private string mFilename = "";
        private string mHeader = "";
        private string mFooter = "";


        // Constants
        const string PARAM_FILENAME = "Filename";
        const string PARAM_HEADER   = "Header";
        const string PARAM_FOOTER   = "Footer";
    }
}
