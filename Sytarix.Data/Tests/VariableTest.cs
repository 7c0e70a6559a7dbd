/*
 * Checks Variable and VariableList the same way as the parameter tests. Objects built in code must
 * write exact XML strings, and parsed XML must give back each name and value.
 */
using System.Xml;

using NUnit;
using NUnit.Framework;

namespace Sytarix.Data.Tests
{
	[TestFixture]
	public class VariableTest
	{
		[Test]
		public void CreateFromScratch()
		{
			string data = "<variable name=\"testname\" value=\"testvalue\" />";
			Variable v = new Variable();
			v.Name = "testname";
			v.Value = "testvalue";
			// Variable.ToString gives the element's XML, so the result compares directly with the
			// expected string.
			string result = v.ToString();
			Assertion.AssertEquals("Create Variable from scratch", data, result);
		}
		
		[Test]
		public void CreateFromString()
		{
			string data = "<variable name=\"testname\" value=\"testvalue\" />";
			
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(data);
			XmlNode node = doc.SelectSingleNode("variable");
			Variable v = new Variable(node);
			
			Assertion.AssertEquals("Name", "testname", v.Name);
			Assertion.AssertEquals("Value", "testvalue", v.Value);
		}
		
		[Test]
		public void CreateVariableListFromScratch()
		{
			string data =
			    "<variables><variable name=\"name1\" value=\"value1\" />" +
				"<variable name=\"name2\" value=\"value2\" /></variables>";
			VariableList list = new VariableList();
			list.Add("name1", "value1");
			list.Add("name2", "value2");
			string target = list.ToString();
			// The test expects a variables wrapper with one variable child per add, in adding
			// order.
			Assertion.AssertEquals("CreateVariableListFromScratch", data, target);
		}
		
		[Test]
		public void CreateVariableListFromString()
		{
			string data =
			    "<variables><variable name=\"name1\" value=\"value1\" />" +
				"<variable name=\"name2\" value=\"value2\" /></variables>";
				
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(data);
			XmlNode node = doc.SelectSingleNode("variables");
			VariableList vlist = new VariableList(node);
			
			// Values in a VariableList are read by name through its indexer.
			Assertion.AssertEquals("name1", "value1", vlist["name1"]);
			Assertion.AssertEquals("name2", "value2", vlist["name2"]);
		}
	}
}
