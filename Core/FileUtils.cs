/*
 * Reads a whole file into a string and writes a string over a file. Each method opens a
 * FileStream, wraps it in a reader or writer, and closes both in a finally block, so the handles
 * are released even when reading or writing throws. The two static methods share no state.
 */
using System.IO;

namespace Core
{
    /// <summary>
    /// Summary description for FileUtils.
    /// </summary>
    internal sealed class FileUtils
    {
        /// <summary>
        /// The private constructor keeps instances from being made, since only the static methods
        /// are meant to be used.
        /// </summary>
        private FileUtils() { }

        public static string ReadFile(string filename)
        {
            FileStream fs = null;
            StreamReader sr = null;
            
            try
            {
                // FileMode.Open throws if the file is missing; the finally block then finds both
                // variables still null.
                fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
                sr = new StreamReader(fs);
                
                return sr.ReadToEnd();
            }
            finally
            {
                // The reader is closed first, then the stream it wraps.
                if (sr != null) 
                { 
                    sr.Close(); 
                    sr = null; 
                }
                
                if (fs != null) 
                { 
                    fs.Close(); 
                    fs = null; 
                }
            }
        }


        public static void WriteFile(string filename, string contents)
        {
            FileStream fs = null;
            StreamWriter sw = null;

            try
            {
                // Truncate if exists, if not create it
                if (File.Exists(filename))
                {
                    // Truncate empties the existing file, so a shorter write leaves none of the
                    // old, longer contents behind.
                    fs = new FileStream(filename, FileMode.Truncate, FileAccess.Write);
                }
                else
                {
                    // CreateNew throws if the file comes into being between the Exists check and
                    // this call.
                    fs = new FileStream(filename, FileMode.CreateNew, FileAccess.Write);
                }

                sw = new StreamWriter(fs);
                sw.Write(contents);
                // Flush pushes any buffered text into the stream before the finally block closes
                // it.
                sw.Flush();
            }
            finally
            {
                if (sw != null) 
                { 
                    sw.Close(); 
                    sw = null; 
                }
                
                if (fs != null) 
                { 
                    fs.Close(); 
                    fs = null; 
                }

            }
        }
    }
}
