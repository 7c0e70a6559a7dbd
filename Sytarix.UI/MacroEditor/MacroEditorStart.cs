namespace Sytarix.UI.MacroEditor
{
	using System;
	using System.IO;
	using System.Windows.Forms;
	using Sytarix.Data.Macros;

	/// <summary>
	/// The editor's start: shows the Command Editor for one command of a macro library file and
	/// saves the library back on OK.
	/// </summary>
	public class MacroEditorStart
	{
		[STAThread]
		public static int Main(string[] args)
		{
			if (args.Length != 2)
			{
				Console.WriteLine("Usage: SytarixMacroEditor.exe <library.vmf> <command name>");
				return 1;
			}
			MacroLib lib = new MacroLib();
			if (File.Exists(args[0]))
				lib.Open(args[0]);
			else
				lib.Name = Path.GetFileNameWithoutExtension(args[0]);

			MacroCmd cmd = (MacroCmd)lib.Commands[args[1]];
			if (cmd == null)
			{
				cmd = new MacroCmd();
				cmd.Name = args[1];
			}
			Command editor = new Command();
			if (editor.ShowDialog(cmd) == DialogResult.OK)
			{
				lib.Commands.Remove(args[1]);
				lib.Commands[editor.MacroCommand.Name] = editor.MacroCommand;
				lib.Save(args[0]);
			}
			return 0;
		}
	}
}
