using System;
using System.Collections;
using System.Globalization;
using System.Xml;

namespace Sytarix.Interface
{
	/// <summary>
	/// Base of every parameter definition: a named, described value with a default, read from and
	/// written to a "paramdef" element by the concrete class.
	/// </summary>
	public abstract class ParamDef
	{
		public string Name = "";
		public string Description = "";
		public string DefaultValue = "";
		public string EditorCategory = "";

		public ParamDef(string name, string description, string defaultValue)
		{
			Name = name;
			Description = description;
			DefaultValue = defaultValue;
		}

		public ParamDef(string name, string description, string defaultValue, string category)
			: this(name, description, defaultValue)
		{
			EditorCategory = category;
		}

		public ParamDef(XmlNode node)
		{
			ParseXmlNode(node);
		}

		/// <summary>
		/// The type a property grid shows and edits the value as; the value itself stays text.
		/// </summary>
		public virtual Type GetDisplayType()
		{
			return typeof(string);
		}

		protected abstract void ParseXmlNode(XmlNode node);
		protected abstract XmlNode CreateXmlNode();
	}

	/// <summary>
	/// A text parameter whose value is one of a fixed list of choices; a property grid drops the
	/// choices down through IChoiceListRetriever.
	/// </summary>
	[System.ComponentModel.TypeConverter(typeof(ChoiceListConverter))]
	public class ChoiceParamDef : TextParamDef
	{
		public string[] Choices = new string[0];

		public ChoiceParamDef(string name, string description, string[] choices)
			: base(name, description)
		{
			Choices = choices;
		}

		public ChoiceParamDef(string name, string description, string defaultValue, string category, string[] choices)
			: base(name, description, defaultValue, category)
		{
			Choices = choices;
		}

		protected override void ParseXmlNode(XmlNode node)
		{
			base.ParseXmlNode(node);
			ArrayList choices = new ArrayList();
			foreach (XmlNode choice in node.SelectNodes("choice"))
				choices.Add(choice.Attributes["value"].Value);
			Choices = (string[])choices.ToArray(typeof(string));
		}

		protected override XmlNode CreateXmlNode()
		{
			XmlNode node = base.CreateXmlNode();
			foreach (string choice in Choices)
			{
				XmlNode choiceNode = node.OwnerDocument.CreateElement("choice");
				XmlAttribute attr = node.OwnerDocument.CreateAttribute("value");
				attr.Value = choice;
				choiceNode.Attributes.Append(attr);
				node.AppendChild(choiceNode);
			}
			return node;
		}
	}

	/// <summary>
	/// Drops down the choices that the grid's object gives for the property being edited.
	/// </summary>
	public class ChoiceListConverter : System.ComponentModel.StringConverter
	{
		public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
		{
			return true;
		}

		public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
		{
			IChoiceListRetriever retriever = context.Instance as IChoiceListRetriever;
			string[] choices = (retriever == null) ? null : retriever.GetChoiceList(context.PropertyDescriptor.Name);
			return new StandardValuesCollection(choices == null ? new string[0] : choices);
		}
	}

	/// <summary>
	/// Turns DateTime parameter values into text, "MM/dd/yyyy HH:mm", and back.
	/// </summary>
	public class DateTimeConverter : IParamStringConverter
	{
		public string ToString(object o)
		{
			return ((DateTime)o).ToString("MM/dd/yyyy HH:mm", CultureInfo.InvariantCulture);
		}

		public object FromString(string s)
		{
			return DateTime.Parse(s, CultureInfo.InvariantCulture);
		}
	}
}
