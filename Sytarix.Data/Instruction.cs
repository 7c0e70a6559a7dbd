/*
 * Models one build step: a display name, a library and command, a flag for ignoring failure, and
 * named parameter values. It can be created empty, from parameter definitions that supply
 * defaults, or from an instruction element, and it writes itself back as such an element.
 * ReplaceCommand resets the parameters to the new command's defaults, and Clone copies the
 * instruction by writing it to XML and reading it back.
 */
using System.Collections;
using System.Xml;
using Sytarix.Interface;

namespace Sytarix.Data
{
    public class Instruction
    {
        public string DisplayName = "";
        public string Library = null;
        public string Command = null;
        public bool IgnoreFail = false;
        public ParameterList Parameters;

        public Instruction()
        {
            Parameters = new ParameterList();
        }

        /// <summary>
        /// Each item of paramDefCollection must be a ParamDef. Its Name and DefaultValue seed one
        /// parameter, in the collection's order.
        /// </summary>
        public Instruction(string displayName, string libName, string cmd,
			bool ignoreFail, ICollection paramDefCollection)
        {
            DisplayName = displayName;
            Library = libName;
            Command = cmd;
            IgnoreFail = ignoreFail;
            Parameters = new ParameterList();
            foreach (ParamDef pdef in paramDefCollection)
            {
                Parameters.Add(pdef.Name, pdef.DefaultValue);
            }
        }

        public Instruction(string displayName)
        {
            DisplayName = displayName;
            Parameters = new ParameterList();
        }

        public Instruction(XmlNode instruction)
        {
            DisplayName = Utils.GetAttribute(instruction, "displayname", "");
            Library = Utils.GetAttribute(instruction, "lib", "");
            Command = Utils.GetAttribute(instruction, "cmd", "");
            // A missing ignorefail attribute reads as true, whereas the other constructors leave
            // the field at false.
            IgnoreFail = Utils.GetAttribute(instruction, "ignorefail", true);

            XmlNode parameters = instruction.SelectSingleNode("parameters");
            if (parameters != null)
            {
                Parameters = new ParameterList(parameters);
            }
            else
            {
                Parameters = new ParameterList();
            }
        }

        /// <summary>
        /// Choosing the same command again keeps the current parameter values. Only a different
        /// name replaces them with the new defaults.
        /// </summary>
        public void ReplaceCommand(string cmdName, ICollection paramDefList)
        {
            if (cmdName != Command)
            {
                Command = cmdName;
                ReplaceParameters(paramDefList);
            }
        }

        private void ReplaceParameters(ICollection paramDefList)
        {
            // Old values are dropped first, so a parameter that the new command also defines gets
            // its default, not the old value.
            Parameters.Clear();
            foreach (ParamDef param in paramDefList)
            {
                Parameters.Add(param.Name, param.DefaultValue);
            }
        }

        public XmlNode ToXmlNode()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode instruction = doc.CreateElement("instruction");
            Utils.SetAttribute(instruction, "displayname", DisplayName);
            Utils.SetAttribute(instruction, "lib", Library);
            Utils.SetAttribute(instruction, "cmd", Command);
            Utils.SetAttribute(instruction, "ignorefail", IgnoreFail);

            // An instruction without parameters is written with no parameters element, and reading
            // it back gives an empty list.
            if (Parameters.Count > 0)
            {
                XmlNode parameters = Parameters.ToXmlNode();
                XmlNode newNode = doc.ImportNode(parameters, true);
                instruction.AppendChild(newNode);
            }

            return instruction;
        }

        public override string ToString()
        {
            return DisplayName;
        }

        public Instruction Clone()
        {
            // The XML round trip builds a separate ParameterList, so edits to the clone's
            // parameters do not reach this instruction.
            return new Instruction(this.ToXmlNode());
        }
    }
}
