/*
 * Stores an instruction's parameters keyed by name in an OrderedDictionary, which keeps adding
 * order for enumeration and XML output. The string indexer reads and writes values by name. The
 * XML constructor and ToXmlNode map the list to and from a parameters element with one parameter
 * child each.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Xml;

namespace Sytarix.Data
{
	/// <summary>
	/// A set of parameters keyed by name; output order is the order of adding.
	/// </summary>
	public class ParameterList : IEnumerable
	{
		OrderedDictionary mList = new OrderedDictionary();
		
		public int Count
		{
			get
			{
				return mList.Count;
			}
		}
		
		/// <summary>
		/// The only way to tell a missing name from one whose value is empty, since the indexer
		/// returns an empty string for both.
		/// </summary>
		public bool ContainsKey(string name)
		{
			return mList.Contains(name);
		}
		
		/// <summary>
		/// Yields Parameter objects, not names or value strings.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return mList.Values.GetEnumerator();
		}
		
		public string this[string name]
		{
			get
			{
				if (mList.Contains(name))
				{
					Parameter p = (Parameter)mList[name];
					return p.Value;
				}
				return "";
			}

			set
			{
				// An existing Parameter is changed in place and keeps its position; a new name is
				// added at the end.
				if (mList.Contains(name))
				{
                    Parameter p = (Parameter)mList[name];
                    p.Value = value;
				}
				else
				{
					Add(name, value);
				}
			}
		}
		
		public void Add(string name, string value)
		{
			Parameter p = new Parameter();
            p.Name = name;
            p.Value = value;
			// A name already present makes Add throw; use the indexer to overwrite.
			mList.Add(name, p);
		}

        public void Add(Parameter parameter)
        {
            // Stored under the name the Parameter has now; renaming it later does not change its
            // key.
            mList.Add(parameter.Name, parameter);
        }
		
		public void Remove(string name)
		{
			// OrderedDictionary ignores a name that is not present.
			mList.Remove(name);
		}

        public void Remove(Parameter parameter)
        {
            mList.Remove(parameter.Name);
        }
		
		public void Clear()
		{
			mList.Clear();
		}

        public ParameterList()
        {
        }

		public ParameterList(XmlNode paramList)
		{
			if (paramList != null)
			{
				XmlNodeList parameters = paramList.SelectNodes("parameter");
				foreach (XmlNode param in parameters)
				{
                    // A repeated name in the element makes Add throw while loading.
                    this.Add(new Parameter(param));
				}
			}
		}
		
		public XmlNode ToXmlNode()
		{
			XmlDocument doc = new XmlDocument();
			XmlNode parameters = doc.CreateElement("parameters");
            XmlNode parameter;
			XmlNode newNode;
			foreach(Parameter param in mList.Values)
			{
				parameter = param.ToXmlNode();
				newNode = doc.ImportNode(parameter, true);
				parameters.AppendChild(newNode);
			}
			return parameters;
		}

        public override string ToString()
        {
            return ToXmlNode().OuterXml;
        }
	}
}
