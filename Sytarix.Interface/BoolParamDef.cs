/*
 * Defines a Boolean parameter. The constructors pass name, description, default and an optional
 * category to the ParamDef base, and GetDisplayType reports Boolean. The two overrides convert
 * between this object and a "paramdef" element carrying name, description, default and category
 * attributes. Each method reads or writes exactly the attributes the other uses, so a definition
 * written out can be read back.
 */
using System;
using System.Xml;

namespace Sytarix.Interface
{
	public class BoolParamDef : ParamDef
	{
		#region CONSTRUCTORS
		/// <summary>
		/// Constructor for definition
		/// </summary>
		public BoolParamDef(string name, string description, string defaultValue)
            : base(name, description, defaultValue) { }
        public BoolParamDef(string name, string description, string defaultValue, string category)
            : base(name, description, defaultValue, category) { }
        /// <summary>
        /// Without an explicit default the value is "False", the same text Boolean.ToString
        /// produces.
        /// </summary>
        public BoolParamDef(string name, string description)
            : base(name, description, "False") { }


        public BoolParamDef(XmlNode node)
            : base(node) { }
		#endregion
        public override Type GetDisplayType()
        {
            return typeof(Boolean);
        }

        /// <summary>
        /// Every attribute is optional; an absent one leaves the current property untouched rather
        /// than clearing it.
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
                // A null node fails immediately instead of being read as an empty definition.
                throw new ArgumentNullException("node", "XmlNode was null");
            }
        }


        protected override XmlNode CreateXmlNode()
        {



            // Each call builds a fresh XmlDocument, so the returned element belongs to it and must
            // be imported before appending into another document.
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

            return rootNode;

        }

	}
}
