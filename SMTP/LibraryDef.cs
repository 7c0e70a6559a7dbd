using Sytarix.Interface;

namespace SMTP
{
	/// <summary>
	/// The Library definition for SMTP.
	/// </summary>
	public class LibraryDef : Sytarix.Interface._LibraryDef
	{
		public LibraryDef()
		{
			// Text the host shows to describe this library.
			mDescription = "Provides access SMTP Mail services";
		}
	}
}
