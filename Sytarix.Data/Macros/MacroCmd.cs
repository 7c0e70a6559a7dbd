/*
 * Describes one macro command: a name, a description, a list of parameter definitions and its own
 * build, rollback and cleanup instruction lists. It is read from and written to a command element
 * whose paramdefs child holds one paramdef per definition. Unlike a saved build, the element
 * always carries paramdefs and all three list elements, even when they are empty.
 */
using System.Collections;
using System.Xml;

namespace Sytarix.Data.Macros
{
    public class MacroCmd
    {
        public string Name = "";
        public string Description = "";
        /// <summary>
        /// Holds MacroParamDef items; ToXmlNode casts each item back to that type.
        /// </summary>
        public IList ParamDefs = new ArrayList();
        public InstructionList Instructions = new InstructionList();
        public InstructionList RollbackInstructions = new InstructionList();
        public InstructionList CleanupInstructions = new InstructionList();

        public MacroCmd()
        {
        }

        public MacroCmd(XmlNode node)
        {
            if (node != null)
            {
                Name = Utils.GetAttribute(node, "name", "");
                Description = Utils.GetAttribute(node, "description", "");

                // Every child node of paramdefs is read as a definition, in document order.
                foreach (XmlNode childNode in node.SelectSingleNode("paramdefs").ChildNodes)
                {
                    ParamDefs.Add(new MacroParamDef(childNode));
                }

                // A missing element gives an empty list named instructions. This has no effect on
                // output, because ToXmlNode passes the element names itself.
                Instructions = new InstructionList(node.SelectSingleNode("instructions"));
                RollbackInstructions = new InstructionList(node.SelectSingleNode("rollback"));
                CleanupInstructions = new InstructionList(node.SelectSingleNode("cleanup"));
            }
        }

        public XmlNode ToXmlNode()
        {
            XmlNode newNode = null;
            XmlDocument doc = new XmlDocument();

            XmlNode node = doc.CreateElement("command");
            Utils.SetAttribute(node, "name", Name);
            Utils.SetAttribute(node, "description", Description);

            XmlNode paramDefNode = doc.CreateElement("paramdefs");
            node.AppendChild(paramDefNode);
            foreach (MacroParamDef paramDef in ParamDefs)
            {
                newNode = doc.ImportNode(paramDef.ToXmlNode(), true);
                paramDefNode.AppendChild(newNode);
            }

            // Fixed names are passed so that the output elements match what the constructor looks
            // for.
            newNode = doc.ImportNode(Instructions.ToXmlNode("instructions"), true);
            node.AppendChild(newNode);

            newNode = doc.ImportNode(RollbackInstructions.ToXmlNode("rollback"), true);
            node.AppendChild(newNode);

            newNode = doc.ImportNode(CleanupInstructions.ToXmlNode("cleanup"), true);
            node.AppendChild(newNode);
            return node;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
