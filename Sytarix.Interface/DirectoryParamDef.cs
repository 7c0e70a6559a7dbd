/*
 * Describes a parameter whose value is a directory path, and tells property grids to edit it with
 * DirectoryLocationEditor. It reads itself from, and writes itself to, a "paramdef" XML element
 * whose name, description, default and category attributes map to Name, Description, DefaultValue
 * and EditorCategory.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;
 

namespace Sytarix.Interface 
{
    [EditorAttribute(typeof(DirectoryLocationEditor), typeof(UITypeEditor))]
    public class DirectoryParamDef : ParamDef
    {
        #region Constructors
        
        public DirectoryParamDef(string name,string description,string defaultValue) 
            : base(name,description,defaultValue) { ; }

        public DirectoryParamDef(string name,string description,string defaultValue,string category) 
            : base(name,description,defaultValue,category) { ; }
            
        /// <summary>
        /// The default value is the empty string rather than null.
        /// </summary>
        public DirectoryParamDef(string name,string description) 
            : base(name,description,"") { ; }

        public DirectoryParamDef(XmlNode node) : base(node) { ; }
        #endregion

        
        /// <summary>
        /// Each attribute is read on its own, so a missing one leaves that property as it was
        /// instead of clearing it; a null node throws ArgumentNullException.
        /// </summary>
        protected override void ParseXmlNode(XmlNode node)
        {
            if (node != null)
            {
                if (node.Attributes["name"] != null)
                {
                    this.Name = node.Attributes["name"].Value;
                }
                if (node.Attributes["description"] != null)
                {
                    this.Description = node.Attributes["description"].Value;
                }
                if (node.Attributes["default"] != null)
                {
                    this.DefaultValue = node.Attributes["default"].Value;
                }
                if (node.Attributes["category"] != null)
                {
                    this.EditorCategory = node.Attributes["category"].Value;
                }
            }
            else throw new ArgumentNullException("node", "XmlNode was null");
        }


        
        protected override XmlNode CreateXmlNode()
        {
            // Each call builds a fresh XmlDocument that owns the returned node, so a caller must
            // import the node before adding it to a different document.
            XmlDocument doc = new XmlDocument();
            XmlNode paramdefNode = doc.CreateElement("paramdef");	
            doc.AppendChild(paramdefNode);

            XmlAttribute a_name = doc.CreateAttribute("name");
            a_name.Value = this.Name;
            paramdefNode.Attributes.Append(a_name);

            XmlAttribute a_description = doc.CreateAttribute("description");
            a_description.Value = this.Description;
            paramdefNode.Attributes.Append(a_description);

            XmlAttribute a_default = doc.CreateAttribute("default");
            a_default.Value = this.DefaultValue;
            paramdefNode.Attributes.Append(a_default);

            // All four attributes are always written, even when empty, using the same names
            // ParseXmlNode reads, so the output parses back into the same values.
            XmlAttribute a_category = doc.CreateAttribute("category");
            a_category.Value = this.EditorCategory;
            paramdefNode.Attributes.Append(a_category);

            return paramdefNode;
        }
    }
}
