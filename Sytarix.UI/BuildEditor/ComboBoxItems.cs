/*
 * Wraps command libraries and their commands as items whose display text is their name, for use in
 * combo boxes. A library item loads its commands on the first read of Commands, keeps the list,
 * and copies it out on every read. A filename ending in .vmf is read as XML. Any other file is
 * loaded as an assembly, and each exported type that can be created as an ICommand is
 * instantiated. Each command item keeps a reference back to its library.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Windows.Forms;
namespace Sytarix.UI.BuildEditor 
{
	public class NamedComboBoxItem
	{
		public string Name = "";
		public string Description = "";

		protected NamedComboBoxItem(string name, string description)
		{
			this.Name = name;
			this.Description = description;
		}

		/// <summary>
		/// Windows Forms list controls show an item's ToString text, so the list displays Name.
		/// </summary>
		public override string ToString()
		{
			return this.Name;
		}
	}

	public class LibraryItem		: Sytarix.UI.BuildEditor.NamedComboBoxItem
	{
		public CommandItem[] Commands
		{
			get
			{
				if(mCommands == null)
				{
					// The field is set only once the list is whole, so a failed load is tried again.
					ArrayList commands = new ArrayList();
					// EndsWith here is case-sensitive, so a file ending in ".VMF" goes to the
					// assembly branch.
					if(this.Filename.EndsWith(".vmf"))
					{
							System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
							doc.Load( this.Filename );
							// Every element named command, at any depth in the document, becomes
							// one command.
							foreach(System.Xml.XmlNode node in doc.SelectNodes("//command") )
									commands.Add(new CommandItem(this, new Sytarix.Macro.Command(node)));
					}
					else
					{
							System.Reflection.Assembly asm = System.Reflection.Assembly.LoadFrom(Filename);
							Type[] exported = asm.GetExportedTypes();
							
							// Other types, and types that can't be created, are passed over.
							foreach(Type t in exported)
							{
									if(!Sytarix.Interface._LibraryDef.CanCreate(t, typeof(Sytarix.Interface.ICommand)))
											continue;
									// A result that is null or is not an ICommand is skipped
									// rather than added.
									Sytarix.Interface.ICommand cmd = asm.CreateInstance(t.FullName) as Sytarix.Interface.ICommand;
									if(cmd != null)
											commands.Add(new CommandItem(this, cmd));
							}
					}
					mCommands = commands;
				}
				// ToArray builds a new array on each read, so callers can't alter the cached list
				// through it.
				return (CommandItem[])mCommands.ToArray(typeof(CommandItem));
			}
		}
		private ArrayList mCommands = null;
		public string Filename = null;

		public LibraryItem(Sytarix.Interface._LibraryDef libDef, string filename)
			:base(libDef.Name, libDef.Description) 
		{
			this.Name = libDef.Name;
			this.Description = libDef.Description;
			this.Filename = filename;	
		}
	}

	public class CommandItem	: Sytarix.UI.BuildEditor.NamedComboBoxItem
	{
		public Sytarix.Interface.ICommand Command = null;
		public LibraryItem Parent = null;

		public CommandItem(LibraryItem parent, Sytarix.Interface.ICommand cmd)
			:base(cmd.Name, cmd.Description) 
		{
			this.Parent = parent;
			this.Command = cmd;
		}
	}
}
