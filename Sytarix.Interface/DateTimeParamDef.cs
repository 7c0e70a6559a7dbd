/*
 * Defines a date-time parameter whose display type is DateTime. The class carries a
 * ParamStringConverter attribute naming DateTimeConverter. The constructors forward their values
 * to ParamDef. ParseXmlNode fills name, description, default and category from a "paramdef"
 * element's attributes. CreateXmlNode writes those same four attributes back out.
 */
using System;
using System.Xml;

namespace Sytarix.Interface
{
	[ParamStringConverter(typeof(DateTimeConverter))]
	public class DateTimeParamDef : ParamDef
	{
		#region CONSTRUCTORS
		/// <summary>
		/// Constructor for definition
		/// </summary>
		public DateTimeParamDef(string name, string description, string defaultValue)
            : base(name, description, defaultValue) { }
        public DateTimeParamDef(string name, string description, string defaultValue, string category)
            : base(name, description, defaultValue, category) { }
        /// <summary>
        /// The default is the local time at construction, formatted with the current culture. So
        /// two definitions built moments apart differ, and the text may not parse under another
        /// culture.
        /// </summary>
        public DateTimeParamDef(string name, string description)
            : base(name, description, DateTime.Now.ToString()) { }


        public DateTimeParamDef(XmlNode node)
            : base(node) { }
		#endregion

        public override Type GetDisplayType()
        {
            return typeof(DateTime);
        }

        /// <summary>
        /// Attributes are applied independently. For example, an element with only name="Start"
        /// renames the definition but keeps its existing default and category.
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
        /// Always emits all four attributes, even when the category or description is unchanged.
        /// </summary>
        protected override XmlNode CreateXmlNode()
        {



            // The document is local and discarded; only its root element escapes, still owned by
            // it.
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
