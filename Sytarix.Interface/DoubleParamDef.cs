/*
 * Defines a double-valued parameter; GetDisplayType reports double. Constructors store name,
 * description, default and optional category through ParamDef. ParseXmlNode copies whichever of
 * the four "paramdef" attributes are present onto the properties. CreateXmlNode rebuilds an
 * element with all four from the current values, so the two methods round-trip one another.
 */
using System;
using System.Xml;

namespace Sytarix.Interface
{
	public class DoubleParamDef : ParamDef
	{
		#region CONSTRUCTORS
		/// <summary>
		/// Constructor for definition
		/// </summary>
		public DoubleParamDef(string name, string description, string defaultValue)
            : base(name, description, defaultValue) { }
        public DoubleParamDef(string name, string description, string defaultValue, string category)
            : base(name, description, defaultValue, category) { }
        /// <summary>
        /// The fallback default "0" has no decimal separator, so it reads as zero whatever the
        /// culture.
        /// </summary>
        public DoubleParamDef(string name, string description)
            : base(name, description, "0") { }


        public DoubleParamDef(XmlNode node)
            : base(node) { }
		#endregion

        public override Type GetDisplayType()
        {
            return typeof(double);
        }
        /// <summary>
        /// Missing attributes keep the prior value; a null node throws ArgumentNullException rather
        /// than being skipped.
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
        /// A new XmlDocument is made per call; callers placing the result elsewhere must import it
        /// first, or AppendChild rejects it.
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

            // The returned node is that document's root element.
            return rootNode;

        }

	}
}
