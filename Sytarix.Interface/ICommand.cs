using System;
using System.Collections;
using System.Windows.Forms;

namespace Sytarix.Interface
{
	#region ParamString Converter
	/// <summary>
	/// FromString should accept what ToString produces so values survive a save and load.
	/// </summary>
	public interface IParamStringConverter
	{
		string ToString(object o);
		object FromString(string s);
	}

    public interface ICustomParamServer
    {
        ICustomEditor GetCustomParamEditor(string name);
    }

	public interface IChoiceListRetriever
	{
			string[] GetChoiceList(string name);
	}
	#endregion
	public interface ILogWriter
	{
		void WriteLine(string line);
		void Write(string data);
		void Write(Exception exception);
		void WriteLine();
	}

	public interface ICommand
	{
		string Name { get; }
		string Description { get; }
		ICollection ParameterDefs { get; }
		void Execute(ILogWriter writer);
		/// <summary>
		/// Values arrive as strings keyed by parameter name.
		/// </summary>
		void SetParamValue(string name, string value);
		void Clear();
	}
    public interface ICustomEditor
    {
        /// <summary>
        /// GetResult is meaningful only after Display returns a positive result.
        /// </summary>
        DialogResult Display();
        object GetResult();
    }
}

namespace Sytarix.Interface
{
	/// <summary>
	/// Describes a command library; its Name is the namespace of the concrete class.
	/// </summary>
	public abstract class _LibraryDef
	{
		protected string mDescription = "";

		public virtual string Name
		{
			get { return GetType().Namespace; }
		}

		public string Description
		{
			get { return mDescription; }
		}

		/// <summary>
		/// Whether a type that a library exports is of the kind looked for (a command, an editor, a
		/// library definition) and can be created: not abstract, with a public parameterless
		/// constructor.
		/// </summary>
		public static bool CanCreate(Type type, Type kind)
		{
			return kind.IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null;
		}
	}

	public class CommandFailedException : Exception
	{
		public CommandFailedException(string message) : base(message)
		{
		}
	}
}
