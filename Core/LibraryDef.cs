namespace Core
{
    /// <summary>
    /// Summary description for LibraryDef.
    /// </summary>
    public class LibraryDef : Sytarix.Interface._LibraryDef
    {
        /// <summary>
        /// Only the description is set here; the name checked by the tests comes from the base
        /// class.
        /// </summary>
        public LibraryDef() 
        {
            mDescription = "This library contains core functionality for ForgeExpress.";
        }
    }
}
