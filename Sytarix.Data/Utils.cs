/*
 * Provides static helpers that read and write typed XML attributes. Each getter returns the given
 * default when the node is null or lacks the attribute. Each setter overwrites an existing
 * attribute or creates one through the node's owner document.
 */
using System;
using System.Xml;

namespace Sytarix.Data
{
	public class Utils
	{
		/// <summary>
		/// Private, so no instance can be made; all members are static.
		/// </summary>
		private Utils()
		{
		}
		
		public static int GetAttribute(XmlNode node, string name, int defVal)
		{
			if (node != null && node.Attributes[name] != null)
			{
				// Convert.ToInt32 throws FormatException for text such as abc instead of falling
				// back to defVal.
				return Convert.ToInt32(node.Attributes[name].Value);
			}
			return defVal;
		}
		
		public static bool GetAttribute(XmlNode node, string name, bool defVal)
		{
			if (node != null && node.Attributes[name] != null)
			{
				// Convert.ToBoolean accepts true or false in any letter case; text such as 1 or
				// yes throws FormatException.
				return Convert.ToBoolean(node.Attributes[name].Value);
			}
			return defVal;
		}
		
		public static string GetAttribute(XmlNode node, string name, string defVal)
		{
			if (node != null && node.Attributes[name] != null)
			{
				return node.Attributes[name].Value;
			}
			return defVal;
		}
		
		public static void SetAttribute(XmlNode node, string name, int value)
		{
			if (node != null && node.Attributes[name] != null)
			{
				node.Attributes[name].Value = value.ToString();
			}
			else
			{
				// The attribute has to be created by the node's own document before it can be
				// appended to the node.
				XmlAttribute newAtt = node.OwnerDocument.CreateAttribute(name);
				newAtt.Value = value.ToString();
				node.Attributes.Append(newAtt);
			}
		}
		
		public static void SetAttribute(XmlNode node, string name, bool value)
		{
			if (node != null && node.Attributes[name] != null)
			{
				// Lowercased so that true is written as true rather than True, matching the test
				// strings.
				node.Attributes[name].Value = value.ToString().ToLower();
			}
			else
			{
				XmlAttribute newAtt = node.OwnerDocument.CreateAttribute(name);
				newAtt.Value = value.ToString().ToLower();
				node.Attributes.Append(newAtt);
			}
		}
		
		public static void SetAttribute(XmlNode node, string name, string value)
		{
			if (node != null && node.Attributes[name] != null)
			{
				node.Attributes[name].Value = value;
			}
			else
			{
				XmlAttribute newAtt = node.OwnerDocument.CreateAttribute(name);
				newAtt.Value = value;
				node.Attributes.Append(newAtt);
			}
		}
	}
}
