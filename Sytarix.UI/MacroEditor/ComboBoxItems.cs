using System;
using System.Collections;

using Sytarix.Interface;
using Sytarix.Macro;

namespace Sytarix.UI.MacroEditor
{
    /// <SUMMARY>
    /// This item is used in ComboBoxes that contain both a name and a description.
    /// Overloads the ToString function to display the name portion.
    /// </SUMMARY>
    public class NamedComboBoxItem
    {
        public string	Name			= "";
		public string	Description		= "";

        protected NamedComboBoxItem(string name, string description)
        {
            Name = name;
            Description = description;
        }

        public override string ToString()
        { return this.Name; }
    }

    /// <SUMMARY>
    /// This item is used to hold library information in CommandList ComboBoxes.
    /// </SUMMARY>
	public class LibraryItem : NamedComboBoxItem
    {
        /// <SUMMARY>
        /// Get a collection of commands assocaited with a library
        /// </SUMMARY>
        public CommandItem[] Commands
        {
            get
            {
                if (mCommands == null)
                {
                    // The field is set only once the list is whole, so a failed load is tried again.
                    ArrayList commands = new ArrayList();
                    // vmf file
                    if (Filename.EndsWith(".vmf"))
                    {
                        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                        doc.XmlResolver = null;
                        doc.Load(this.Filename);
                        // get commands
                        foreach (System.Xml.XmlNode node in doc.SelectNodes("//command"))
                            commands.Add(new CommandItem(this, new Sytarix.Macro.Command(node)));
                    }
                    // dll
                    else
                    {
                        System.Reflection.Assembly assem = System.Reflection.Assembly.LoadFrom(Filename);
                        Type[] types = assem.GetExportedTypes();
                        // find any command instances; other types, and types that can't be created,
                        // are passed over
                        foreach (Type type in types)
                        {
                            if (!Sytarix.Interface._LibraryDef.CanCreate(type, typeof(ICommand)))
                                continue;
                            ICommand cmd = assem.CreateInstance(type.FullName) as ICommand;
                            if (cmd != null)
                                commands.Add(new CommandItem(this, cmd));
                        }
                    }
                    mCommands = commands;
                }
                return (CommandItem[])mCommands.ToArray(typeof(CommandItem));
            }
        }
        private ArrayList mCommands = null;

        public string   Filename		= null;

        public LibraryItem(Sytarix.Interface._LibraryDef libDef, string filename)
            : base(libDef.Name, libDef.Description)
        {
            Name = libDef.Name;
            Description = libDef.Description;
            Filename = filename;
        }
    }

    /// <SUMMARY>
    /// This item is used to hold command information in CommandList ComboBoxes.
    /// </SUMMARY>
	public class CommandItem : NamedComboBoxItem
	{
		public Sytarix.Interface.ICommand Command	= null;
		public LibraryItem		         Parent		= null;

        public CommandItem(LibraryItem parent, ICommand cmd)
            : base(cmd.Name, cmd.Description)
        {
            Parent = parent;
            Command = cmd;
        }
    }
}
