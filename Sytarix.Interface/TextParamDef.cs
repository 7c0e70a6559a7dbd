/*
 * Defines a plain text parameter with no custom editor attribute and no GetDisplayType override,
 * so both come from ParamDef defaults. The constructors forward to the base, and the two-argument
 * form uses an empty default. ParseXmlNode and CreateXmlNode map the name, description, default
 * and category properties to and from a "paramdef" element's attributes.
 */
using System;
using System.Xml;
using System.Drawing.Design;
using System.ComponentModel;

namespace Sytarix.Interface
{
	public class TextParamDef : ParamDef
	{
		public TextParamDef(string name, string description, string defaultValue)
            : base(name, description, defaultValue) { }
        public TextParamDef(string name, string description, string defaultValue, string category)
            : base(name, description, defaultValue, category) { }
        public TextParamDef(string name, string description)
            : base(name, description, "") { }


        public TextParamDef(XmlNode node)
            : base(node) { }



        /// <summary>
        /// Each attribute is checked separately, so a partial element updates only the properties
        /// it names. A null node throws ArgumentNullException.
        /// </summary>
        protected override void ParseXmlNode(XmlNode node)
        {
            if (node != null)
            {
                if (node.Attributes["name"] != null)
                    Name = node.Attributes["name"].Value;

                if (node.Attributes["description"] != null)
                    Description = node.Attributes["description"].Value;

                if (node.Attributes["default"] != null)
                    DefaultValue = node.Attributes["default"].Value;

                if (node.Attributes["category"] != null)
                    EditorCategory = node.Attributes["category"].Value;
            }
            else
            {
                throw new ArgumentNullException("node", "XmlNode was null");
            }
        }


        /// <summary>
        /// Every call allocates a new XmlDocument and writes all four attributes regardless of
        /// their values.
        /// </summary>
        protected override XmlNode CreateXmlNode()
        {
            XmlDocument doc = new XmlDocument();

            XmlNode rootNode = doc.CreateElement("paramdef");
            doc.AppendChild(rootNode);

            XmlAttribute nameAttr = doc.CreateAttribute("name");
            nameAttr.Value = this.Name;
            rootNode.Attributes.Append(nameAttr);

            XmlAttribute descAttr = doc.CreateAttribute("description");
            descAttr.Value = this.Description;
            rootNode.Attributes.Append(descAttr);

            XmlAttribute defaultAttr = doc.CreateAttribute("default");
            defaultAttr.Value = this.DefaultValue;
            rootNode.Attributes.Append(defaultAttr);

            XmlAttribute catAttr = doc.CreateAttribute("category");
            catAttr.Value = this.EditorCategory;
            rootNode.Attributes.Append(catAttr);

            // The root stays owned by that temporary document; a caller inserting it elsewhere
            // must import it first.
            return rootNode;

        }

    }
}
