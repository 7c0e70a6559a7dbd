/*
 * Defines a parameter definition whose value is edited through an attached ICustomEditor, with the
 * EditorAttribute sending design-time editing in a property grid to CustomParamEditor. It loads
 * name, description, default and category from the attributes of an XML node, and writes the same
 * four back as a paramdef element. A separate attribute names the type that converts parameter
 * values to and from strings. A delegate type maps a current string value to a new one.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml;

namespace Sytarix.Interface
{
	#region Callback Delegates
	public delegate string CustomParameterCallback(string currentValue);
	#endregion
	#region Editor Classes
	[
	EditorAttribute(typeof(CustomParamEditor), typeof(UITypeEditor))
	]
	public class CustomParamDef : ParamDef
	{
		public readonly ICustomEditor Editor;

		public CustomParamDef(string name, string description, string defaultValue, ICustomEditor editor)
		: base(name, description, defaultValue)
		{
			Editor = editor;
		}

		public CustomParamDef(string name, string description, string defaultValue, string category, ICustomEditor editor)
		: base(name, description, defaultValue, category)
		{
			Editor = editor;
		}

		public CustomParamDef(string name, string description, ICustomEditor editor)
		: base(name, description, "")
		{
			Editor = editor;
		}

		public CustomParamDef(XmlNode node, ICustomEditor editor)
			: base(node)
		{
			// Editor is assigned only after the base constructor returns, so any code the base
			// runs during construction sees it as null.
			Editor = editor;
		}

		protected override void ParseXmlNode(XmlNode node)
		{
			if(node != null)
			{
				// Each attribute is optional: a missing one leaves the property at its current
				// value rather than clearing it.
				if(node.Attributes["name"] != null)
				{
					this.Name = node.Attributes["name"].Value;
				}

				if(node.Attributes["description"] != null)
				{
					this.Description = node.Attributes["description"].Value;
				}

				if(node.Attributes["default"] != null)
				{
					this.DefaultValue = node.Attributes["default"].Value;
				}

				if(node.Attributes["category"] != null)
				{
					this.EditorCategory = node.Attributes["category"].Value;
				}
			}
			else
			{
				throw new ArgumentNullException("node", "XmlNode was null");
			}
		}

		protected override XmlNode CreateXmlNode()
		{
			XmlDocument doc = new XmlDocument();
			// The element is created in a new XmlDocument and made its root, so it belongs to that
			// document; adding it to another document needs ImportNode first.
			XmlNode node = doc.CreateElement("paramdef");
			doc.AppendChild(node);
			XmlAttribute attr;

			attr = doc.CreateAttribute("name");
			attr.Value = this.Name;
			node.Attributes.Append(attr);

			attr = doc.CreateAttribute("description");
			attr.Value = this.Description;
			node.Attributes.Append(attr);

			attr = doc.CreateAttribute("default");
			attr.Value = this.DefaultValue;
			node.Attributes.Append(attr);

			// All four attributes are written on every call, even when empty, matching the four
			// that ParseXmlNode reads.
			attr = doc.CreateAttribute("category");
			attr.Value = this.EditorCategory;
			node.Attributes.Append(attr);
			return node;
		}
	}

	/// <summary>
	/// Put on a ParamDef class; ConverterType names the type used to turn values into strings and
	/// back.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
	public class ParamStringConverterAttribute : Attribute
	{
        public Type ConverterType = null;
        public ParamStringConverterAttribute(Type converterType)
        {
            ConverterType = converterType;
        }
	}

	#endregion
}
