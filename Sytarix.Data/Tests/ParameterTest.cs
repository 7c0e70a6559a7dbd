/*
 * Checks Parameter and ParameterList in both directions. Objects built in code must write exact
 * XML strings, and parsed XML must give back the same names and values.
 */
using System.Xml;

using NUnit;
using NUnit.Framework;

namespace Sytarix.Data.Tests
{
	[TestFixture]
	public class ParameterTest
	{
		[Test]
		public void CreateFromScratch()
		{
			string data = "<parameter name=\"testname\" value=\"testvalue\" />";
			Parameter v = new Parameter();
			v.Name = "testname";
			v.Value = "testvalue";
			string result = v.ToString();
			Assertion.AssertEquals("Create Parameter from scratch", data, result);
		}
		
		[Test]
		public void CreateFromString()
		{
			string data = "<parameter name=\"testname\" value=\"testvalue\" />";
			
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(data);
			XmlNode node = doc.SelectSingleNode("parameter");
			Parameter v = new Parameter(node);
			
			Assertion.AssertEquals("Name", "testname", v.Name);
			Assertion.AssertEquals("Value", "testvalue", v.Value);
		}
		
		[Test]
		public void CreateVariableListFromScratch()
		{
			string data =
			    "<parameters><parameter name=\"name1\" value=\"value1\" />" +
				"<parameter name=\"name2\" value=\"value2\" /></parameters>";
			ParameterList list = new ParameterList();
			// The two adds must come out in this order, because OrderedDictionary keeps adding
			// order.
			list.Add("name1", "value1");
			list.Add("name2", "value2");
			string target = list.ToString();
			Assertion.AssertEquals("CreateVariableListFromScratch", data, target);
		}
		
		[Test]
		public void CreateVariableListFromString()
		{
			string data =
			    "<parameters><parameter name=\"name1\" value=\"value1\" />" +
				"<parameter name=\"name2\" value=\"value2\" /></parameters>";
				
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(data);
			XmlNode node = doc.SelectSingleNode("parameters");
			ParameterList vlist = new ParameterList(node);
			
			// The indexer looks values up by name; a missing name would give an empty string and
			// fail the check.
			Assertion.AssertEquals("name1", "value1", vlist["name1"]);
			Assertion.AssertEquals("name2", "value2", vlist["name2"]);
		}
	}
}
