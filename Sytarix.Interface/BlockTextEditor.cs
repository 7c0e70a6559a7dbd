/*
 * Modal fixed-size dialog with one multiline text box; OK and Cancel carry DialogResult values, so
 * ShowDialog closes on either. A caller sets TextBlock, shows the form, then reads TextBlock back
 * after OK.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sytarix.Interface
{
	public class BlockTextEditor : System.Windows.Forms.Form
	{
		#region designer
		private System.Windows.Forms.TextBox txtText;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdOK;
		private System.ComponentModel.Container components = null;

		public BlockTextEditor()
		{
			InitializeComponent();
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.txtText = new System.Windows.Forms.TextBox();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtText
            // 
            this.txtText.Location = new System.Drawing.Point(8, 8);
            this.txtText.Multiline = true;
            this.txtText.Name = "txtText";
            this.txtText.Size = new System.Drawing.Size(328, 104);
            this.txtText.TabIndex = 0;
            this.txtText.Text = "";
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(264, 120);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(72, 24);
            this.cmdCancel.TabIndex = 1;
            this.cmdCancel.Text = "Cancel";
            // 
            // cmdOK
            // 
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOK.Location = new System.Drawing.Point(184, 120);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(72, 24);
            this.cmdOK.TabIndex = 2;
            this.cmdOK.Text = "OK";
            // 
            // BlockTextEditor
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(344, 150);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.txtText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BlockTextEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Text";
            this.ResumeLayout(false);
		}
		#endregion
		#endregion

		/// <summary>
		/// Goes straight to the text box, so reading after the dialog closes returns the user's
		/// edits.
		/// </summary>
		public string TextBlock
		{
			get
			{
				return txtText.Text;
			}
			set
			{
				txtText.Text = value;
			}
		}
	}
}
