/*
 * A dialog, built entirely in code, for one macro parameter definition. The constructor fills the
 * Type list and lays out labelled rows. ShowDialog(paramDef, libraries) copies the definition into
 * the controls, syncs which controls are enabled, and shows the form. Choosing a library lists
 * that assembly's ICustomEditor types. The OK handler builds a new MacroParamDef from the
 * controls, so the definition passed in is never changed and callers read Param after OK.
 */
namespace Sytarix.UI.MacroEditor
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Reflection;
	using System.Windows.Forms;
	using Sytarix.Data.Macros;

	/// <summary>
	/// Edits one parameter definition of a macro command. OK puts a new MacroParamDef with the
	/// entered values into Param.
	/// </summary>
	public class ParamDef : System.Windows.Forms.Form
	{
		/// <summary>
		/// Stays null until OK is clicked; each OK replaces it with a new object.
		/// </summary>
		public MacroParamDef Param = null;

		private TextBox txtName = new TextBox();
		private TextBox txtDesc = new TextBox();
		private ComboBox cmbType = new ComboBox();
		private TextBox txtDefault = new TextBox();
		private TextBox txtCategory = new TextBox();
		private TextBox txtChoices = new TextBox();
		private ComboBox cmbLibrary = new ComboBox();
		private ComboBox cmbEditor = new ComboBox();
		private Button cmdOK = new Button();
		private Button cmdCancel = new Button();

		public ParamDef()
		{
			// The types are the ParamDef kinds of Sytarix.Interface, by class name, as
			// Sytarix.Macro.Command reads them.
			ArrayList types = new ArrayList();
			// Only exported, non-abstract subclasses are listed, by short name, and sorted.
			foreach (Type t in typeof(Sytarix.Interface.ParamDef).Assembly.GetExportedTypes())
				if (t.IsSubclassOf(typeof(Sytarix.Interface.ParamDef)) && !t.IsAbstract)
					types.Add(t.Name);
			types.Sort();
			cmbType.Items.AddRange(types.ToArray());
			// DropDownList limits Type and Editor library to listed items. cmbEditor keeps the
			// default style, so a type name can also be typed in.
			cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbLibrary.DropDownStyle = ComboBoxStyle.DropDownList;
			txtChoices.Multiline = true;
			txtChoices.AcceptsReturn = true;
			txtChoices.ScrollBars = ScrollBars.Vertical;
			txtChoices.Height = 64;

			// top runs down the form; each AddRow advances it by the control's height plus 8.
			int top = 8;
			AddRow("Name:", txtName, ref top);
			AddRow("Description:", txtDesc, ref top);
			AddRow("Type:", cmbType, ref top);
			AddRow("Default:", txtDefault, ref top);
			AddRow("Category:", txtCategory, ref top);
			AddRow("Choices (one a line):", txtChoices, ref top);
			AddRow("Editor library:", cmbLibrary, ref top);
			AddRow("Editor type:", cmbEditor, ref top);

			cmdOK.Text = "OK";
			// Click fills Param first, and the button's DialogResult then closes the form with OK.
			cmdOK.DialogResult = DialogResult.OK;
			cmdOK.SetBounds(232, top + 4, 72, 24);
			cmdOK.Click += new EventHandler(cmdOK_Click);
			cmdCancel.Text = "Cancel";
			cmdCancel.DialogResult = DialogResult.Cancel;
			cmdCancel.SetBounds(312, top + 4, 72, 24);
			Controls.Add(cmdOK);
			Controls.Add(cmdCancel);

			AcceptButton = cmdOK;
			CancelButton = cmdCancel;
			// The height covers the buttons at top+4 with height 24, plus an 8-pixel margin below
			// them.
			ClientSize = new Size(392, top + 36);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Parameter Definition";

			cmbType.SelectedIndexChanged += new EventHandler(cmbType_SelectedIndexChanged);
			cmbLibrary.SelectedIndexChanged += new EventHandler(cmbLibrary_SelectedIndexChanged);
		}

		private void AddRow(string label, Control control, ref int top)
		{
			Label lbl = new Label();
			lbl.Text = label;
			lbl.SetBounds(8, top + 3, 120, 16);
			// Each control keeps its own height, so the 64-pixel choices box takes a taller row.
			control.SetBounds(136, top, 248, control.Height);
			Controls.Add(lbl);
			Controls.Add(control);
			top += control.Height + 8;
		}

		public DialogResult ShowDialog(MacroParamDef paramDef, ArrayList libraries)
		{
			txtName.Text = paramDef.Name;
			txtDesc.Text = paramDef.Description;
			txtDefault.Text = paramDef.Default;
			txtCategory.Text = paramDef.Category;
			txtChoices.Lines = (string[])paramDef.Choices.ToArray(typeof(string));
			// An empty type falls back to TextParamDef.
			cmbType.SelectedItem = paramDef.Type.Length > 0 ? paramDef.Type : "TextParamDef";
			cmbLibrary.Items.AddRange(libraries.ToArray());
			// The library is matched by Name. Selecting it fires the library handler, which
			// refills the editor list; the editor text is set afterwards so that refill cannot
			// override it.
			foreach (LibraryItem lib in libraries)
				if (lib.Name == paramDef.Library)
					cmbLibrary.SelectedItem = lib;
			cmbEditor.Text = paramDef.CustomEditorType;
			// Called directly so the enabled states are correct even when setting the type does
			// not change the selection.
			cmbType_SelectedIndexChanged(this, EventArgs.Empty);
			return ShowDialog();
		}

		private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Choices apply only to ChoiceParamDef, and the editor library and type only to
			// CustomParamDef.
			txtChoices.Enabled = (string)cmbType.SelectedItem == "ChoiceParamDef";
			cmbLibrary.Enabled = cmbEditor.Enabled = (string)cmbType.SelectedItem == "CustomParamDef";
		}

		/// <summary>
		/// Offers the ICustomEditor types that the chosen library's assembly exports.
		/// </summary>
		private void cmbLibrary_SelectedIndexChanged(object sender, EventArgs e)
		{
			cmbEditor.Items.Clear();
			LibraryItem lib = (LibraryItem)cmbLibrary.SelectedItem;
			// .vmf and .xml libraries are not assemblies, so they offer no editor types.
			if (lib != null && !lib.Filename.EndsWith(".vmf") && !lib.Filename.EndsWith(".xml"))
			{
				foreach (Type t in Assembly.LoadFrom(lib.Filename).GetExportedTypes())
					if (typeof(Sytarix.Interface.ICustomEditor).IsAssignableFrom(t))
						cmbEditor.Items.Add(t.FullName);
			}
		}

		private void cmdOK_Click(object sender, EventArgs e)
		{
			Param = new MacroParamDef();
			Param.Name = txtName.Text;
			Param.Description = txtDesc.Text;
			Param.Type = (string)cmbType.SelectedItem;
			Param.Default = txtDefault.Text;
			Param.Category = txtCategory.Text;
			// Empty lines are dropped. The choices are read even while the box is disabled for
			// other types.
			foreach (string choice in txtChoices.Lines)
				if (choice.Length > 0)
					Param.Choices.Add(choice);
			if (cmbLibrary.SelectedItem != null)
				Param.Library = cmbLibrary.SelectedItem.ToString();
			// The editor text is stored whatever the type, even while its box is disabled.
			Param.CustomEditorType = cmbEditor.Text;
		}
	}
}
