/*
 * Defines a parameter holding a block of text. The EditorAttribute links TextBlockEditor as its
 * UITypeEditor, and GetDisplayType is inherited unchanged from ParamDef. Constructors forward
 * name, description, default and optional category to the base. ParseXmlNode copies any present
 * name, description, default and category attributes onto the properties. CreateXmlNode writes the
 * same four attributes into a new "paramdef" element.
 */
using System;
using System.Xml;
using System.Drawing.Design;
using System.ComponentModel;

namespace Sytarix.Interface
{
	/// <summary>
	/// A parameter definition for a text "block"
	/// </summary>
	[EditorAttribute(typeof(TextBlockEditor), typeof(UITypeEditor))]
	public class TextBlockParamDef : ParamDef
	{
		#region CONSTRUCTORS
		/// <summary>
		/// Constructor for definition
		/// </summary>
		public TextBlockParamDef(string name, string description, string defaultValue)
            : base(name, description, defaultValue) { }
        public TextBlockParamDef(string name, string description, string defaultValue, string category)
            : base(name, description, defaultValue, category) { }
        /// <summary>
        /// The default is an empty string when none is given.
        /// </summary>
        public TextBlockParamDef(string name, string description)
            : base(name, description, "") { }


        public TextBlockParamDef(XmlNode node)
            : base(node) { }
		#endregion

        /// <summary>
        /// Only attributes that exist are applied; an element lacking "default" keeps the prior
        /// DefaultValue. A null node raises ArgumentNullException.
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
        /// The element is created inside a new XmlDocument and returned as that document's root.
        /// Appending it into a different document needs ImportNode first.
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

            return rootNode;

        }

	}
}
