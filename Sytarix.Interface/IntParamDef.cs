/*
 * Defines an integer parameter; GetDisplayType reports int. Constructors pass name, description,
 * default and optional category to ParamDef. ParseXmlNode reads those four from a "paramdef"
 * element's attributes, ignoring any that are absent. CreateXmlNode produces an element carrying
 * all four, which ParseXmlNode can read back.
 */
using System;
using System.Xml;

namespace Sytarix.Interface
{
	public class IntParamDef : ParamDef
	{
		#region CONSTRUCTORS
		/// <summary>
		/// Constructor for definition
		/// </summary>
		public IntParamDef(string name, string description, string defaultValue)
            : base(name, description, defaultValue) { }
        public IntParamDef(string name, string description, string defaultValue, string category)
            : base(name, description, defaultValue, category) { }
        /// <summary>
        /// The two-argument form defaults to "0", which Int32.Parse accepts.
        /// </summary>
        public IntParamDef(string name, string description)
            : base(name, description, "0") { }


        public IntParamDef(XmlNode node)
            : base(node) { }
		#endregion

        public override Type GetDisplayType()
        {
            return typeof(int);
        }
        /// <summary>
        /// For example, a node with default="5" and no category sets DefaultValue to "5" and keeps
        /// the current EditorCategory.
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
                // A null node throws rather than leaving the definition unchanged.
                throw new ArgumentNullException("node", "XmlNode was null");
            }
        }


        protected override XmlNode CreateXmlNode()
        {



            // Each call creates its own XmlDocument; the returned root must be imported before
            // being appended into another document.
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
