/*
 * Holds a named string value stored as a variable element with name and value attributes. A null
 * node leaves both empty through the Utils defaults, and ToString gives the element's XML.
 */
using System.Xml;

namespace Sytarix.Data
{
	public class Variable
	{
		public string Name = "";
		public string Value = "";
		
		public Variable()
		{
		}
		
		public Variable(XmlNode variable)
		{
			Name = Utils.GetAttribute(variable, "name", "");
			Value = Utils.GetAttribute(variable, "value", "");
		}
		
		public XmlNode ToXmlNode()
		{
			XmlDocument doc = new XmlDocument();
			XmlNode var = doc.CreateElement("variable");
			Utils.SetAttribute(var, "name", Name);
			Utils.SetAttribute(var, "value", Value);
			return var;
		}

        public override string ToString()
        {
            return ToXmlNode().OuterXml;
        }
    }
}
