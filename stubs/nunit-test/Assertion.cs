// Stand-in for NUnit 2.0's Assertion class, which no package registry serves: the first commit's
// tests call it, and it hands each call on to NUnit 2.6's Assert.
namespace NUnit.Framework
{
	internal class Assertion
	{
		public static void AssertEquals(object expected, object actual)
		{
			NUnit.Framework.Assert.AreEqual(expected, actual);
		}

		public static void AssertEquals(string message, object expected, object actual)
		{
			NUnit.Framework.Assert.AreEqual(expected, actual, message);
		}

		public static void Assert(string message, bool condition)
		{
			NUnit.Framework.Assert.IsTrue(condition, message);
		}
	}
}
