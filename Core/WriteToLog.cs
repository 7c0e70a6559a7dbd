/*
 * Writes one configured value to a log writer, either as a line or as bare text. SetParamValue
 * stores the value and the newline flag under the names listed in ParameterDefs. Execute picks
 * WriteLine or Write according to the flag, and Clear restores empty text with no newline.
 */
using System;
using System.Collections;
using Sytarix.Interface;

namespace Core
{
    public class WriteToLog : Sytarix.Interface.ICommand
    {
        public string Name { get { return GetType().Name; } }

        public void Clear()
        {
            mDataValue = "";
            mInsertNewLine = false;
        }

        public void Execute(ILogWriter writer)
        {
            if(mInsertNewLine == true)
            {
                writer.WriteLine(mDataValue);

            }
            else
            {
                // Without the newline, successive writes run together on one line; for example,
                // "a" then "b" gives "ab".
                writer.Write(mDataValue);
            }
        }

        public void SetParamValue(string name, string value)
        {
            switch(name)
            {
                case PARAM_DATAVALUE:
                    mDataValue = value;
                    break;

                case PARAM_INSERTNEWLINE:
                    // Only "true" in any letter case sets the flag, so "True" gives true, while
                    // "1" or "yes" gives false.
                    mInsertNewLine = (value.ToLower() == "true") ? true : false;
                    break;

                default:
                    // Any name other than the two constants is rejected, and the setting is left
                    // unchanged.
                    throw new ArgumentOutOfRangeException(name, value, "Parameter is not allowed");
            }
        }

        public string Description
        {
            get { return "Writes DataValue to the log"; }
        }

        public System.Collections.ICollection ParameterDefs
        {
            get
            {
                ArrayList list = new ArrayList();

                list.Add(new TextParamDef(PARAM_DATAVALUE, "Data to be written to log"));
                list.Add(new BoolParamDef(PARAM_INSERTNEWLINE, "Flag indicating if DataValue should be followed by a new line character"));

                return list;
            }
        }

        // Private variables

        private string mDataValue = "";
        private bool   mInsertNewLine = false;

        // Constants
        const string PARAM_DATAVALUE      = "DataValue";
        const string PARAM_INSERTNEWLINE  = "InsertNewLine";
    }
}
