/*
 * Defines a parameter that holds a file path. The EditorAttribute registers FileLocationEditor as
 * its UITypeEditor for property-grid editing. GetDisplayType is not overridden here, so the
 * ParamDef version applies. ParseXmlNode reads name, description, default and category attributes
 * when present. CreateXmlNode writes all four into a new "paramdef" element.
 */
using System;
using System.Xml;
using System.Drawing.Design;
using System.ComponentModel;

namespace Sytarix.Interface
{
	[EditorAttribute(typeof(FileLocationEditor), typeof(UITypeEditor))]
	public class FileParamDef : ParamDef
	{
		#region CONSTRUCTORS
		/// <summary>
		/// Constructor for definition
		/// </summary>
		public FileParamDef(string name, string description, string defaultValue)
            : base(name, description, defaultValue) { }
        public FileParamDef(string name, string description, string defaultValue, string category)
            : base(name, description, defaultValue, category) { }
        /// <summary>
        /// With no default supplied the path starts as an empty string.
        /// </summary>
        public FileParamDef(string name, string description)
            : base(name, description, "") { }


        public FileParamDef(XmlNode node)
            : base(node) { }
		#endregion

        /// <summary>
        /// Attributes are looked up by exact name; one that is absent leaves its property at
        /// whatever the constructor or an earlier parse set.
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
                // A null node is rejected instead of producing an empty definition.
                throw new ArgumentNullException("node", "XmlNode was null");
            }
        }


        /// <summary>
        /// The element belongs to a throwaway XmlDocument, so inserting it into another document
        /// requires ImportNode first.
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
