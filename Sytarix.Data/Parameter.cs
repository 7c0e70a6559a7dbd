/*
 * Holds a named string value, read from and written to a parameter element with name and value
 * attributes. A null node leaves both empty, and ToString gives the element's XML.
 */
using System.Xml;

namespace Sytarix.Data
{
    public class Parameter
    {
        public string Name = "";
        public string Value = "";
    
        public Parameter()
        {
        }

        public Parameter(XmlNode param)
        {
            if (param != null)
            {
                Name = Utils.GetAttribute(param, "name", "");
                Value = Utils.GetAttribute(param, "value", "");
            }
        }

        public XmlNode ToXmlNode()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode parameter = doc.CreateElement("parameter");
            Utils.SetAttribute(parameter, "name", Name);
            Utils.SetAttribute(parameter, "value", Value);
            return parameter;
        }

        public override string ToString()
        {
            return ToXmlNode().OuterXml;
        }
    }
}
