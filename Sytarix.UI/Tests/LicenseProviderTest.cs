/*
 * Checks the licence provider against sytarix.vlc in the application folder: with no file
 * GetLicense returns null, and with the key written here it returns a trial licence with zero days
 * left.
 */
using System;
using System.ComponentModel;
using System.IO;
using NUnit.Framework;

namespace Sytarix.UI.Tests
{
	[TestFixture]
	public class LicenseProviderTest
	{
		[Test]
		public void NoFileGivesNoLicenceAndABadKeyATrialWithNoDaysLeft()
		{
			string licFile = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "sytarix.vlc";
			SytarixLicenseProvider provider = new SytarixLicenseProvider();
			File.Delete(licFile);
			Assert.IsNull(provider.GetLicense(new LicenseContext(), typeof(object), null, false), "no file");

			File.WriteAllText(licFile, "1A2B3C-4D5E6F-ABCDEFJ");
			try
			{
				SytarixLicenseProvider.SytarixLicense licence =
					(SytarixLicenseProvider.SytarixLicense)provider.GetLicense(new LicenseContext(), typeof(object), null, false);
				Assert.IsTrue(licence.Trial, "trial");
				Assert.AreEqual(0, licence.RemainingDays, "days left");
			}
			finally
			{
				// Removes the key file even when an assertion fails, so the next run starts
				// without it.
				File.Delete(licFile);
			}
		}
	}
}
