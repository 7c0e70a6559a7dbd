/*
 * Holds a library of macro commands keyed by command name, together with the library's own name
 * and description. Open replaces the contents with those of a library file. Save writes a library
 * element with one command child per entry.
 */
using System.Collections;
using System.IO;
using System.Xml;

namespace Sytarix.Data.Macros
{
    public class MacroLib
    {
        public string Name = "";
        public string Description = "";
        /// <summary>
        /// Keys are MacroCmd.Name strings and values are the MacroCmd objects; Open adds each
        /// command under the name read from the file.
        /// </summary>
        public Hashtable Commands = new Hashtable();

        public void Save(string filename)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode rootNode = doc.CreateElement("library");
            doc.AppendChild(rootNode);
            Utils.SetAttribute(rootNode, "name", Name);
            Utils.SetAttribute(rootNode, "description", Description);
            XmlNode newNode;
            // Hashtable enumeration has no fixed order, so commands are not written in the order
            // they were added or read.
            foreach (MacroCmd command in Commands.Values)
            {
                newNode = doc.ImportNode(command.ToXmlNode(), true);
                rootNode.AppendChild(newNode);
            }

            // Any existing file at filename is deleted before the new document is written.
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }
            doc.Save(filename);
        }

        public void Clear()
        {
            Commands.Clear();
            Name = "";
            Description = "";
        }

        public void Open(string filename)
        {
            // Clearing runs before the load, so a file that fails to load leaves the library
            // empty.
            Clear();
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);

            XmlNode libNode = doc.SelectSingleNode("library");
            Name = Utils.GetAttribute(libNode, "name", "");
            Description = Utils.GetAttribute(libNode, "description", "");

            XmlNodeList commandNodes = libNode.SelectNodes("command");
            MacroCmd newCmd;
            foreach (XmlNode commandNode in commandNodes)
            {
                newCmd = new MacroCmd(commandNode);
                // Hashtable.Add throws on a name already present, so two commands with the same
                // name stop the load partway.
                Commands.Add(newCmd.Name, newCmd);
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
