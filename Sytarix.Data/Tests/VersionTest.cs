/*
 * Checks that Version writes and reads a version element. That element holds a current element
 * with four numbers and an increment element with enabled, field and timing settings.
 */
using System;
using System.Xml;

using NUnit;
using NUnit.Framework;

namespace Sytarix.Data.Tests
{
	[TestFixture]
	public class VersionTest
	{
		[Test]
		public void CreateFromScratch()
		{
			string target = "<version><current major=\"1\" minor=\"2\" revision=\"3\" build=\"4\" />" +
                "<increment enabled=\"true\" field=\"major\" when=\"before\" /></version>";
			Version v = new Version();
			// The fields are set in a different order from the expected attributes, so the test
			// expects Version to write a fixed order.
			v.AutoIncrement = true;
			v.Build = 4;
			v.Major = 1;
			v.Minor = 2;
			v.Revision = 3;
			// The test expects VersionField.Major to be written as major and
			// IncrementTiming.Before as before.
			v.IncrementField = VersionField.Major;
			v.Timing = IncrementTiming.Before;
			
			string result = v.ToString();
			Assertion.AssertEquals("Create Version From Scratch", 
				target, result);
		}
		
		[Test]
		public void CreateFromString()
		{
			string data = "<version><current major=\"1\" minor=\"2\" revision=\"3\" build=\"4\" />" +
                "<increment enabled=\"true\" field=\"major\" when=\"before\" /></version>";
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(data);
			XmlNode node = doc.SelectSingleNode("version");
			Version ver = new Version(node);

            Assertion.AssertEquals("AutoIncrement", true, ver.AutoIncrement);
            Assertion.AssertEquals("Build", 4, ver.Build);
            Assertion.AssertEquals("Major", 1, ver.Major);
            Assertion.AssertEquals("Minor", 2, ver.Minor);
            Assertion.AssertEquals("Revision", 3, ver.Revision);
            Assertion.AssertEquals("IncrementField", VersionField.Major, ver.IncrementField);
            Assertion.AssertEquals("Timing", IncrementTiming.Before, ver.Timing);
		}
	}
}
