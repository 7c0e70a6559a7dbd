/*
 * Provides the modal property-grid editors for file paths, folders, blocks of text and custom
 * parameters. The three subclasses inherit the Modal edit style from FileLocationEditor and
 * override only EditValue, each with its own dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Sytarix.Interface
{
	/// <summary>
	/// The modal editors that the ParamDef attributes name; each returns the old value when the
	/// user cancels.
	/// </summary>
	public class FileLocationEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			// Turning off CheckFileExists lets the user name a file that does not exist yet.
			dlg.CheckFileExists = false;
			// A null value opens the dialog with an empty file name.
			dlg.FileName = (value == null) ? "" : value.ToString();
			if (dlg.ShowDialog() == DialogResult.OK)
				return dlg.FileName;
			return value;
		}
	}

	public class DirectoryLocationEditor : FileLocationEditor
	{
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			dlg.SelectedPath = (value == null) ? "" : value.ToString();
			if (dlg.ShowDialog() == DialogResult.OK)
				return dlg.SelectedPath;
			return value;
		}
	}

	public class TextBlockEditor : FileLocationEditor
	{
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			BlockTextEditor dlg = new BlockTextEditor();
			dlg.TextBlock = (value == null) ? "" : value.ToString();
			if (dlg.ShowDialog() == DialogResult.OK)
				return dlg.TextBlock;
			return value;
		}
	}

	/// <summary>
	/// Asks the grid's object, an ICustomParamServer, for the property's ICustomEditor.
	/// </summary>
	public class CustomParamEditor : FileLocationEditor
	{
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// The editor is looked up by the edited property's name. If the grid object is not an
			// ICustomParamServer, or it returns no editor, the value is left unchanged.
			ICustomParamServer server = context.Instance as ICustomParamServer;
			ICustomEditor editor = (server == null) ? null : server.GetCustomParamEditor(context.PropertyDescriptor.Name);
			if (editor != null && editor.Display() == DialogResult.OK)
				return editor.GetResult();
			return value;
		}
	}
}
