/*
 * Describes one parameter of a macro command as a paramdef element. Every definition has name,
 * description, type, default and category attributes, plus extra data chosen by the Type string.
 * ChoiceParamDef carries its allowed values as choice child elements, and CustomParamDef carries
 * library and editor attributes. Reading and writing test Type the same way, so the extra data
 * round-trips only for these two types.
 */
using System;
using System.Collections;
using System.Xml;

namespace Sytarix.Data.Macros
{
    public class MacroParamDef
    {
        public string Name = "";
        public string Description = "";
        public string Type = "";
        public string Category = "";
        public string Default = "";
        /// <summary>
        /// Used only when Type is ChoiceParamDef; holds the value strings in document order.
        /// </summary>
        public ArrayList Choices = new ArrayList();
        /// <summary>
        /// Library and CustomEditorType are used only when Type is CustomParamDef.
        /// </summary>
        public string Library = "";
        public string CustomEditorType = "";

        public MacroParamDef()
        {
        }

        public MacroParamDef(XmlNode node)
        {
            if (node != null)
            {
                Name = Utils.GetAttribute(node, "name", "");
                Description = Utils.GetAttribute(node, "description", "");
                Type = Utils.GetAttribute(node, "type", "");
                Default = Utils.GetAttribute(node, "default", "");
                Category = Utils.GetAttribute(node, "category", "");

                // The comparison is exact and case-sensitive, so a type written as choiceparamdef
                // matches neither branch and no extra data is read.
                if (Type == "ChoiceParamDef")
                {
                    foreach(XmlNode choiceNode in node.SelectNodes("choice"))
                    {
                        string val = Utils.GetAttribute(choiceNode, "value", "");
                        Choices.Add(val);
                    }
                }
                else if (Type == "CustomParamDef")
                {
                    Library = Utils.GetAttribute(node, "library", "");
                    CustomEditorType = Utils.GetAttribute(node, "editor", "");
                }
            }
        }

        public XmlNode ToXmlNode()
        {
            XmlDocument doc = new XmlDocument();

            XmlNode node = doc.CreateElement("paramdef");
            Utils.SetAttribute(node, "name", Name);
            Utils.SetAttribute(node, "description", Description);
            Utils.SetAttribute(node, "type", Type);
            Utils.SetAttribute(node, "default", Default);
            Utils.SetAttribute(node, "category", Category);

            if (Type == "ChoiceParamDef")
            {
                XmlNode choices;
                // Each choice becomes one element. For example, Choices of a and b give two choice
                // children, one with value a and one with value b.
                foreach(string choice in Choices)
                {
                    choices = doc.CreateElement("choice");
                    Utils.SetAttribute(choices, "value", choice);
                    node.AppendChild(choices);
                }
            }
            else if (Type == "CustomParamDef")
            {
                // Written only for CustomParamDef, so values set on another type are not saved.
                Utils.SetAttribute(node, "library", Library);
                Utils.SetAttribute(node, "editor", CustomEditorType);
            }
            return node;
        }
    }
}
