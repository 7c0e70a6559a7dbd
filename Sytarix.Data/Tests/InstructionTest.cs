/*
 * Checks Instruction and InstructionList against fixed XML strings in both directions: building in
 * code and comparing the written XML, and parsing a string and reading the fields back. The
 * expected strings fix the attribute order displayname, lib, cmd, ignorefail, which is the order
 * in which ToXmlNode sets them.
 */
using System;
using System.Xml;

using NUnit;
using NUnit.Framework;

namespace Sytarix.Data.Tests
{
	[TestFixture]
	public class InstructionTest
	{
		[Test]
		public void CreateInstructionFromScratch()
		{
			string data = "<instruction displayname=\"Lookup\" lib=\"Utils\" cmd=\"Lookup\" ignorefail=\"false\">" +
				"<parameters><parameter name=\"thing1\" value=\"value1\" /></parameters></instruction>";
			
			Instruction i = new Instruction();
			i.DisplayName = "Lookup";
			i.Command = "Lookup";
			i.Library = "Utils";
			// Utils.SetAttribute writes false in lowercase, which the expected string needs.
			i.IgnoreFail = false;
			i.Parameters.Add("thing1", "value1");
			// Instruction.ToString is the display name that the editor's lists show; the XML
			// comes from ToXmlNode.
			string result = i.ToXmlNode().OuterXml;
			Assertion.AssertEquals("Create from scratch", data, result);
		}
		
		[Test]
		public void CreateInstructionFromString()
		{
			// Instruction does not read the extra type attribute, so parsing succeeds and the
			// attribute is dropped.
			string data = "<instruction displayname=\"Lookup\" type=\"native\" lib=\"Utils\" cmd=\"Lookup\" ignorefail=\"false\">" +
				"<parameters><parameter name=\"thing1\" value=\"value1\" /></parameters></instruction>";
			
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(data);
			XmlNode node = doc.SelectSingleNode("instruction");
			Instruction i = new Instruction(node);
			
			Assertion.AssertEquals("DisplayName", "Lookup", i.DisplayName);
			Assertion.AssertEquals("Command", "Lookup", i.Command);
			Assertion.AssertEquals("Library", "Utils", i.Library);
			// ignorefail is present here, so the true default for a missing attribute does not
			// apply.
			Assertion.AssertEquals("IgnoreFail", false, i.IgnoreFail);
		}
		
		[Test]
		public void CreateInstructionListFromScratch()
		{
			string data = "<build><instruction displayname=\"Lookup\" lib=\"Utils\" cmd=\"Lookup\" ignorefail=\"false\">" +
				"<parameters><parameter name=\"thing1\" value=\"value1\" /></parameters></instruction></build>";
			
			InstructionList list = new InstructionList();
			// ListName decides the outer element that ToString writes, here build.
			list.ListName = "build";
			Instruction i = new Instruction();
			i.DisplayName = "Lookup";
			i.Command = "Lookup";
			i.Library = "Utils";
			i.IgnoreFail = false;
			i.Parameters.Add("thing1", "value1");
			list.Add(i);
			string result = list.ToString();
			Assertion.AssertEquals("Create from scratch", data, result);
		}
		
		[Test]
		public void CreateInstructionListFromString()
		{
			string data = "<build><instruction displayname=\"Lookup\" type=\"native\" lib=\"Utils\" cmd=\"Lookup\" ignorefail=\"false\">" +
				"<parameters><parameter name=\"thing1\" value=\"value1\" /></parameters></instruction></build>";
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(data);
			XmlNode node = doc.SelectSingleNode("build");
			// The list takes its name from the element, so ListName becomes build.
			InstructionList vlist = new InstructionList(node);
			
			Assertion.AssertEquals("ListName", "build", vlist.ListName);
			Assertion.AssertEquals("Count", 1, vlist.Count);
			Assertion.AssertEquals("Instruction", "Lookup", vlist[0].DisplayName);
		}
	}
}
