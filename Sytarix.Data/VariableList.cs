/*
 * Holds two XML-backed settings models: a list of variables keyed by name, and a four-part version
 * number with auto-increment settings. Each model can be built from an XmlNode, where a null node
 * leaves the defaults. ToXmlNode turns it back into a new element, and ToString returns that
 * element's OuterXml. VariableList keeps Variable objects in an OrderedDictionary keyed by name.
 * Version reads "current" and "increment" children and maps lowercase text to enums, falling back
 * to Build and After.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Specialized;


namespace Sytarix.Data
{
	 //*** VARIABLE LIST ***
  public class VariableList : IEnumerable
  {
    // Kept in the order of adding, which is the order of the file.
    OrderedDictionary mList = new OrderedDictionary();

    public int Count
    {
      get { return mList.Count; }
    }

    public IEnumerator GetEnumerator()
    {
      return mList.Values.GetEnumerator();
    }

    public VariableList()
    {
    }

    /// <summary>
    /// Only direct "variable" children are read. If a name appears twice, the later variable
    /// replaces the earlier one but keeps the earlier one's position.
    /// </summary>
    public VariableList(XmlNode variableList)
    {
      if (variableList != null)
      {
        XmlNodeList varList = variableList.SelectNodes("variable");
        foreach (XmlNode variable in varList)
        {
          Add(new Variable(variable));
        }
      }
    }

    /// <summary>
    /// Returns an empty string when the name is absent, so a missing variable reads the same as one
    /// whose value is empty.
    /// </summary>
    public string this[string name]
    {
      get
      {
        if (mList.Contains(name))
        {
          Variable	v = (Variable) (mList[name]);
          return v.Value;
        }
        return "";
      }
    }

    /// <summary>
    /// For an existing name, this changes Value on the stored Variable object, so other references
    /// to that object see the new value.
    /// </summary>
    public void Add(string name, string value)
    {
      if (mList.Contains(name))
      {
	      ((Variable)mList[name]).Value = value;
        return;		
      }
		
      Variable v = new Variable();
      v.Name = name;
      v.Value = value;
      mList.Add(name, v);
    }

    /// <summary>
    /// Unlike the string overload, an existing entry is swapped for the given object rather than
    /// updated. The OrderedDictionary indexer keeps the entry's original position.
    /// </summary>
    public void Add(Variable variable)
    {
      if (mList.Contains(variable.Name))
      {
        mList[variable.Name] = variable;
        return;		
      }
		
      mList.Add(variable.Name, variable);
    }

    public void Remove(string name)
    {
      if (mList.Contains(name))
      {
        mList.Remove(name);
      }		
    }

    /// <summary>
    /// Matching is by name only, so a different Variable object with the same name still removes
    /// the stored one. Unknown names are ignored.
    /// </summary>
    public void Remove(Variable variable)
    {
      if (mList.Contains(variable.Name))
      {
        mList.Remove(variable.Name);
      }
    }

	  public void Clear()
    {
      mList.Clear();
    }

    /// <summary>
    /// Each Variable builds its node in another document, so ImportNode deep-copies it into this
    /// one before appending. The returned element is not attached as the document's root.
    /// </summary>
    public XmlNode ToXmlNode()
    {
      XmlDocument doc = new XmlDocument();
      XmlNode node = doc.CreateElement("variables");
		
      // Variables are written in the order they were added.
      foreach (Variable variable in mList.Values)
      {
        XmlNode varNode = variable.ToXmlNode();
        XmlNode importNode = doc.ImportNode(varNode, true);
        node.AppendChild(importNode);
      }

      return node;
    }
    		
    public override string ToString()
    {
      return ToXmlNode().OuterXml;
    }
  }

    //*** VERSION ***
    public class Version
    {
		public int		Major = 0;
		public int		Minor = 0;
		public int		Revision = 0;
		public int		Build = 0;
		public bool		AutoIncrement = false;
		public VersionField		IncrementField = VersionField.Build;
		public IncrementTiming	Timing = IncrementTiming.After;

		public string	VersionString
		{
			get
			{
				return Major + "." + Minor + "." + Build + "." + Revision;
			}
		}

		public Version()
		{
		}

		/// <summary>
		/// Missing attributes take the defaults passed to GetAttribute. A missing "current" or
		/// "increment" element leaves the field initialisers in place.
		/// </summary>
		public Version(XmlNode version)
		{
			if (version != null)
			{
				// Get Current
				XmlNode current = version.SelectSingleNode("current");
				if (current != null)
				{
					Major = Utils.GetAttribute(current, "major", 0);
					Minor = Utils.GetAttribute(current, "minor", 0);
					Build = Utils.GetAttribute(current, "build", 0);
					Revision = Utils.GetAttribute(current, "revision", 0);			
				}

				// Increment
				XmlNode increment = version.SelectSingleNode("increment");
				if (increment != null)
				{
					AutoIncrement = Utils.GetAttribute(increment, "enabled", false);
					// An absent "field" attribute reads as an empty string, which maps to Build.
					// An absent "when" attribute likewise maps to After.
					IncrementField = GetFieldFromString(Utils.GetAttribute(increment, "field", ""));
                    Timing = GetTimingFromString (Utils.GetAttribute(increment, "when", ""));
				}
			}
		}

		public void Clear()
		{
			Major = 0;
			Minor = 0;
			Build = 0;
			Revision = 0;
			AutoIncrement = false;
			IncrementField = VersionField.Build;
            Timing = IncrementTiming.After;
		}

		public XmlNode ToXmlNode()
		{
			XmlDocument doc = new XmlDocument();

			XmlNode version = doc.CreateElement("version");

			XmlNode current = doc.CreateElement("current");
			XmlNode increment = doc.CreateElement("increment");

			Utils.SetAttribute(current, "major", Major);
            Utils.SetAttribute(current, "minor", Minor);
			Utils.SetAttribute(current, "revision", Revision);
			Utils.SetAttribute(current, "build", Build);

			version.AppendChild(current);

			Utils.SetAttribute(increment, "enabled", AutoIncrement);
			// Enum names are lowercased so the two parsers can read them back. For example,
			// VersionField.Revision is written as "revision".
			Utils.SetAttribute(increment, "field", IncrementField.ToString().ToLower());
			Utils.SetAttribute(increment, "when", Timing.ToString().ToLower());

			version.AppendChild(increment);
			
			return version;
		}
		
		public override string ToString()
		{
			return ToXmlNode().OuterXml;
		}

        private VersionField GetFieldFromString(string fieldName)
        {
            switch (fieldName)
            {
                case "major":
                    return VersionField.Major;

                case "minor":
                    return VersionField.Minor;

                case "build":
                    return VersionField.Build;

                case"revision":
                    return VersionField.Revision;
            }

            // A missing, unknown or differently cased name such as "Build" gives the Build default
            // used by the field initialiser and Clear.
            return VersionField.Build;
        }

        /// <summary>
        /// Only the exact lowercase strings match. Anything else, including "Before", gives After.
        /// </summary>
        private IncrementTiming GetTimingFromString(string timing)
        {
            switch (timing)
            {
                case "before":
                    return IncrementTiming.Before;

                case "after":
                    return IncrementTiming.After;
            }

            return IncrementTiming.After;
        }
	}

	public enum VersionField
	{
		Major,
		Minor,
		Revision,
		Build
	}

	public enum IncrementTiming
	{
		Before,
		After
	}
}
