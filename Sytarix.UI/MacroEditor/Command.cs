/*
 * Runs a modal editor for one macro command: its name, description, parameter definitions and
 * three ordered step lists for normal, rollback and cleanup instructions. ShowDialog fills the
 * controls from a MacroCmd, and the left palette switches between four panels through ShowPanel.
 * On each step panel, selecting a list entry loads a fresh Instruction into a ParamPropertiesList
 * that backs the library and command combos, the display name and the property grid. Per-panel
 * dirty flags drive the Apply buttons and the prompts shown before the selection or the panel
 * changes. Saving builds a new MacroCmd from the lists through SaveData, and the constructor loads
 * the libraries once from an XML list next to the application.
 */
namespace Sytarix.UI.MacroEditor
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml;
	using System.Reflection;
	using System.IO;
	using Sytarix.Interface.UI;

	/// <summary>
	/// Summary description for Command.
	/// </summary>
	public class Command : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblCurrView;
		private System.Windows.Forms.Label lblCleanup;
		private System.Windows.Forms.Label lblFail;
		private System.Windows.Forms.PictureBox picCleanup;
		private System.Windows.Forms.PictureBox picFail;
		private System.Windows.Forms.Panel pnlMainEdit;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem mnuCmd;
		private System.Windows.Forms.MenuItem mnuCmdSaveClose;
		private System.Windows.Forms.MenuItem mnuClose;
		private System.Windows.Forms.Label lblCmd;
		private System.Windows.Forms.Label lblCmdSetup;
		private System.Windows.Forms.PictureBox picCmd;
		private System.Windows.Forms.PictureBox picCmdSetup;
		private System.Windows.Forms.Panel pnlCmdSetup;
		private System.Windows.Forms.Panel pnlCmd;
		private System.Windows.Forms.Panel pnlFail;
		private System.Windows.Forms.Panel pnlClean;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtCmdName;
		private System.Windows.Forms.TextBox txtCmdDesc;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ListView lvwParameters;
		private System.Windows.Forms.Button cmdDeleteParam;
		private System.Windows.Forms.Button cmdEditParam;
		private System.Windows.Forms.Button cmdNewParam;
		private System.Windows.Forms.Panel pnlCleanInst;
		private System.Windows.Forms.Splitter spltClean;
		private System.Windows.Forms.Panel pnlCleanProps;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Button cmdCleanupDown;
		private System.Windows.Forms.Button cmdCleanupUp;
		private System.Windows.Forms.PropertyGrid pgCleanup;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.GroupBox gbCleanup;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.ComboBox cmbCleanupCmd;
		private System.Windows.Forms.ComboBox cmbCleanupLib;
		private System.Windows.Forms.Panel pnlFailProps;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.GroupBox gbFail;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox cmbFailCmd;
		private System.Windows.Forms.ComboBox cmbFailLib;
		private System.Windows.Forms.Splitter spltFail;
		private System.Windows.Forms.Panel pnlFailInst;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Button cmdAddFail;
		private System.Windows.Forms.Button cmdRemoveFail;
		private System.Windows.Forms.Button cmdFailDown;
		private System.Windows.Forms.Button cmdFailUp;
		private System.Windows.Forms.ListBox lstFailInst;
		private System.Windows.Forms.PropertyGrid pgFail;
		private System.Windows.Forms.Panel pnlCmdProps;
		private System.Windows.Forms.PropertyGrid pgCmd;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.GroupBox gbCmd;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.ComboBox cmbCmdCmd;
		private System.Windows.Forms.ComboBox cmbCmdLib;
		private System.Windows.Forms.Splitter spltCmd;
		private System.Windows.Forms.Panel pnlCmdInst;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Button cmdAddCmd;
		private System.Windows.Forms.Button cmdRemoveCmd;
		private System.Windows.Forms.Button cmdCmdDown;
		private System.Windows.Forms.Button cmdCmdUp;
		private System.Windows.Forms.ListBox lstCmdInst;
		private System.Windows.Forms.StatusBar stbMain;
		private System.Windows.Forms.StatusBarPanel stpMain;
		private System.Windows.Forms.ListBox lstCleanInst;
		private System.Windows.Forms.ColumnHeader colName;
		private System.Windows.Forms.ColumnHeader colDesc;
		private System.Windows.Forms.Button cmdAddClean;
		private System.Windows.Forms.Button cmdRemoveClean;
		private System.Windows.Forms.Button cmdApplyCmd;
		private System.Windows.Forms.CheckBox chkCmdIgnoreFail;
		private System.Windows.Forms.TextBox txtCmdDisplayName;
		private System.Windows.Forms.TextBox txtCleanupDisplayName;
		private System.Windows.Forms.TextBox txtFailDisplayName;
		private System.Windows.Forms.Button cmdApplyFail;
		private System.Windows.Forms.Button cmdApplyCleanup;
		/// <summary>
		/// Index of the step currently loaded in the command editor, or -1 when none is. It is set
		/// last in lstCmdInst_SelectedIndexChanged, so during the apply prompt at the top of that
		/// handler it still names the previously loaded step, which is where ApplyCmd writes.
		/// </summary>
		private int mCmdIndex = -1;
		private int mFailIndex = -1;
		private int mCleanupIndex = -1;
		/// <summary>
		/// Set to the command passed to ShowDialog and replaced with a new MacroCmd from SaveData
		/// when the user saves. After Cancel it still holds the object that was passed in.
		/// </summary>
		public Sytarix.Data.Macros.MacroCmd MacroCommand = null;
		/// <summary>
		/// LibraryItem entries filled by LoadLibraries. The same entries go into all three library
		/// combos and are passed to each ParamDef dialog.
		/// </summary>
		private ArrayList mLibraries = new ArrayList();

		/// <summary>
		/// Palette picture box last highlighted. KillHighlight restores its look but leaves the
		/// reference set, so later calls reset the same box again and put "Ready" back in the
		/// status bar.
		/// </summary>
		private System.Windows.Forms.PictureBox mHighlightedControl = null;
		/// <summary>
		/// Panel shown in the main area. It stays null until the constructor's first ShowPanel
		/// call.
		/// </summary>
		private System.Windows.Forms.Panel mCurrentPanel = null;
		/// <summary>
		/// Whole-command modified flag, checked by Close to decide whether to offer saving.
		/// Applying, moving, removing, name and description edits, and parameter changes set it.
		/// </summary>
		private bool CommandDirty = false;
		/// <summary>
		/// Unapplied-edit flag for the step loaded on the command panel. The setter also enables or
		/// disables the Apply button, so the button always matches the flag.
		/// </summary>
		private bool CmdDirty
		{
			get{return mCmdDirty;}
			set
			{
				mCmdDirty = value;
				if(mCmdDirty == true)
				{
					cmdApplyCmd.Enabled = true;
				}
				else 
				{
					cmdApplyCmd.Enabled = false;
				}
			}
		}
		private bool mCmdDirty = false;
		/// <summary>
		/// Same pattern as CmdDirty, for the rollback panel and its Apply button.
		/// </summary>
		private bool FailDirty
		{
			get{return mFailDirty;}
			set
			{
				mFailDirty = value;
				if(mFailDirty == true)
				{
					cmdApplyFail.Enabled = true;
				}
				else 
				{
					cmdApplyFail.Enabled = false;
				}
			}
		}
		private bool mFailDirty = false;
		/// <summary>
		/// Same pattern as CmdDirty, for the cleanup panel and its Apply button.
		/// </summary>
		private bool CleanupDirty
		{
			get{return mCleanupDirty;}
			set
			{
				mCleanupDirty = value;
				if(mCleanupDirty == true)
				{
					cmdApplyCleanup.Enabled = true;
				}
				else 
				{
					cmdApplyCleanup.Enabled = false;
				}
			}
		}
		private bool mCleanupDirty = false;
		/// <summary>
		/// Editing model for the command panel: it is the property grid's object, holds the
		/// Instruction being built, and keeps its own Dirty flag for parameter edits, reported
		/// through CmdPropsDirty.
		/// </summary>
		private ParamPropertiesList mCmdProps = null;
		private ParamPropertiesList mFailProps = null;
		private ParamPropertiesList mCleanupProps = null;
		private System.ComponentModel.Container components = null;

		public Command()
		{
			// Must run first, because every later step in the constructor uses controls that it
			// creates.
			InitializeComponent();

			// Create property collections
			mCmdProps = new ParamPropertiesList(new DirtyCallback(CmdPropsDirty));
			mFailProps = new ParamPropertiesList(new DirtyCallback(FailPropsDirty));
			mCleanupProps = new ParamPropertiesList(new DirtyCallback(CleanupPropsDirty));
			
			// Set tag references
			this.picCmdSetup.Tag = this.lblCmdSetup;
			// Each palette picture and its label point at each other through Tag:
			// Highlight_MouseEnter reads the label text from a picture's Tag, and
			// HighlightLabel_MouseEnter gets the picture from a label's Tag.
			this.picCmd.Tag = this.lblCmd;
			this.picFail.Tag = this.lblFail;
			this.picCleanup.Tag = this.lblCleanup;
			this.lblCmdSetup.Tag = this.picCmdSetup;
			this.lblCmd.Tag = this.picCmd;
			this.lblFail.Tag = this.picFail;
			this.lblCleanup.Tag = this.picCleanup;

			// Show the command setup panel and curr header
			ShowPanel(pnlCmdSetup, lblCmdSetup.Text);

			// Set button tags
			this.cmdAddFail.Tag = this.lstFailInst;
			// Add and Remove handlers are shared by all three panels and find their ListBox
			// through the sender's Tag.
			this.cmdAddCmd.Tag = this.lstCmdInst;
			this.cmdAddClean.Tag = this.lstCleanInst;
			this.cmdRemoveFail.Tag = this.lstFailInst;
			this.cmdRemoveCmd.Tag = this.lstCmdInst;
			this.cmdRemoveClean.Tag = this.lstCleanInst;

			// Set up the property grids with ParamPropertiesList objects
			this.pgCmd.SelectedObject = this.mCmdProps;
			this.pgFail.SelectedObject = this.mFailProps;
			this.pgCleanup.SelectedObject = this.mCleanupProps;

			// Load all libraries
			LoadLibraries();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Command));
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblCleanup = new System.Windows.Forms.Label();
			this.lblFail = new System.Windows.Forms.Label();
			this.lblCmd = new System.Windows.Forms.Label();
			this.lblCmdSetup = new System.Windows.Forms.Label();
			this.picCleanup = new System.Windows.Forms.PictureBox();
			this.picFail = new System.Windows.Forms.PictureBox();
			this.picCmd = new System.Windows.Forms.PictureBox();
			this.picCmdSetup = new System.Windows.Forms.PictureBox();
			this.lblCurrView = new System.Windows.Forms.Label();
			this.pnlMainEdit = new System.Windows.Forms.Panel();
			this.pnlClean = new System.Windows.Forms.Panel();
			this.pnlCleanProps = new System.Windows.Forms.Panel();
			this.cmdApplyCleanup = new System.Windows.Forms.Button();
			this.pgCleanup = new System.Windows.Forms.PropertyGrid();
			this.label12 = new System.Windows.Forms.Label();
			this.gbCleanup = new System.Windows.Forms.GroupBox();
			this.label18 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.txtCleanupDisplayName = new System.Windows.Forms.TextBox();
			this.cmbCleanupCmd = new System.Windows.Forms.ComboBox();
			this.cmbCleanupLib = new System.Windows.Forms.ComboBox();
			this.spltClean = new System.Windows.Forms.Splitter();
			this.pnlCleanInst = new System.Windows.Forms.Panel();
			this.label16 = new System.Windows.Forms.Label();
			this.cmdAddClean = new System.Windows.Forms.Button();
			this.cmdRemoveClean = new System.Windows.Forms.Button();
			this.cmdCleanupDown = new System.Windows.Forms.Button();
			this.cmdCleanupUp = new System.Windows.Forms.Button();
			this.lstCleanInst = new System.Windows.Forms.ListBox();
			this.pnlFail = new System.Windows.Forms.Panel();
			this.pnlFailProps = new System.Windows.Forms.Panel();
			this.cmdApplyFail = new System.Windows.Forms.Button();
			this.pgFail = new System.Windows.Forms.PropertyGrid();
			this.label4 = new System.Windows.Forms.Label();
			this.gbFail = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.txtFailDisplayName = new System.Windows.Forms.TextBox();
			this.cmbFailCmd = new System.Windows.Forms.ComboBox();
			this.cmbFailLib = new System.Windows.Forms.ComboBox();
			this.spltFail = new System.Windows.Forms.Splitter();
			this.pnlFailInst = new System.Windows.Forms.Panel();
			this.label8 = new System.Windows.Forms.Label();
			this.cmdAddFail = new System.Windows.Forms.Button();
			this.cmdRemoveFail = new System.Windows.Forms.Button();
			this.cmdFailDown = new System.Windows.Forms.Button();
			this.cmdFailUp = new System.Windows.Forms.Button();
			this.lstFailInst = new System.Windows.Forms.ListBox();
			this.pnlCmd = new System.Windows.Forms.Panel();
			this.pnlCmdProps = new System.Windows.Forms.Panel();
			this.cmdApplyCmd = new System.Windows.Forms.Button();
			this.pgCmd = new System.Windows.Forms.PropertyGrid();
			this.label9 = new System.Windows.Forms.Label();
			this.gbCmd = new System.Windows.Forms.GroupBox();
			this.chkCmdIgnoreFail = new System.Windows.Forms.CheckBox();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.txtCmdDisplayName = new System.Windows.Forms.TextBox();
			this.cmbCmdCmd = new System.Windows.Forms.ComboBox();
			this.cmbCmdLib = new System.Windows.Forms.ComboBox();
			this.spltCmd = new System.Windows.Forms.Splitter();
			this.pnlCmdInst = new System.Windows.Forms.Panel();
			this.label14 = new System.Windows.Forms.Label();
			this.cmdAddCmd = new System.Windows.Forms.Button();
			this.cmdRemoveCmd = new System.Windows.Forms.Button();
			this.cmdCmdDown = new System.Windows.Forms.Button();
			this.cmdCmdUp = new System.Windows.Forms.Button();
			this.lstCmdInst = new System.Windows.Forms.ListBox();
			this.pnlCmdSetup = new System.Windows.Forms.Panel();
			this.cmdNewParam = new System.Windows.Forms.Button();
			this.cmdEditParam = new System.Windows.Forms.Button();
			this.cmdDeleteParam = new System.Windows.Forms.Button();
			this.lvwParameters = new System.Windows.Forms.ListView();
			this.colName = new System.Windows.Forms.ColumnHeader();
			this.colDesc = new System.Windows.Forms.ColumnHeader();
			this.label3 = new System.Windows.Forms.Label();
			this.txtCmdDesc = new System.Windows.Forms.TextBox();
			this.txtCmdName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.stbMain = new System.Windows.Forms.StatusBar();
			this.stpMain = new System.Windows.Forms.StatusBarPanel();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.mnuCmd = new System.Windows.Forms.MenuItem();
			this.mnuCmdSaveClose = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.mnuClose = new System.Windows.Forms.MenuItem();
			this.panel1.SuspendLayout();
			this.pnlMainEdit.SuspendLayout();
			this.pnlClean.SuspendLayout();
			this.pnlCleanProps.SuspendLayout();
			this.gbCleanup.SuspendLayout();
			this.pnlCleanInst.SuspendLayout();
			this.pnlFail.SuspendLayout();
			this.pnlFailProps.SuspendLayout();
			this.gbFail.SuspendLayout();
			this.pnlFailInst.SuspendLayout();
			this.pnlCmd.SuspendLayout();
			this.pnlCmdProps.SuspendLayout();
			this.gbCmd.SuspendLayout();
			this.pnlCmdInst.SuspendLayout();
			this.pnlCmdSetup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.stpMain)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.lblCleanup);
			this.panel1.Controls.Add(this.lblFail);
			this.panel1.Controls.Add(this.lblCmd);
			this.panel1.Controls.Add(this.lblCmdSetup);
			this.panel1.Controls.Add(this.picCleanup);
			this.panel1.Controls.Add(this.picFail);
			this.panel1.Controls.Add(this.picCmd);
			this.panel1.Controls.Add(this.picCmdSetup);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 32);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(136, 440);
			this.panel1.TabIndex = 0;
			this.panel1.MouseEnter += new System.EventHandler(this.Form_MouseEnter);
			// 
			// lblCleanup
			// 
			this.lblCleanup.Location = new System.Drawing.Point(8, 304);
			this.lblCleanup.Name = "lblCleanup";
			this.lblCleanup.Size = new System.Drawing.Size(112, 16);
			this.lblCleanup.TabIndex = 21;
			this.lblCleanup.Text = "Cleanup Instructions";
			this.lblCleanup.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblCleanup.Click += new System.EventHandler(this.picCleanup_Click);
			this.lblCleanup.MouseEnter += new System.EventHandler(this.HighlightLabel_MouseEnter);
			// 
			// lblFail
			// 
			this.lblFail.Location = new System.Drawing.Point(8, 224);
			this.lblFail.Name = "lblFail";
			this.lblFail.Size = new System.Drawing.Size(112, 16);
			this.lblFail.TabIndex = 20;
			this.lblFail.Text = "Rollback Instructions";
			this.lblFail.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblFail.Click += new System.EventHandler(this.picFail_Click);
			this.lblFail.MouseEnter += new System.EventHandler(this.HighlightLabel_MouseEnter);
			// 
			// lblCmd
			// 
			this.lblCmd.Location = new System.Drawing.Point(8, 144);
			this.lblCmd.Name = "lblCmd";
			this.lblCmd.Size = new System.Drawing.Size(120, 16);
			this.lblCmd.TabIndex = 19;
			this.lblCmd.Text = "Command Instructions";
			this.lblCmd.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblCmd.Click += new System.EventHandler(this.picCmd_Click);
			this.lblCmd.MouseEnter += new System.EventHandler(this.HighlightLabel_MouseEnter);
			// 
			// lblCmdSetup
			// 
			this.lblCmdSetup.Location = new System.Drawing.Point(8, 64);
			this.lblCmdSetup.Name = "lblCmdSetup";
			this.lblCmdSetup.Size = new System.Drawing.Size(112, 16);
			this.lblCmdSetup.TabIndex = 18;
			this.lblCmdSetup.Text = "Command Setup";
			this.lblCmdSetup.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblCmdSetup.Click += new System.EventHandler(this.picCmdSetup_Click);
			this.lblCmdSetup.MouseEnter += new System.EventHandler(this.HighlightLabel_MouseEnter);
			// 
			// picCleanup
			// 
			this.picCleanup.Image = ((System.Drawing.Image)(resources.GetObject("picCleanup.Image")));
			this.picCleanup.Location = new System.Drawing.Point(40, 256);
			this.picCleanup.Name = "picCleanup";
			this.picCleanup.Size = new System.Drawing.Size(48, 48);
			this.picCleanup.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picCleanup.TabIndex = 17;
			this.picCleanup.TabStop = false;
			this.picCleanup.Click += new System.EventHandler(this.picCleanup_Click);
			this.picCleanup.MouseEnter += new System.EventHandler(this.Highlight_MouseEnter);
			// 
			// picFail
			// 
			this.picFail.Image = ((System.Drawing.Image)(resources.GetObject("picFail.Image")));
			this.picFail.Location = new System.Drawing.Point(40, 176);
			this.picFail.Name = "picFail";
			this.picFail.Size = new System.Drawing.Size(48, 48);
			this.picFail.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picFail.TabIndex = 16;
			this.picFail.TabStop = false;
			this.picFail.Click += new System.EventHandler(this.picFail_Click);
			this.picFail.MouseEnter += new System.EventHandler(this.Highlight_MouseEnter);
			// 
			// picCmd
			// 
			this.picCmd.Image = ((System.Drawing.Image)(resources.GetObject("picCmd.Image")));
			this.picCmd.Location = new System.Drawing.Point(40, 96);
			this.picCmd.Name = "picCmd";
			this.picCmd.Size = new System.Drawing.Size(48, 48);
			this.picCmd.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picCmd.TabIndex = 15;
			this.picCmd.TabStop = false;
			this.picCmd.Click += new System.EventHandler(this.picCmd_Click);
			this.picCmd.MouseEnter += new System.EventHandler(this.Highlight_MouseEnter);
			// 
			// picCmdSetup
			// 
			this.picCmdSetup.BackColor = System.Drawing.SystemColors.Control;
			this.picCmdSetup.Image = ((System.Drawing.Image)(resources.GetObject("picCmdSetup.Image")));
			this.picCmdSetup.Location = new System.Drawing.Point(40, 16);
			this.picCmdSetup.Name = "picCmdSetup";
			this.picCmdSetup.Size = new System.Drawing.Size(48, 48);
			this.picCmdSetup.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picCmdSetup.TabIndex = 14;
			this.picCmdSetup.TabStop = false;
			this.picCmdSetup.Click += new System.EventHandler(this.picCmdSetup_Click);
			this.picCmdSetup.MouseEnter += new System.EventHandler(this.Highlight_MouseEnter);
			// 
			// lblCurrView
			// 
			this.lblCurrView.BackColor = System.Drawing.Color.Gray;
			this.lblCurrView.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblCurrView.Font = new System.Drawing.Font("Arial Black", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCurrView.ForeColor = System.Drawing.Color.White;
			this.lblCurrView.Location = new System.Drawing.Point(0, 0);
			this.lblCurrView.Name = "lblCurrView";
			this.lblCurrView.Size = new System.Drawing.Size(736, 32);
			this.lblCurrView.TabIndex = 1;
			this.lblCurrView.Text = "Command Setup";
			this.lblCurrView.MouseEnter += new System.EventHandler(this.Form_MouseEnter);
			// 
			// pnlMainEdit
			// 
			this.pnlMainEdit.Controls.Add(this.pnlClean);
			this.pnlMainEdit.Controls.Add(this.pnlFail);
			this.pnlMainEdit.Controls.Add(this.pnlCmd);
			this.pnlMainEdit.Controls.Add(this.pnlCmdSetup);
			this.pnlMainEdit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMainEdit.Location = new System.Drawing.Point(136, 32);
			this.pnlMainEdit.Name = "pnlMainEdit";
			this.pnlMainEdit.Size = new System.Drawing.Size(600, 440);
			this.pnlMainEdit.TabIndex = 2;
			// 
			// pnlClean
			// 
			this.pnlClean.Controls.Add(this.pnlCleanProps);
			this.pnlClean.Controls.Add(this.spltClean);
			this.pnlClean.Controls.Add(this.pnlCleanInst);
			this.pnlClean.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlClean.Location = new System.Drawing.Point(0, 0);
			this.pnlClean.Name = "pnlClean";
			this.pnlClean.Size = new System.Drawing.Size(600, 440);
			this.pnlClean.TabIndex = 3;
			this.pnlClean.Visible = false;
			this.pnlClean.MouseEnter += new System.EventHandler(this.Form_MouseEnter);
			// 
			// pnlCleanProps
			// 
			this.pnlCleanProps.Controls.Add(this.cmdApplyCleanup);
			this.pnlCleanProps.Controls.Add(this.pgCleanup);
			this.pnlCleanProps.Controls.Add(this.label12);
			this.pnlCleanProps.Controls.Add(this.gbCleanup);
			this.pnlCleanProps.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlCleanProps.DockPadding.Bottom = 40;
			this.pnlCleanProps.DockPadding.Left = 8;
			this.pnlCleanProps.DockPadding.Right = 8;
			this.pnlCleanProps.DockPadding.Top = 152;
			this.pnlCleanProps.Location = new System.Drawing.Point(224, 0);
			this.pnlCleanProps.Name = "pnlCleanProps";
			this.pnlCleanProps.Size = new System.Drawing.Size(376, 440);
			this.pnlCleanProps.TabIndex = 2;
			this.pnlCleanProps.Resize += new System.EventHandler(this.pnlCleanProps_Resize);
			// 
			// cmdApplyCleanup
			// 
			this.cmdApplyCleanup.Enabled = false;
			this.cmdApplyCleanup.Location = new System.Drawing.Point(296, 408);
			this.cmdApplyCleanup.Name = "cmdApplyCleanup";
			this.cmdApplyCleanup.Size = new System.Drawing.Size(72, 24);
			this.cmdApplyCleanup.TabIndex = 41;
			this.cmdApplyCleanup.Text = "Apply";
			this.cmdApplyCleanup.Click += new System.EventHandler(this.cmdApplyCleanup_Click);
			// 
			// pgCleanup
			// 
			this.pgCleanup.CommandsVisibleIfAvailable = true;
			this.pgCleanup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pgCleanup.Enabled = false;
			this.pgCleanup.LargeButtons = false;
			this.pgCleanup.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.pgCleanup.Location = new System.Drawing.Point(8, 152);
			this.pgCleanup.Name = "pgCleanup";
			this.pgCleanup.Size = new System.Drawing.Size(360, 248);
			this.pgCleanup.TabIndex = 40;
			this.pgCleanup.Text = "PropertyGrid";
			this.pgCleanup.ToolbarVisible = false;
			this.pgCleanup.ViewBackColor = System.Drawing.SystemColors.Window;
			this.pgCleanup.ViewForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(8, 136);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(66, 16);
			this.label12.TabIndex = 39;
			this.label12.Text = "Parameters:";
			// 
			// gbCleanup
			// 
			this.gbCleanup.Controls.Add(this.label18);
			this.gbCleanup.Controls.Add(this.label19);
			this.gbCleanup.Controls.Add(this.label20);
			this.gbCleanup.Controls.Add(this.txtCleanupDisplayName);
			this.gbCleanup.Controls.Add(this.cmbCleanupCmd);
			this.gbCleanup.Controls.Add(this.cmbCleanupLib);
			this.gbCleanup.Enabled = false;
			this.gbCleanup.Location = new System.Drawing.Point(8, 16);
			this.gbCleanup.Name = "gbCleanup";
			this.gbCleanup.Size = new System.Drawing.Size(360, 112);
			this.gbCleanup.TabIndex = 38;
			this.gbCleanup.TabStop = false;
			this.gbCleanup.Text = "Properties";
			this.gbCleanup.Resize += new System.EventHandler(this.gbCleanup_Resize);
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(8, 64);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(78, 16);
			this.label18.TabIndex = 6;
			this.label18.Text = "Display Name:";
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(184, 16);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(60, 16);
			this.label19.TabIndex = 5;
			this.label19.Text = "Command:";
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(8, 16);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(42, 16);
			this.label20.TabIndex = 4;
			this.label20.Text = "Library:";
			// 
			// txtCleanupDisplayName
			// 
			this.txtCleanupDisplayName.Location = new System.Drawing.Point(8, 80);
			this.txtCleanupDisplayName.Name = "txtCleanupDisplayName";
			this.txtCleanupDisplayName.Size = new System.Drawing.Size(344, 20);
			this.txtCleanupDisplayName.TabIndex = 2;
			this.txtCleanupDisplayName.Text = "";
			this.txtCleanupDisplayName.TextChanged += new System.EventHandler(this.txtCleanupDisplayName_TextChanged);
			// 
			// cmbCleanupCmd
			// 
			this.cmbCleanupCmd.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cmbCleanupCmd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbCleanupCmd.Location = new System.Drawing.Point(184, 32);
			this.cmbCleanupCmd.Name = "cmbCleanupCmd";
			this.cmbCleanupCmd.Size = new System.Drawing.Size(168, 21);
			this.cmbCleanupCmd.TabIndex = 1;
			this.cmbCleanupCmd.SelectedIndexChanged += new System.EventHandler(this.cmbCleanupCmd_SelectedIndexChanged);
			this.cmbCleanupCmd.DropDown += new System.EventHandler(this.Combo_DropDown);
			this.cmbCleanupCmd.Leave += new System.EventHandler(this.Combo_Leave);
			this.cmbCleanupCmd.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ComboBox_DrawItem);
			// 
			// cmbCleanupLib
			// 
			this.cmbCleanupLib.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cmbCleanupLib.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbCleanupLib.Location = new System.Drawing.Point(8, 32);
			this.cmbCleanupLib.Name = "cmbCleanupLib";
			this.cmbCleanupLib.Size = new System.Drawing.Size(168, 21);
			this.cmbCleanupLib.TabIndex = 0;
			this.cmbCleanupLib.SelectedIndexChanged += new System.EventHandler(this.cmbCleanupLib_SelectedIndexChanged);
			this.cmbCleanupLib.DropDown += new System.EventHandler(this.Combo_DropDown);
			this.cmbCleanupLib.Leave += new System.EventHandler(this.Combo_Leave);
			this.cmbCleanupLib.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ComboBox_DrawItem);
			// 
			// spltClean
			// 
			this.spltClean.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.spltClean.Location = new System.Drawing.Point(216, 0);
			this.spltClean.Name = "spltClean";
			this.spltClean.Size = new System.Drawing.Size(8, 440);
			this.spltClean.TabIndex = 1;
			this.spltClean.TabStop = false;
			// 
			// pnlCleanInst
			// 
			this.pnlCleanInst.Controls.Add(this.label16);
			this.pnlCleanInst.Controls.Add(this.cmdAddClean);
			this.pnlCleanInst.Controls.Add(this.cmdRemoveClean);
			this.pnlCleanInst.Controls.Add(this.cmdCleanupDown);
			this.pnlCleanInst.Controls.Add(this.cmdCleanupUp);
			this.pnlCleanInst.Controls.Add(this.lstCleanInst);
			this.pnlCleanInst.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlCleanInst.DockPadding.Bottom = 45;
			this.pnlCleanInst.DockPadding.Left = 8;
			this.pnlCleanInst.DockPadding.Right = 40;
			this.pnlCleanInst.DockPadding.Top = 24;
			this.pnlCleanInst.Location = new System.Drawing.Point(0, 0);
			this.pnlCleanInst.Name = "pnlCleanInst";
			this.pnlCleanInst.Size = new System.Drawing.Size(216, 440);
			this.pnlCleanInst.TabIndex = 0;
			this.pnlCleanInst.Resize += new System.EventHandler(this.pnlCleanInst_Resize);
			this.pnlCleanInst.MouseEnter += new System.EventHandler(this.Form_MouseEnter);
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(8, 8);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(65, 16);
			this.label16.TabIndex = 41;
			this.label16.Text = "Instructions:";
			// 
			// cmdAddClean
			// 
			this.cmdAddClean.Location = new System.Drawing.Point(8, 408);
			this.cmdAddClean.Name = "cmdAddClean";
			this.cmdAddClean.Size = new System.Drawing.Size(72, 24);
			this.cmdAddClean.TabIndex = 40;
			this.cmdAddClean.Text = "Add";
			this.cmdAddClean.Click += new System.EventHandler(this.AddInstruction_Click);
			// 
			// cmdRemoveClean
			// 
			this.cmdRemoveClean.Enabled = false;
			this.cmdRemoveClean.Location = new System.Drawing.Point(104, 408);
			this.cmdRemoveClean.Name = "cmdRemoveClean";
			this.cmdRemoveClean.Size = new System.Drawing.Size(72, 24);
			this.cmdRemoveClean.TabIndex = 39;
			this.cmdRemoveClean.Text = "Remove";
			this.cmdRemoveClean.Click += new System.EventHandler(this.RemoveInstruction_Click);
			// 
			// cmdCleanupDown
			// 
			this.cmdCleanupDown.Enabled = false;
			this.cmdCleanupDown.Font = new System.Drawing.Font("Wingdings 3", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
			this.cmdCleanupDown.Location = new System.Drawing.Point(184, 56);
			this.cmdCleanupDown.Name = "cmdCleanupDown";
			this.cmdCleanupDown.Size = new System.Drawing.Size(24, 24);
			this.cmdCleanupDown.TabIndex = 38;
			this.cmdCleanupDown.Text = "È";
			this.cmdCleanupDown.Click += new System.EventHandler(this.cmdCleanupDown_Click);
			// 
			// cmdCleanupUp
			// 
			this.cmdCleanupUp.Enabled = false;
			this.cmdCleanupUp.Font = new System.Drawing.Font("Wingdings 3", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
			this.cmdCleanupUp.Location = new System.Drawing.Point(184, 24);
			this.cmdCleanupUp.Name = "cmdCleanupUp";
			this.cmdCleanupUp.Size = new System.Drawing.Size(24, 24);
			this.cmdCleanupUp.TabIndex = 37;
			this.cmdCleanupUp.Text = "Ç";
			this.cmdCleanupUp.Click += new System.EventHandler(this.cmdCleanupUp_Click);
			// 
			// lstCleanInst
			// 
			this.lstCleanInst.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstCleanInst.Location = new System.Drawing.Point(8, 24);
			this.lstCleanInst.Name = "lstCleanInst";
			this.lstCleanInst.Size = new System.Drawing.Size(168, 368);
			this.lstCleanInst.TabIndex = 36;
			this.lstCleanInst.MouseEnter += new System.EventHandler(this.Form_MouseEnter);
			this.lstCleanInst.SelectedIndexChanged += new System.EventHandler(this.lstCleanInst_SelectedIndexChanged);
			// 
			// pnlFail
			// 
			this.pnlFail.Controls.Add(this.pnlFailProps);
			this.pnlFail.Controls.Add(this.spltFail);
			this.pnlFail.Controls.Add(this.pnlFailInst);
			this.pnlFail.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlFail.Location = new System.Drawing.Point(0, 0);
			this.pnlFail.Name = "pnlFail";
			this.pnlFail.Size = new System.Drawing.Size(600, 440);
			this.pnlFail.TabIndex = 2;
			this.pnlFail.Visible = false;
			this.pnlFail.MouseEnter += new System.EventHandler(this.Form_MouseEnter);
			// 
			// pnlFailProps
			// 
			this.pnlFailProps.Controls.Add(this.cmdApplyFail);
			this.pnlFailProps.Controls.Add(this.pgFail);
			this.pnlFailProps.Controls.Add(this.label4);
			this.pnlFailProps.Controls.Add(this.gbFail);
			this.pnlFailProps.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlFailProps.DockPadding.Bottom = 40;
			this.pnlFailProps.DockPadding.Left = 8;
			this.pnlFailProps.DockPadding.Right = 8;
			this.pnlFailProps.DockPadding.Top = 152;
			this.pnlFailProps.Location = new System.Drawing.Point(224, 0);
			this.pnlFailProps.Name = "pnlFailProps";
			this.pnlFailProps.Size = new System.Drawing.Size(376, 440);
			this.pnlFailProps.TabIndex = 5;
			this.pnlFailProps.Resize += new System.EventHandler(this.pnlFailProps_Resize);
			// 
			// cmdApplyFail
			// 
			this.cmdApplyFail.Enabled = false;
			this.cmdApplyFail.Location = new System.Drawing.Point(296, 408);
			this.cmdApplyFail.Name = "cmdApplyFail";
			this.cmdApplyFail.Size = new System.Drawing.Size(72, 24);
			this.cmdApplyFail.TabIndex = 41;
			this.cmdApplyFail.Text = "Apply";
			this.cmdApplyFail.Click += new System.EventHandler(this.cmdApplyFail_Click);
			// 
			// pgFail
			// 
			this.pgFail.CommandsVisibleIfAvailable = true;
			this.pgFail.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pgFail.Enabled = false;
			this.pgFail.LargeButtons = false;
			this.pgFail.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.pgFail.Location = new System.Drawing.Point(8, 152);
			this.pgFail.Name = "pgFail";
			this.pgFail.Size = new System.Drawing.Size(360, 248);
			this.pgFail.TabIndex = 40;
			this.pgFail.Text = "PropertyGrid";
			this.pgFail.ToolbarVisible = false;
			this.pgFail.ViewBackColor = System.Drawing.SystemColors.Window;
			this.pgFail.ViewForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(8, 136);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(66, 16);
			this.label4.TabIndex = 39;
			this.label4.Text = "Parameters:";
			// 
			// gbFail
			// 
			this.gbFail.Controls.Add(this.label5);
			this.gbFail.Controls.Add(this.label6);
			this.gbFail.Controls.Add(this.label7);
			this.gbFail.Controls.Add(this.txtFailDisplayName);
			this.gbFail.Controls.Add(this.cmbFailCmd);
			this.gbFail.Controls.Add(this.cmbFailLib);
			this.gbFail.Enabled = false;
			this.gbFail.Location = new System.Drawing.Point(8, 16);
			this.gbFail.Name = "gbFail";
			this.gbFail.Size = new System.Drawing.Size(360, 112);
			this.gbFail.TabIndex = 38;
			this.gbFail.TabStop = false;
			this.gbFail.Text = "Properties";
			this.gbFail.Resize += new System.EventHandler(this.gbFail_Resize);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(8, 64);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(78, 16);
			this.label5.TabIndex = 6;
			this.label5.Text = "Display Name:";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(184, 16);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(60, 16);
			this.label6.TabIndex = 5;
			this.label6.Text = "Command:";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(8, 16);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(42, 16);
			this.label7.TabIndex = 4;
			this.label7.Text = "Library:";
			// 
			// txtFailDisplayName
			// 
			this.txtFailDisplayName.Location = new System.Drawing.Point(8, 80);
			this.txtFailDisplayName.Name = "txtFailDisplayName";
			this.txtFailDisplayName.Size = new System.Drawing.Size(344, 20);
			this.txtFailDisplayName.TabIndex = 2;
			this.txtFailDisplayName.Text = "";
			this.txtFailDisplayName.TextChanged += new System.EventHandler(this.txtFailDisplayName_TextChanged);
			// 
			// cmbFailCmd
			// 
			this.cmbFailCmd.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cmbFailCmd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFailCmd.Location = new System.Drawing.Point(184, 32);
			this.cmbFailCmd.Name = "cmbFailCmd";
			this.cmbFailCmd.Size = new System.Drawing.Size(168, 21);
			this.cmbFailCmd.TabIndex = 1;
			this.cmbFailCmd.SelectedIndexChanged += new System.EventHandler(this.cmbFailCmd_SelectedIndexChanged);
			this.cmbFailCmd.DropDown += new System.EventHandler(this.Combo_DropDown);
			this.cmbFailCmd.Leave += new System.EventHandler(this.Combo_Leave);
			this.cmbFailCmd.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ComboBox_DrawItem);
			// 
			// cmbFailLib
			// 
			this.cmbFailLib.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cmbFailLib.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFailLib.Location = new System.Drawing.Point(8, 32);
			this.cmbFailLib.Name = "cmbFailLib";
			this.cmbFailLib.Size = new System.Drawing.Size(168, 21);
			this.cmbFailLib.TabIndex = 0;
			this.cmbFailLib.SelectedIndexChanged += new System.EventHandler(this.cmbFailLib_SelectedIndexChanged);
			this.cmbFailLib.DropDown += new System.EventHandler(this.Combo_DropDown);
			this.cmbFailLib.Leave += new System.EventHandler(this.Combo_Leave);
			this.cmbFailLib.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ComboBox_DrawItem);
			// 
			// spltFail
			// 
			this.spltFail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.spltFail.Location = new System.Drawing.Point(216, 0);
			this.spltFail.Name = "spltFail";
			this.spltFail.Size = new System.Drawing.Size(8, 440);
			this.spltFail.TabIndex = 4;
			this.spltFail.TabStop = false;
			// 
			// pnlFailInst
			// 
			this.pnlFailInst.Controls.Add(this.label8);
			this.pnlFailInst.Controls.Add(this.cmdAddFail);
			this.pnlFailInst.Controls.Add(this.cmdRemoveFail);
			this.pnlFailInst.Controls.Add(this.cmdFailDown);
			this.pnlFailInst.Controls.Add(this.cmdFailUp);
			this.pnlFailInst.Controls.Add(this.lstFailInst);
			this.pnlFailInst.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlFailInst.DockPadding.Bottom = 45;
			this.pnlFailInst.DockPadding.Left = 8;
			this.pnlFailInst.DockPadding.Right = 40;
			this.pnlFailInst.DockPadding.Top = 24;
			this.pnlFailInst.Location = new System.Drawing.Point(0, 0);
			this.pnlFailInst.Name = "pnlFailInst";
			this.pnlFailInst.Size = new System.Drawing.Size(216, 440);
			this.pnlFailInst.TabIndex = 3;
			this.pnlFailInst.Resize += new System.EventHandler(this.pnlFailInst_Resize);
			this.pnlFailInst.MouseEnter += new System.EventHandler(this.Form_MouseEnter);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(8, 8);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(65, 16);
			this.label8.TabIndex = 41;
			this.label8.Text = "Instructions:";
			// 
			// cmdAddFail
			// 
			this.cmdAddFail.Location = new System.Drawing.Point(8, 408);
			this.cmdAddFail.Name = "cmdAddFail";
			this.cmdAddFail.Size = new System.Drawing.Size(72, 24);
			this.cmdAddFail.TabIndex = 40;
			this.cmdAddFail.Text = "Add";
			this.cmdAddFail.Click += new System.EventHandler(this.AddInstruction_Click);
			// 
			// cmdRemoveFail
			// 
			this.cmdRemoveFail.Enabled = false;
			this.cmdRemoveFail.Location = new System.Drawing.Point(104, 408);
			this.cmdRemoveFail.Name = "cmdRemoveFail";
			this.cmdRemoveFail.Size = new System.Drawing.Size(72, 24);
			this.cmdRemoveFail.TabIndex = 39;
			this.cmdRemoveFail.Text = "Remove";
			this.cmdRemoveFail.Click += new System.EventHandler(this.RemoveInstruction_Click);
			// 
			// cmdFailDown
			// 
			this.cmdFailDown.Enabled = false;
			this.cmdFailDown.Font = new System.Drawing.Font("Wingdings 3", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
			this.cmdFailDown.Location = new System.Drawing.Point(184, 56);
			this.cmdFailDown.Name = "cmdFailDown";
			this.cmdFailDown.Size = new System.Drawing.Size(24, 24);
			this.cmdFailDown.TabIndex = 38;
			this.cmdFailDown.Text = "È";
			this.cmdFailDown.Click += new System.EventHandler(this.cmdFailDown_Click);
			// 
			// cmdFailUp
			// 
			this.cmdFailUp.Enabled = false;
			this.cmdFailUp.Font = new System.Drawing.Font("Wingdings 3", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
			this.cmdFailUp.Location = new System.Drawing.Point(184, 24);
			this.cmdFailUp.Name = "cmdFailUp";
			this.cmdFailUp.Size = new System.Drawing.Size(24, 24);
			this.cmdFailUp.TabIndex = 37;
			this.cmdFailUp.Text = "Ç";
			this.cmdFailUp.Click += new System.EventHandler(this.cmdFailUp_Click);
			// 
			// lstFailInst
			// 
			this.lstFailInst.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstFailInst.Location = new System.Drawing.Point(8, 24);
			this.lstFailInst.Name = "lstFailInst";
			this.lstFailInst.Size = new System.Drawing.Size(168, 368);
			this.lstFailInst.TabIndex = 36;
			this.lstFailInst.MouseEnter += new System.EventHandler(this.Form_MouseEnter);
			this.lstFailInst.SelectedIndexChanged += new System.EventHandler(this.lstFailInst_SelectedIndexChanged);
			// 
			// pnlCmd
			// 
			this.pnlCmd.Controls.Add(this.pnlCmdProps);
			this.pnlCmd.Controls.Add(this.spltCmd);
			this.pnlCmd.Controls.Add(this.pnlCmdInst);
			this.pnlCmd.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlCmd.Location = new System.Drawing.Point(0, 0);
			this.pnlCmd.Name = "pnlCmd";
			this.pnlCmd.Size = new System.Drawing.Size(600, 440);
			this.pnlCmd.TabIndex = 1;
			this.pnlCmd.Visible = false;
			this.pnlCmd.Resize += new System.EventHandler(this.pnlCmd_Resize);
			this.pnlCmd.MouseEnter += new System.EventHandler(this.Form_MouseEnter);
			// 
			// pnlCmdProps
			// 
			this.pnlCmdProps.Controls.Add(this.cmdApplyCmd);
			this.pnlCmdProps.Controls.Add(this.pgCmd);
			this.pnlCmdProps.Controls.Add(this.label9);
			this.pnlCmdProps.Controls.Add(this.gbCmd);
			this.pnlCmdProps.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlCmdProps.DockPadding.Bottom = 40;
			this.pnlCmdProps.DockPadding.Left = 8;
			this.pnlCmdProps.DockPadding.Right = 8;
			this.pnlCmdProps.DockPadding.Top = 176;
			this.pnlCmdProps.Location = new System.Drawing.Point(223, 0);
			this.pnlCmdProps.Name = "pnlCmdProps";
			this.pnlCmdProps.Size = new System.Drawing.Size(377, 440);
			this.pnlCmdProps.TabIndex = 5;
			this.pnlCmdProps.Resize += new System.EventHandler(this.pnlCmdProps_Resize);
			// 
			// cmdApplyCmd
			// 
			this.cmdApplyCmd.Enabled = false;
			this.cmdApplyCmd.Location = new System.Drawing.Point(296, 408);
			this.cmdApplyCmd.Name = "cmdApplyCmd";
			this.cmdApplyCmd.Size = new System.Drawing.Size(72, 24);
			this.cmdApplyCmd.TabIndex = 41;
			this.cmdApplyCmd.Text = "Apply";
			this.cmdApplyCmd.Click += new System.EventHandler(this.cmdApplyCmd_Click);
			// 
			// pgCmd
			// 
			this.pgCmd.CommandsVisibleIfAvailable = true;
			this.pgCmd.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pgCmd.Enabled = false;
			this.pgCmd.LargeButtons = false;
			this.pgCmd.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.pgCmd.Location = new System.Drawing.Point(8, 176);
			this.pgCmd.Name = "pgCmd";
			this.pgCmd.Size = new System.Drawing.Size(361, 224);
			this.pgCmd.TabIndex = 40;
			this.pgCmd.Text = "PropertyGrid";
			this.pgCmd.ToolbarVisible = false;
			this.pgCmd.ViewBackColor = System.Drawing.SystemColors.Window;
			this.pgCmd.ViewForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(8, 160);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(66, 16);
			this.label9.TabIndex = 39;
			this.label9.Text = "Parameters:";
			// 
			// gbCmd
			// 
			this.gbCmd.Controls.Add(this.chkCmdIgnoreFail);
			this.gbCmd.Controls.Add(this.label10);
			this.gbCmd.Controls.Add(this.label11);
			this.gbCmd.Controls.Add(this.label13);
			this.gbCmd.Controls.Add(this.txtCmdDisplayName);
			this.gbCmd.Controls.Add(this.cmbCmdCmd);
			this.gbCmd.Controls.Add(this.cmbCmdLib);
			this.gbCmd.Enabled = false;
			this.gbCmd.Location = new System.Drawing.Point(8, 16);
			this.gbCmd.Name = "gbCmd";
			this.gbCmd.Size = new System.Drawing.Size(360, 136);
			this.gbCmd.TabIndex = 38;
			this.gbCmd.TabStop = false;
			this.gbCmd.Text = "Properties";
			this.gbCmd.Resize += new System.EventHandler(this.gbCmd_Resize);
			// 
			// chkCmdIgnoreFail
			// 
			this.chkCmdIgnoreFail.Location = new System.Drawing.Point(8, 112);
			this.chkCmdIgnoreFail.Name = "chkCmdIgnoreFail";
			this.chkCmdIgnoreFail.Size = new System.Drawing.Size(104, 16);
			this.chkCmdIgnoreFail.TabIndex = 7;
			this.chkCmdIgnoreFail.Text = "Ignore Failure";
			this.chkCmdIgnoreFail.CheckedChanged += new System.EventHandler(this.chkCmdIgnoreFail_CheckedChanged);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(8, 64);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(78, 16);
			this.label10.TabIndex = 6;
			this.label10.Text = "Display Name:";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(184, 16);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(60, 16);
			this.label11.TabIndex = 5;
			this.label11.Text = "Command:";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(8, 16);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(42, 16);
			this.label13.TabIndex = 4;
			this.label13.Text = "Library:";
			// 
			// txtCmdDisplayName
			// 
			this.txtCmdDisplayName.Location = new System.Drawing.Point(8, 80);
			this.txtCmdDisplayName.Name = "txtCmdDisplayName";
			this.txtCmdDisplayName.Size = new System.Drawing.Size(344, 20);
			this.txtCmdDisplayName.TabIndex = 2;
			this.txtCmdDisplayName.Text = "";
			this.txtCmdDisplayName.TextChanged += new System.EventHandler(this.txtCmdDisplayName_TextChanged);
			// 
			// cmbCmdCmd
			// 
			this.cmbCmdCmd.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cmbCmdCmd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbCmdCmd.Location = new System.Drawing.Point(184, 32);
			this.cmbCmdCmd.Name = "cmbCmdCmd";
			this.cmbCmdCmd.Size = new System.Drawing.Size(168, 21);
			this.cmbCmdCmd.TabIndex = 1;
			this.cmbCmdCmd.SelectedIndexChanged += new System.EventHandler(this.cmbCmdCmd_SelectedIndexChanged);
			this.cmbCmdCmd.DropDown += new System.EventHandler(this.Combo_DropDown);
			this.cmbCmdCmd.Leave += new System.EventHandler(this.Combo_Leave);
			this.cmbCmdCmd.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ComboBox_DrawItem);
			// 
			// cmbCmdLib
			// 
			this.cmbCmdLib.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cmbCmdLib.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbCmdLib.Location = new System.Drawing.Point(8, 32);
			this.cmbCmdLib.Name = "cmbCmdLib";
			this.cmbCmdLib.Size = new System.Drawing.Size(168, 21);
			this.cmbCmdLib.TabIndex = 0;
			this.cmbCmdLib.SelectedIndexChanged += new System.EventHandler(this.cmbCmdLib_SelectedIndexChanged);
			this.cmbCmdLib.DropDown += new System.EventHandler(this.Combo_DropDown);
			this.cmbCmdLib.Leave += new System.EventHandler(this.Combo_Leave);
			this.cmbCmdLib.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ComboBox_DrawItem);
			// 
			// spltCmd
			// 
			this.spltCmd.BackColor = System.Drawing.SystemColors.Control;
			this.spltCmd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.spltCmd.Location = new System.Drawing.Point(216, 0);
			this.spltCmd.Name = "spltCmd";
			this.spltCmd.Size = new System.Drawing.Size(7, 440);
			this.spltCmd.TabIndex = 4;
			this.spltCmd.TabStop = false;
			// 
			// pnlCmdInst
			// 
			this.pnlCmdInst.Controls.Add(this.label14);
			this.pnlCmdInst.Controls.Add(this.cmdAddCmd);
			this.pnlCmdInst.Controls.Add(this.cmdRemoveCmd);
			this.pnlCmdInst.Controls.Add(this.cmdCmdDown);
			this.pnlCmdInst.Controls.Add(this.cmdCmdUp);
			this.pnlCmdInst.Controls.Add(this.lstCmdInst);
			this.pnlCmdInst.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlCmdInst.DockPadding.Bottom = 45;
			this.pnlCmdInst.DockPadding.Left = 8;
			this.pnlCmdInst.DockPadding.Right = 40;
			this.pnlCmdInst.DockPadding.Top = 24;
			this.pnlCmdInst.Location = new System.Drawing.Point(0, 0);
			this.pnlCmdInst.Name = "pnlCmdInst";
			this.pnlCmdInst.Size = new System.Drawing.Size(216, 440);
			this.pnlCmdInst.TabIndex = 3;
			this.pnlCmdInst.Resize += new System.EventHandler(this.pnlCmdInst_Resize);
			this.pnlCmdInst.MouseEnter += new System.EventHandler(this.Form_MouseEnter);
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(8, 8);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(65, 16);
			this.label14.TabIndex = 41;
			this.label14.Text = "Instructions:";
			// 
			// cmdAddCmd
			// 
			this.cmdAddCmd.Location = new System.Drawing.Point(8, 408);
			this.cmdAddCmd.Name = "cmdAddCmd";
			this.cmdAddCmd.Size = new System.Drawing.Size(72, 24);
			this.cmdAddCmd.TabIndex = 40;
			this.cmdAddCmd.Text = "Add";
			this.cmdAddCmd.Click += new System.EventHandler(this.AddInstruction_Click);
			// 
			// cmdRemoveCmd
			// 
			this.cmdRemoveCmd.Enabled = false;
			this.cmdRemoveCmd.Location = new System.Drawing.Point(104, 408);
			this.cmdRemoveCmd.Name = "cmdRemoveCmd";
			this.cmdRemoveCmd.Size = new System.Drawing.Size(72, 24);
			this.cmdRemoveCmd.TabIndex = 39;
			this.cmdRemoveCmd.Text = "Remove";
			this.cmdRemoveCmd.Click += new System.EventHandler(this.RemoveInstruction_Click);
			// 
			// cmdCmdDown
			// 
			this.cmdCmdDown.Enabled = false;
			this.cmdCmdDown.Font = new System.Drawing.Font("Wingdings 3", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
			this.cmdCmdDown.Location = new System.Drawing.Point(184, 56);
			this.cmdCmdDown.Name = "cmdCmdDown";
			this.cmdCmdDown.Size = new System.Drawing.Size(24, 24);
			this.cmdCmdDown.TabIndex = 38;
			this.cmdCmdDown.Text = "È";
			this.cmdCmdDown.Click += new System.EventHandler(this.cmdCmdDown_Click);
			// 
			// cmdCmdUp
			// 
			this.cmdCmdUp.Enabled = false;
			this.cmdCmdUp.Font = new System.Drawing.Font("Wingdings 3", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
			this.cmdCmdUp.Location = new System.Drawing.Point(184, 24);
			this.cmdCmdUp.Name = "cmdCmdUp";
			this.cmdCmdUp.Size = new System.Drawing.Size(24, 24);
			this.cmdCmdUp.TabIndex = 37;
			this.cmdCmdUp.Text = "Ç";
			this.cmdCmdUp.Click += new System.EventHandler(this.cmdCmdUp_Click);
			// 
			// lstCmdInst
			// 
			this.lstCmdInst.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstCmdInst.Location = new System.Drawing.Point(8, 24);
			this.lstCmdInst.Name = "lstCmdInst";
			this.lstCmdInst.Size = new System.Drawing.Size(168, 368);
			this.lstCmdInst.TabIndex = 36;
			this.lstCmdInst.MouseEnter += new System.EventHandler(this.Form_MouseEnter);
			this.lstCmdInst.SelectedIndexChanged += new System.EventHandler(this.lstCmdInst_SelectedIndexChanged);
			// 
			// pnlCmdSetup
			// 
			this.pnlCmdSetup.Controls.Add(this.cmdNewParam);
			this.pnlCmdSetup.Controls.Add(this.cmdEditParam);
			this.pnlCmdSetup.Controls.Add(this.cmdDeleteParam);
			this.pnlCmdSetup.Controls.Add(this.lvwParameters);
			this.pnlCmdSetup.Controls.Add(this.label3);
			this.pnlCmdSetup.Controls.Add(this.txtCmdDesc);
			this.pnlCmdSetup.Controls.Add(this.txtCmdName);
			this.pnlCmdSetup.Controls.Add(this.label2);
			this.pnlCmdSetup.Controls.Add(this.label1);
			this.pnlCmdSetup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlCmdSetup.DockPadding.Bottom = 45;
			this.pnlCmdSetup.DockPadding.Left = 8;
			this.pnlCmdSetup.DockPadding.Right = 8;
			this.pnlCmdSetup.DockPadding.Top = 88;
			this.pnlCmdSetup.Location = new System.Drawing.Point(0, 0);
			this.pnlCmdSetup.Name = "pnlCmdSetup";
			this.pnlCmdSetup.Size = new System.Drawing.Size(600, 440);
			this.pnlCmdSetup.TabIndex = 0;
			this.pnlCmdSetup.Visible = false;
			this.pnlCmdSetup.Resize += new System.EventHandler(this.pnlCmdSetup_Resize);
			// 
			// cmdNewParam
			// 
			this.cmdNewParam.Location = new System.Drawing.Point(224, 408);
			this.cmdNewParam.Name = "cmdNewParam";
			this.cmdNewParam.Size = new System.Drawing.Size(72, 24);
			this.cmdNewParam.TabIndex = 8;
			this.cmdNewParam.Text = "&New...";
			this.cmdNewParam.Click += new System.EventHandler(this.cmdNewParam_Click);
			// 
			// cmdEditParam
			// 
			this.cmdEditParam.Location = new System.Drawing.Point(304, 408);
			this.cmdEditParam.Name = "cmdEditParam";
			this.cmdEditParam.Size = new System.Drawing.Size(72, 24);
			this.cmdEditParam.TabIndex = 7;
			this.cmdEditParam.Text = "&Edit...";
			this.cmdEditParam.Click += new System.EventHandler(this.cmdEditParam_Click);
			// 
			// cmdDeleteParam
			// 
			this.cmdDeleteParam.Location = new System.Drawing.Point(384, 408);
			this.cmdDeleteParam.Name = "cmdDeleteParam";
			this.cmdDeleteParam.Size = new System.Drawing.Size(72, 24);
			this.cmdDeleteParam.TabIndex = 6;
			this.cmdDeleteParam.Text = "&Delete";
			this.cmdDeleteParam.Click += new System.EventHandler(this.cmdDeleteParam_Click);
			// 
			// lvwParameters
			// 
			this.lvwParameters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.colName,
																							this.colDesc});
			this.lvwParameters.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvwParameters.FullRowSelect = true;
			this.lvwParameters.GridLines = true;
			this.lvwParameters.HideSelection = false;
			this.lvwParameters.Location = new System.Drawing.Point(8, 88);
			this.lvwParameters.MultiSelect = false;
			this.lvwParameters.Name = "lvwParameters";
			this.lvwParameters.Size = new System.Drawing.Size(584, 307);
			this.lvwParameters.TabIndex = 5;
			this.lvwParameters.View = System.Windows.Forms.View.Details;
			this.lvwParameters.Resize += new System.EventHandler(this.lvwParameters_Resize);
			// 
			// colName
			// 
			this.colName.Text = "Name";
			this.colName.Width = 160;
			// 
			// colDesc
			// 
			this.colDesc.Text = "Description";
			this.colDesc.Width = 250;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 72);
			this.label3.Name = "label3";
			this.label3.TabIndex = 4;
			this.label3.Text = "Parameters:";
			// 
			// txtCmdDesc
			// 
			this.txtCmdDesc.Location = new System.Drawing.Point(80, 40);
			this.txtCmdDesc.Name = "txtCmdDesc";
			this.txtCmdDesc.Size = new System.Drawing.Size(376, 20);
			this.txtCmdDesc.TabIndex = 3;
			this.txtCmdDesc.Text = "";
			this.txtCmdDesc.TextChanged += new System.EventHandler(this.txtCmdDesc_TextChanged);
			// 
			// txtCmdName
			// 
			this.txtCmdName.Location = new System.Drawing.Point(80, 8);
			this.txtCmdName.Name = "txtCmdName";
			this.txtCmdName.Size = new System.Drawing.Size(200, 20);
			this.txtCmdName.TabIndex = 2;
			this.txtCmdName.Text = "";
			this.txtCmdName.TextChanged += new System.EventHandler(this.txtCmdName_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.TabIndex = 1;
			this.label2.Text = "Description:";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name:";
			// 
			// stbMain
			// 
			this.stbMain.Location = new System.Drawing.Point(0, 472);
			this.stbMain.Name = "stbMain";
			this.stbMain.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																					   this.stpMain});
			this.stbMain.ShowPanels = true;
			this.stbMain.Size = new System.Drawing.Size(736, 22);
			this.stbMain.TabIndex = 3;
			this.stbMain.Text = "statusBar1";
			// 
			// stpMain
			// 
			this.stpMain.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.stpMain.Text = "Ready";
			this.stpMain.Width = 720;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuCmd});
			// 
			// mnuCmd
			// 
			this.mnuCmd.Index = 0;
			this.mnuCmd.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				   this.mnuCmdSaveClose,
																				   this.menuItem4,
																				   this.mnuClose});
			this.mnuCmd.Text = "&Command";
			// 
			// mnuCmdSaveClose
			// 
			this.mnuCmdSaveClose.Index = 0;
			this.mnuCmdSaveClose.Text = "&Save and Close";
			this.mnuCmdSaveClose.Click += new System.EventHandler(this.mnuCmdSaveClose_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 1;
			this.menuItem4.Text = "-";
			// 
			// mnuClose
			// 
			this.mnuClose.Index = 2;
			this.mnuClose.Text = "&Close";
			this.mnuClose.Click += new System.EventHandler(this.mnuClose_Click);
			// 
			// Command
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(736, 494);
			this.Controls.Add(this.pnlMainEdit);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.lblCurrView);
			this.Controls.Add(this.stbMain);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "Command";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Command Editor [NewCommand]";
			this.panel1.ResumeLayout(false);
			this.pnlMainEdit.ResumeLayout(false);
			this.pnlClean.ResumeLayout(false);
			this.pnlCleanProps.ResumeLayout(false);
			this.gbCleanup.ResumeLayout(false);
			this.pnlCleanInst.ResumeLayout(false);
			this.pnlFail.ResumeLayout(false);
			this.pnlFailProps.ResumeLayout(false);
			this.gbFail.ResumeLayout(false);
			this.pnlFailInst.ResumeLayout(false);
			this.pnlCmd.ResumeLayout(false);
			this.pnlCmdProps.ResumeLayout(false);
			this.gbCmd.ResumeLayout(false);
			this.pnlCmdInst.ResumeLayout(false);
			this.pnlCmdSetup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.stpMain)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Dirty handlers (for Custom Layout parameter editors)
		/// <summary>
		/// Callback from mCmdProps. It can only raise CmdDirty: once the flag is true, a later
		/// false report is ignored until a selection change or an apply clears it.
		/// </summary>
		private void CmdPropsDirty(bool dirty)
		{
			if(this.CmdDirty == false)
			{
				this.CmdDirty = dirty;
			}
		}
		private void FailPropsDirty(bool dirty)
		{
			if(this.FailDirty == false)
			{
				this.FailDirty = dirty;
			}
		}
		private void CleanupPropsDirty(bool dirty)
		{
			if(this.CleanupDirty == false)
			{
				this.CleanupDirty = dirty;
			}
		}
		#endregion

		#region UI Highlighters
		/// <summary>
		/// Highlights the command palette item must of the mouse.
		/// </summary>
		private void Highlight_MouseEnter(object sender, EventArgs e)
		{
			// Clears the previous highlight first, so at most one palette item looks selected,
			// then shows the matching label's text in the status bar.
			KillHighlight();
			PictureBox pic = (sender as PictureBox);
			pic.BackColor = Color.LightSteelBlue;
			pic.BorderStyle = BorderStyle.FixedSingle;
			stpMain.Text = ((Label)pic.Tag).Text;
			mHighlightedControl = pic;
		}
		/// <summary>
		/// Called when the mouse enters the main form outside of the command palette.
		/// This function will de-highlight any items in the command palette.
		/// </summary>
		private void Form_MouseEnter(object sender, EventArgs e)
		{
			KillHighlight();
		}
		/// <summary>
		/// Highlights a control for the command palette via the label next to it.
		/// </summary>
		private void HighlightLabel_MouseEnter(object sender, EventArgs e)
		{
			KillHighlight();
			// Unlike the picture handler, this leaves the status bar text as it is.
			PictureBox pic = (PictureBox)(((Label)sender).Tag);
			pic.BackColor = Color.LightSteelBlue;
			pic.BorderStyle = BorderStyle.FixedSingle;
			mHighlightedControl = pic;
		}
		/// <summary>
		/// De-highlights the highlighted control, if any.
		/// </summary>
		private void KillHighlight()
		{
			// Restores the palette look and the status bar.
			if (mHighlightedControl != null)
			{
				mHighlightedControl.BackColor = SystemColors.Control;
				mHighlightedControl.BorderStyle = BorderStyle.None;
				stpMain.Text = "Ready";
			}
		}
		#endregion

		#region Panel Management
		private void HideCurrentPanel()
		{
			if (mCurrentPanel != null)
				mCurrentPanel.Hide();
		}
		/// <summary>
		/// A click on the panel that is already shown does nothing. ApplyCurrPanelChanges runs
		/// before lblCurrView changes, because it picks the panel to apply from that label's text;
		/// changing the heading first would prompt for the new panel instead of the one being left.
		/// At construction there is no current panel and the heading is "Command Setup", which
		/// matches no apply case.
		/// </summary>
		private void ShowPanel(Panel panel, string label)
		{
			if (panel != mCurrentPanel)
			{
				ApplyCurrPanelChanges();
				panel.Show();
				lblCurrView.Text = label;
				HideCurrentPanel();
				mCurrentPanel = panel;
			}
		}
		/// <summary>
		/// Also wired to the label's Click, so the label and the picture both switch panels.
		/// </summary>
		private void picCmd_Click(object sender, EventArgs e)
		{
			ShowPanel(pnlCmd, lblCmd.Text);
		}
		private void picCmdSetup_Click(object sender, EventArgs e)
		{
			ShowPanel(pnlCmdSetup, lblCmdSetup.Text);
		}
		private void picFail_Click(object sender, EventArgs e)
		{
			ShowPanel(pnlFail, lblFail.Text);
		}
		private void picCleanup_Click(object sender, EventArgs e)
		{
			ShowPanel(pnlClean, lblCleanup.Text);
		}
		#endregion

		#region Setup panel events
		/// <summary>
		/// Gives the description column the rest of the width after the name column, minus 4 px.
		/// Example: a list 584 wide with a 160 name column gives a description column 420 wide.
		/// </summary>
		private void lvwParameters_Resize(object sender, EventArgs e)
		{
			// Resize the columns
			colDesc.Width = lvwParameters.Width - colName.Width - 4;
		}

		/// <summary>
		/// Keeps the three parameter buttons 33 px above the bottom edge and 80 px apart, counted
		/// from the right. Example: at 600 by 440, New goes to x 360, Edit to 440, Delete to 520,
		/// all at y 407, and the description box becomes 512 wide.
		/// </summary>
		private void pnlCmdSetup_Resize(object sender, EventArgs e)
		{
			// Resize the description textbox and buttons
			txtCmdDesc.Width = pnlCmdSetup.Width - 88;
			cmdNewParam.Top = pnlCmdSetup.Height - 33;
			cmdNewParam.Left = pnlCmdSetup.Width - 240;
			cmdEditParam.Top = pnlCmdSetup.Height - 33;
			cmdEditParam.Left = pnlCmdSetup.Width - 160;
			cmdDeleteParam.Top = pnlCmdSetup.Height - 33;
			cmdDeleteParam.Left = pnlCmdSetup.Width - 80;
		}

		/// <summary>
		/// Add stays at the left, Remove stays 112 px from the right, and the arrow buttons stay 32
		/// px from the right. Example: at the designer width 216, Remove lands at 104 and the
		/// arrows at 184, the same as their design positions.
		/// </summary>
		private void pnlCleanInst_Resize(object sender, EventArgs e)
		{
			cmdAddClean.Top = pnlCleanInst.Height - 33;
			cmdRemoveClean.Top = pnlCleanInst.Height - 33;
			cmdRemoveClean.Left = pnlCleanInst.Width - 112;
			cmdCleanupDown.Left = pnlCleanInst.Width - 32;
			cmdCleanupUp.Left = pnlCleanInst.Width - 32;
		}
		#endregion

		#region Cleanup panel events
		/// <summary>
		/// Stretches the group box to the panel width less the 8 px padding on each side.
		/// </summary>
		private void pnlCleanProps_Resize(object sender, EventArgs e)
		{
			// Resize the panel
			gbCleanup.Width = pnlCleanProps.Width - 16;
		}

		/// <summary>
		/// Keeps the display name box 8 px in from each side of the group box.
		/// </summary>
		private void gbCleanup_Resize(object sender, EventArgs e)
		{
			// Resize the label box
			txtCleanupDisplayName.Width = gbCleanup.Width - 16;
		}
		#endregion

		#region Command panel events
		/// <summary>
		/// Same layout rule as the cleanup instruction panel.
		/// </summary>
		private void pnlCmdInst_Resize(object sender, EventArgs e)
		{
			cmdAddCmd.Top = pnlCmdInst.Height - 33;
			cmdRemoveCmd.Top = pnlCmdInst.Height - 33;
			cmdRemoveCmd.Left = pnlCmdInst.Width - 112;
			cmdCmdDown.Left = pnlCmdInst.Width - 32;
			cmdCmdUp.Left = pnlCmdInst.Width - 32;
		}

		/// <summary>
		/// Also keeps Apply at the bottom right. Example: at 377 by 440 it goes to x 296, y 408,
		/// its design position.
		/// </summary>
		private void pnlCmdProps_Resize(object sender, EventArgs e)
		{
			// Resize the panel
			gbCmd.Width = pnlCmdProps.Width - 16;
			cmdApplyCmd.Top = pnlCmdProps.Height - 32;
			cmdApplyCmd.Left = pnlCmdProps.Width - 81;
		}

		private void gbCmd_Resize(object sender, EventArgs e)
		{
			// Resize the label box
			txtCmdDisplayName.Width = gbCmd.Width - 16;
		}
		#endregion

		#region Rollback panel events
		/// <summary>
		/// Same layout rule as the cleanup instruction panel.
		/// </summary>
		private void pnlFailInst_Resize(object sender, EventArgs e)
		{
			cmdAddFail.Top = pnlFailInst.Height - 33;
			cmdRemoveFail.Top = pnlFailInst.Height - 33;
			cmdRemoveFail.Left = pnlFailInst.Width - 112;
			cmdFailDown.Left = pnlFailInst.Width - 32;
			cmdFailUp.Left = pnlFailInst.Width - 32;
		}

		private void pnlFailProps_Resize(object sender, EventArgs e)
		{
			// Resize the panel
			gbFail.Width = pnlFailProps.Width - 16;
		}

		private void gbFail_Resize(object sender, EventArgs e)
		{
			// Resize the label box
			txtFailDisplayName.Width = gbFail.Width - 16;
		}
		#endregion
		
		private void pnlCmd_Resize(object sender, EventArgs e)
		{
		}
		
		/// <summary>
		/// Shows a modal dialog for editing the command and its parameters.
		/// </summary>
		/// <param name="cmd">The command being edited.</param>
		/// <returns>DialogResult.OK or DialogResult.Cancel</returns>
		public DialogResult ShowDialog(Sytarix.Data.Macros.MacroCmd cmd)
		{
			// Callers read MacroCommand afterward; it only changes if the user saves.
			this.MacroCommand = cmd;

			// Set the default values.
			txtCmdName.Text = cmd.Name;
			// Setting the name and description fires their TextChanged handlers, which retitle the
			// form and set CommandDirty; that is why CommandDirty is cleared again just before the
			// dialog opens.
			txtCmdDesc.Text = cmd.Description;
			foreach (Sytarix.Data.Macros.MacroParamDef paramDef in cmd.ParamDefs)
			{
				// Each row keeps its MacroParamDef in the item, and the second column shows the
				// description. SaveData reads the definitions back from these rows in their
				// displayed order.
				lvwParameters.Items.Add(new ParamDefListViewItem(paramDef)).SubItems.Add(paramDef.Description);
			}
			// Set the default build values (since its the first panel)
			foreach (Sytarix.Data.Instruction instruction in cmd.Instructions)
			{
				// The list holds the Instruction objects themselves and shows them by their string
				// form. SaveData collects the same objects back in list order.
				lstCmdInst.Items.Add(instruction);
			}
			foreach (Sytarix.Data.Instruction fail in cmd.RollbackInstructions)
			{
				lstFailInst.Items.Add(fail);
			}
			foreach (Sytarix.Data.Instruction clean in cmd.CleanupInstructions)
			{
				lstCleanInst.Items.Add(clean);
			}
			// Show the dialog
			CommandDirty = false;
			return base.ShowDialog();
		}
		/// <summary>
		/// Edits through a new ParamDef dialog given the current definition and the loaded
		/// libraries. Only on OK is the row's definition replaced and its two visible columns
		/// refreshed. Cancel leaves the row unchanged.
		/// </summary>
		private void cmdEditParam_Click(object sender, EventArgs e)
		{
			if (lvwParameters.SelectedItems.Count == 0)
				return;
			// Get the list view item
			ParamDefListViewItem item = (ParamDefListViewItem)lvwParameters.SelectedItems[0];
			ParamDef param = new ParamDef();
			if (DialogResult.OK == param.ShowDialog(item.ParamDef, mLibraries))
			{
				item.ParamDef = param.Param;
				item.Text = param.Param.Name;
				item.SubItems[1].Text = param.Param.Description;
				CommandDirty = true;
			}
		}
		/// <summary>
		/// Starts from an empty MacroParamDef. The row is added only if the dialog returns OK.
		/// </summary>
		private void cmdNewParam_Click(object sender, System.EventArgs e)
		{
			// Show the parameter definition window
			Sytarix.Data.Macros.MacroParamDef paramDef = new Sytarix.Data.Macros.MacroParamDef();
			ParamDef newParam = new ParamDef();
			if (DialogResult.OK == newParam.ShowDialog(paramDef, mLibraries))
			{
				lvwParameters.Items.Add(new ParamDefListViewItem(newParam.Param)).SubItems.Add(newParam.Param.Description);
				CommandDirty = true;
			}
		}
		/// <summary>
		/// The window title tracks the name as it is typed, for example "Command Editor [Copy]".
		/// </summary>
		private void txtCmdName_TextChanged(object sender, System.EventArgs e)
		{
			this.Text = "Command Editor [" + txtCmdName.Text + "]";
			CommandDirty = true;
		}
		/// <summary>
		/// Pending step edits on the visible panel are offered for applying first, so SaveData sees
		/// them in the list. Setting DialogResult closes the modal form.
		/// </summary>
		private void mnuCmdSaveClose_Click(object sender, System.EventArgs e)
		{
			ApplyCurrPanelChanges();
			this.MacroCommand = this.SaveData();
			this.DialogResult = DialogResult.OK;
		}
		/// <summary>
		/// The pending-edit prompt comes before the save question. Answering No to saving still
		/// closes the form, with Cancel, and the changes are dropped.
		/// </summary>
		private void mnuClose_Click(object sender, System.EventArgs e)
		{
			ApplyCurrPanelChanges();
			// If the data is dirty, ask them if they want to save
			if (CommandDirty == true)
			{
				if (MessageBox.Show("The command has been modified.  \r\nIf you close without saving, your changes will be lost.  \r\n\r\nWould you like to save your changes now?", "Save Changes?", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					this.MacroCommand = this.SaveData();
					this.DialogResult = DialogResult.OK;
				}
				else
				{
					this.DialogResult = DialogResult.Cancel;
				}
			}
			else
			{
				this.DialogResult = DialogResult.Cancel;
			}
		}
		private void AddInstruction_Click(object sender, System.EventArgs e)
		{
			// Selecting the new placeholder fires the list's SelectedIndexChanged. That prompts
			// for edits to the previous step and loads the placeholder into the editor.
			ListBox lstInst = ((ListBox)((Button)sender).Tag);
			lstInst.SelectedIndex = lstInst.Items.Add(new Sytarix.Data.Instruction("<New Instruction>"));
		}
		private void RemoveInstruction_Click(object sender, System.EventArgs e)
		{
			ListBox lstInst = ((ListBox)((Button)sender).Tag);
			// After removal the previous entry is selected, or the new first entry if the first
			// was removed. Example: removing index 2 of four selects index 1 of the three left;
			// removing index 0 selects the entry that moved up to 0.
			int indx = lstInst.SelectedIndex;
			if (indx >= 0)
			{
				// Deselecting first runs SelectedIndexChanged while the step is still at its index,
				// so an edit applied at the prompt goes to that step, which is then removed.
				lstInst.SelectedIndex = -1;
				lstInst.Items.RemoveAt(indx);
				CommandDirty = true;
				if (lstInst.Items.Count > 0)
				{
					if (indx == 0)
						lstInst.SelectedIndex = 0;
					else
					{
						indx--;
						if (indx < lstInst.Items.Count)
							lstInst.SelectedIndex = indx;
					}
				}
				else
				{
					lstInst.SelectedIndex = -1;
				}
			}
		}
		/// <summary>
		/// Runs in a fixed order. First it offers to apply edits to the step that mCleanupIndex
		/// still names, passing false so ApplyCleanup does not reset the selection and re-enter
		/// this handler. Then it rebuilds the editor from the newly selected step. Last, it records
		/// the new index and clears the dirty flags that the loading itself set.
		/// </summary>
		private void lstCleanInst_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ValidateDirtyMove(CleanupDirty || (mCleanupProps != null && mCleanupProps.Dirty), new ApplyHandler(ApplyCleanup), false);

			pgCleanup.SelectedObject = null;
			if (lstCleanInst.SelectedIndex != -1)
			{
				this.EnableRemoveButton((ListBox)sender, cmdRemoveClean);
				cmdCleanupUp.Enabled = true;
				cmdCleanupDown.Enabled = true;
				Sytarix.Data.Instruction selInst = (Sytarix.Data.Instruction)((ListBox)sender).SelectedItem;
				mCleanupProps.Instruction = new Sytarix.Data.Instruction();
				// Choosing the library fills the command combo, and choosing the command runs
				// cmbCleanupCmd_SelectedIndexChanged, which replaces mCleanupProps.Instruction.
				// The display name and IgnoreFail are copied afterward so they are not lost to
				// that replacement.
				SynchCombo(this.cmbCleanupLib, selInst.Library);
				SynchCombo(this.cmbCleanupCmd, selInst.Command);
				mCleanupProps.Instruction.DisplayName = selInst.DisplayName;
				mCleanupProps.Instruction.IgnoreFail = selInst.IgnoreFail;
				// Runs after the command is chosen, so it works on the parameter list that the
				// command handler just set.
				mCleanupProps.SynchronizeParamValues(selInst.Parameters);
				pgCleanup.SelectedObject = mCleanupProps;
				// Fires txtCleanupDisplayName_TextChanged, which marks the step dirty; the flags
				// are cleared at the end of this handler.
				txtCleanupDisplayName.Text = selInst.DisplayName;
				EnableCleanProperties(true);
			}
			else
			{
				cmdCleanupUp.Enabled = false;
				cmdCleanupDown.Enabled = false;
				EnableCleanProperties(false);
			}
			// Recorded only after loading, so the apply prompt above still targets the step that
			// was left.
			this.mCleanupIndex = lstCleanInst.SelectedIndex;
			// Both flags are cleared because the combo and text changes made while loading set
			// them, even though the user has edited nothing yet.
			CleanupDirty = false;
			mCleanupProps.Dirty = false;
		}
		/// <summary>
		/// Same flow as lstCleanInst_SelectedIndexChanged, with ApplyCmd, mCmdIndex and the Ignore
		/// Failure box.
		/// </summary>
		private void lstCmdInst_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ValidateDirtyMove(CmdDirty || (mCmdProps != null && mCmdProps.Dirty), new ApplyHandler(ApplyCmd), false);

			pgCmd.SelectedObject = null;
			if (lstCmdInst.SelectedIndex != -1)
			{
				this.EnableRemoveButton((ListBox)sender, cmdRemoveCmd);
				cmdCmdUp.Enabled = true;
				cmdCmdDown.Enabled = true;
				Sytarix.Data.Instruction selInst = (Sytarix.Data.Instruction)((ListBox)sender).SelectedItem;
				// A step without a command gets no Instruction built for it below, so it starts from
				// an empty one, not from the one last loaded or applied.
				mCmdProps.Instruction = new Sytarix.Data.Instruction();
				SynchCombo(this.cmbCmdLib, selInst.Library);
				SynchCombo(this.cmbCmdCmd, selInst.Command);
				mCmdProps.Instruction.DisplayName = selInst.DisplayName;
				mCmdProps.Instruction.IgnoreFail = selInst.IgnoreFail;
				mCmdProps.SynchronizeParamValues(selInst.Parameters);
				pgCmd.SelectedObject = mCmdProps;
				txtCmdDisplayName.Text = selInst.DisplayName;
				// Fires chkCmdIgnoreFail_CheckedChanged only if the value differs; any dirty mark
				// it makes is cleared below.
				chkCmdIgnoreFail.Checked = selInst.IgnoreFail;
				EnableCmdProperties(true);
			}
			else
			{
				cmdCmdUp.Enabled = false;
				cmdCmdDown.Enabled = false;
				EnableCmdProperties(false);
			}
			this.mCmdIndex = lstCmdInst.SelectedIndex;
			CmdDirty = false;
			mCmdProps.Dirty = false;
		}
		/// <summary>
		/// Same flow as lstCleanInst_SelectedIndexChanged, with ApplyFail and mFailIndex.
		/// </summary>
		private void lstFailInst_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ValidateDirtyMove(FailDirty || (mFailProps != null && mFailProps.Dirty), new ApplyHandler(ApplyFail), false);

			pgFail.SelectedObject = null;
			if (lstFailInst.SelectedIndex != -1)
			{
				this.EnableRemoveButton((ListBox)sender, cmdRemoveFail);
				cmdFailUp.Enabled = true;
				cmdFailDown.Enabled = true;
				Sytarix.Data.Instruction selInst = (Sytarix.Data.Instruction)((ListBox)sender).SelectedItem;
				mFailProps.Instruction = new Sytarix.Data.Instruction();
				SynchCombo(this.cmbFailLib, selInst.Library);
				SynchCombo(this.cmbFailCmd, selInst.Command);
				mFailProps.Instruction.DisplayName = selInst.DisplayName;
				mFailProps.Instruction.IgnoreFail = selInst.IgnoreFail;
				mFailProps.SynchronizeParamValues(selInst.Parameters);
				pgFail.SelectedObject = mFailProps;
				txtFailDisplayName.Text = selInst.DisplayName;
				EnableFailProperties(true);
			}
			else
			{
				cmdFailUp.Enabled = false;
				cmdFailDown.Enabled = false;
				EnableFailProperties(false);
			}
			this.mFailIndex = lstFailInst.SelectedIndex;
			FailDirty = false;
			mFailProps.Dirty = false;
		}

		#region Helper functions
		/// <summary>
		/// Owner-draws each entry from its string form. Once a combo has dropped down, its Tag is
		/// true, and each drawn entry writes its NamedComboBoxItem description to the status bar,
		/// so the bar follows the entry being drawn under the pointer.
		/// </summary>
		private void ComboBox_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			if (e.Index >= 0)
			{
				ComboBox combo = (ComboBox)sender;
				e.DrawBackground();
				Brush brush = new SolidBrush(e.ForeColor);
				e.Graphics.DrawString(combo.Items[e.Index].ToString(),
					e.Font, brush, e.Bounds, StringFormat.GenericDefault); 
				brush.Dispose();
				e.DrawFocusRectangle();
				if (combo.Tag != null && (bool)combo.Tag == true)
				{
					NamedComboBoxItem nc = (NamedComboBoxItem)combo.Items[e.Index];
					stpMain.Text = nc.Description;
				}
			}
		}
		/// <summary>
		/// Event handler for combo boxes that notes that they are expanded (to display a description in the status bar).
		/// </summary>
		private void Combo_DropDown(object sender, System.EventArgs e)
		{
			((ComboBox)sender).Tag = true;
		}
		/// <summary>
		/// The flag lets the same apply methods serve the Apply buttons and panel switches, which
		/// pass true, and the selection-change prompt, which passes false because the selection has
		/// already moved.
		/// </summary>
		private delegate void ApplyHandler(bool setSelectedItem);
		private void ValidateDirtyMove(bool flag, ApplyHandler handler, bool setSelected)
		{
			ValidateDirtyMove(flag, handler, setSelected, "Apply changes made to the instruction?");
		}
		/// <summary>
		/// With the flag false no prompt is shown. Answering No leaves the edits unapplied, and the
		/// caller's reload then discards them.
		/// </summary>
		private void ValidateDirtyMove(bool flag, ApplyHandler handler, bool setSelected, string msg)
		{
			if (flag && MessageBox.Show(msg, "Save Changes", 
				MessageBoxButtons.YesNo) == DialogResult.Yes)
				handler(setSelected);
		}
		private void SynchCombo(ComboBox cbo, string name)
		{
			// Clearing first means a name that is not in the list leaves the combo empty instead
			// of keeping the previous step's choice. Setting -1 on a library combo also runs its
			// handler, which marks the step dirty and empties the command list.
			cbo.SelectedIndex = -1;
			foreach (NamedComboBoxItem item in cbo.Items)
			{
				// Exact, case-sensitive name match, and the first match wins.
				if(item.Name == name)
				{
					cbo.SelectedItem = item;
					break;
				}
			}
		}
		private void EnableCleanProperties(bool enable)
		{
			gbCleanup.Enabled = enable;
			pgCleanup.Enabled = enable;
		}
		/// <summary>
		/// Refresh redraws the grid, so it shows the parameters just loaded or disabled.
		/// </summary>
		private void EnableCmdProperties(bool enable)
		{
			gbCmd.Enabled = enable;
			pgCmd.Enabled = enable;
			pgCmd.Refresh();
		}
		private void EnableFailProperties(bool enable)
		{
			gbFail.Enabled = enable;
			pgFail.Enabled = enable;
		}
		/// <summary>
		/// Called only from the selection handlers when something is selected, so in practice it
		/// enables the button.
		/// </summary>
		private void EnableRemoveButton(ListBox lst, Button remove)
		{
			if (lst.SelectedIndex != -1)
				remove.Enabled = true;
			else
				remove.Enabled = false;
		}
		/// <summary>
		/// Repackages the data into a MacroCmd object.  Called when saving.
		/// </summary>
		/// <returns>A new MacroCmd object, packaged from all data in the UI.</returns>
		private Sytarix.Data.Macros.MacroCmd SaveData()
		{
			// Create new instances of our objects
			Sytarix.Data.Macros.MacroCmd cmd = new Sytarix.Data.Macros.MacroCmd();
			// A new MacroCmd is built from the controls' current state rather than by changing the
			// one passed in, and each list is read in its displayed order.
			cmd.Name = txtCmdName.Text;
			cmd.Description = txtCmdDesc.Text;

			// Add the params
			foreach (ParamDefListViewItem lvi in lvwParameters.Items)
			{
				cmd.ParamDefs.Add(lvi.ParamDef);
			}

			// Add the instructions
			foreach (Sytarix.Data.Instruction instruction in lstCmdInst.Items)
			{
				cmd.Instructions.Add(instruction);
			}
			foreach (Sytarix.Data.Instruction fail in lstFailInst.Items)
			{
				cmd.RollbackInstructions.Add(fail);
			}
			foreach (Sytarix.Data.Instruction cleanup in lstCleanInst.Items)
			{
				cmd.CleanupInstructions.Add(cleanup);
			}

			// Return the command
			return cmd;
		}
		/// <summary>
		/// Reads SytarixLibraries.xml in the application base directory. Each library node whose
		/// enabled attribute equals "true", in any letter case, and whose file exists is loaded:
		/// .vmf and .xml files as macro library documents, anything else as an assembly. A failed
		/// load sets that node's enabled attribute to "false", and the file is written back at the
		/// end, so the library stays off in later editors. Missing files are skipped without being
		/// disabled.
		/// </summary>
		private void LoadLibraries()
		{
			// Clear out the existing libraries
			mLibraries.Clear();
			cmbCmdLib.Items.Clear();
			cmbFailLib.Items.Clear();
			cmbCleanupLib.Items.Clear();

			// Open the sytarix library document
			string appPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
			string szSytarixLibs = appPath + "SytarixLibraries.xml";
			XmlDocument doc = new XmlDocument();
			// With no resolver, external DTDs and entities named in the document are not fetched.
			doc.XmlResolver = null;
			doc.Load(szSytarixLibs);
			XmlNode root = doc.SelectSingleNode("libraries");
			foreach (XmlNode node in root.SelectNodes("library"))
			{
				if (node.Attributes["enabled"] != null && node.Attributes["enabled"].Value.ToLower() == "true")
				{
					string szFilename = node.Attributes["filename"].Value;
					// A name without a colon is treated as relative and appended directly to the
					// application base. Example: "libs\\x.dll" becomes the base path followed by
					// "libs\\x.dll".
					if (szFilename.IndexOf(":") == -1)
						szFilename = appPath + szFilename;
					if (File.Exists(szFilename))
					{
						// EndsWith here is case-sensitive, so a name ending in ".XML" takes the
						// assembly branch.
						if (szFilename.EndsWith(".vmf") || szFilename.EndsWith(".xml"))
						{
							// It's a macro library
							try
							{
								XmlDocument xml = new XmlDocument();
								xml.XmlResolver = null;
								xml.Load(szFilename);
								// A document without a "library" root element adds nothing and is
								// not disabled.
								XmlNode root2 = xml.SelectSingleNode("library");
								if (root2 != null)
								{
									Sytarix.Interface._LibraryDef libdef = new Sytarix.Macro.LibraryDef(root2);
									if (libdef != null)
									{
										mLibraries.Add(new LibraryItem(libdef, szFilename));
									}
								}
							}
							catch (Exception e1)
							{
								// Only the in-memory document changes here; doc.Save below makes
								// it stick.
								node.Attributes["enabled"].Value = "false";
								MessageBox.Show("Could not load macro library: " + szFilename + "\r\n\r\n" + e1.Message,
									"Library Not Loaded");
							}
						}
						else
						{
							// Try to load it as a .NET assembly
							try
							{
								Assembly a = Assembly.LoadFrom(szFilename);
								Type[] types = a.GetExportedTypes();
								// One assembly can add several entries: every exported type that
								// can be created and implements _LibraryDef becomes its own
								// LibraryItem.
								foreach (Type t in types)
								{
									if (!Sytarix.Interface._LibraryDef.CanCreate(t, typeof(Sytarix.Interface._LibraryDef)))
										continue;
									Sytarix.Interface._LibraryDef libdef = (a.CreateInstance(t.FullName)) as Sytarix.Interface._LibraryDef;
									if (libdef != null)
									{
										mLibraries.Add(new LibraryItem(libdef, szFilename));
									}
								}
							}
							catch (Exception e1)
							{
								node.Attributes["enabled"].Value = "false";
								MessageBox.Show("Could not load library: " + szFilename + "\r\n\r\n" + e1.Message,
									"Library Not Loaded");
							}
						}
					}
				}
			}
			// Written back even when no library failed.
			doc.Save(szSytarixLibs);

			// Load the libraries into the combos
			cmbCmdLib.Items.AddRange((LibraryItem[])mLibraries.ToArray(typeof(LibraryItem)));
			cmbFailLib.Items.AddRange((LibraryItem[])mLibraries.ToArray(typeof(LibraryItem)));
			cmbCleanupLib.Items.AddRange((LibraryItem[])mLibraries.ToArray(typeof(LibraryItem)));
		}
		private void ShowCommands(LibraryItem lib, ComboBox cbo)
		{
			// With no library there is no command: deselecting first lets the command's handler
			// clear the parameters before the list is emptied.
			if (lib == null)
				cbo.SelectedIndex = -1;
			cbo.Items.Clear();
			if (lib != null)
			{
				// The command combo lists the chosen library's commands.
				cbo.Items.AddRange(lib.Commands);
			}
		}
		private void MoveDownList(ListBox lst)
		{
			if (lst.SelectedIndex < lst.Items.Count - 1)
			{
				int indx = lst.SelectedIndex;
				// Deselecting first runs SelectedIndexChanged while the item is still at its old
				// index and the saved index still matches, so the apply prompt writes to the right
				// slot, and the item is taken after it. Example: moving index 1 of four down removes
				// it, inserts it at 2 and selects 2, which loads it into the editor again.
				lst.SelectedIndex = -1;
				object o = lst.Items[indx];
				lst.Items.RemoveAt(indx);
				lst.Items.Insert(indx + 1, o);
				lst.SelectedIndex = indx + 1;
				CommandDirty = true;
			}
		}
		/// <summary>
		/// The first entry cannot move up. Example: moving index 2 up removes it, inserts it at 1
		/// and selects 1; the deselect step works as in MoveDownList.
		/// </summary>
		private void MoveUpList(ListBox lst)
		{
			if (lst.SelectedIndex > 0)
			{
				int indx = lst.SelectedIndex;
				lst.SelectedIndex = -1;
				object o = lst.Items[indx];
				lst.Items.RemoveAt(indx);
				lst.Items.Insert(indx - 1, o);
				lst.SelectedIndex = indx - 1;
				CommandDirty = true;
			}
		}
		#endregion

		#region Command command events
		/// <summary>
		/// Switching the library refills the command combo and marks the step dirty; the step's
		/// Instruction is rebuilt only when a command is picked.
		/// </summary>
		private void cmbCmdLib_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cmbCmdLib.SelectedIndex != -1)
			{
				// Have to do both, because the ComboBox has its own StatusBar on mouse-over, but its value needs to be set when the selection is made.
				ShowCommands((LibraryItem)cmbCmdLib.SelectedItem, this.cmbCmdCmd);
				stpMain.Text = "Ready";
			}
			else
				ShowCommands(null, this.cmbCmdCmd);
			CmdDirty = true;
		}
		private void cmbCleanupLib_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cmbCleanupLib.SelectedIndex != -1)
			{
				ShowCommands((LibraryItem)cmbCleanupLib.SelectedItem, this.cmbCleanupCmd);
				stpMain.Text = "Ready";
			}
			else
				ShowCommands(null, this.cmbCleanupCmd);
			CleanupDirty = true;
		}
		private void cmbFailLib_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cmbFailLib.SelectedIndex != -1)
			{
				ShowCommands((LibraryItem)cmbFailLib.SelectedItem, this.cmbFailCmd);
				stpMain.Text = "Ready";
			}
			else
				ShowCommands(null, this.cmbFailCmd);
			FailDirty = true;
		}
		/// <summary>
		/// Picking a command sets the grid's parameters from the command's definitions and then
		/// builds a new Instruction from the current display name, the selected library's name, the
		/// command's name, the Ignore Failure box and those definitions. Clearing the command
		/// empties the parameters and disables the grid. Either way the step becomes dirty.
		/// </summary>
		private void cmbCmdCmd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cmbCmdCmd.SelectedIndex != -1)
			{
				string sLib = ((NamedComboBoxItem)cmbCmdLib.SelectedItem).Name;
				Sytarix.Interface.ICommand sCmd = ((CommandItem)cmbCmdCmd.SelectedItem).Command;
				bool ignoreFail = chkCmdIgnoreFail.Checked;
				mCmdProps.SetParamList(sCmd.ParameterDefs);
				mCmdProps.Instruction = new Sytarix.Data.Instruction(txtCmdDisplayName.Text, sLib, sCmd.Name, ignoreFail, sCmd.ParameterDefs);
				pgCmd.SelectedObject = mCmdProps;
				pgCmd.Refresh();
				pgCmd.Enabled = true;
			}
			else
			{
				mCmdProps.ParamList.Clear();
				pgCmd.SelectedObject = null;
				pgCmd.Refresh();
				pgCmd.Enabled = false;
			}
			CmdDirty = true;
		}
		/// <summary>
		/// Same as the command panel, except that the fourth constructor argument, which that panel
		/// takes from the Ignore Failure box, is always true here.
		/// </summary>
		private void cmbCleanupCmd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cmbCleanupCmd.SelectedIndex != -1)
			{
				string sLib = ((NamedComboBoxItem)cmbCleanupLib.SelectedItem).Name;
				Sytarix.Interface.ICommand sCmd = ((CommandItem)cmbCleanupCmd.SelectedItem).Command;
				mCleanupProps.SetParamList(sCmd.ParameterDefs);
				mCleanupProps.Instruction = new Sytarix.Data.Instruction(txtCleanupDisplayName.Text, sLib, sCmd.Name, true, sCmd.ParameterDefs);
				pgCleanup.SelectedObject = mCleanupProps;
				pgCleanup.Refresh();
				pgCleanup.Enabled = true;
			}
			else
			{
				mCleanupProps.ParamList.Clear();
				pgCleanup.SelectedObject = null;
				pgCleanup.Refresh();
				pgCleanup.Enabled = false;
			}
			CleanupDirty = true;
		}
		/// <summary>
		/// Same as cmbCleanupCmd_SelectedIndexChanged, for the rollback panel.
		/// </summary>
		private void cmbFailCmd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cmbFailCmd.SelectedIndex != -1)
			{
				string sLib = ((NamedComboBoxItem)cmbFailLib.SelectedItem).Name;
				Sytarix.Interface.ICommand sCmd = ((CommandItem)cmbFailCmd.SelectedItem).Command;
				mFailProps.SetParamList(sCmd.ParameterDefs);
				mFailProps.Instruction = new Sytarix.Data.Instruction(txtFailDisplayName.Text, sLib, sCmd.Name, true, sCmd.ParameterDefs);
				pgFail.SelectedObject = mFailProps;
				pgFail.Refresh();
				pgFail.Enabled = true;
			}
			else
			{
				mFailProps.ParamList.Clear();
				pgFail.SelectedObject = null;
				pgFail.Refresh();
				pgFail.Enabled = false;
			}
			FailDirty = true;
		}
		/// <summary>
		/// Passes true, so the entry is reselected and reloaded after it is stored.
		/// </summary>
		private void cmdApplyCmd_Click(object sender, System.EventArgs e)
		{
			ApplyCmd(true);
		}
		/// <summary>
		/// Writes straight into the Instruction being built, so Apply stores the new name without
		/// reading the text box.
		/// </summary>
		private void txtCmdDisplayName_TextChanged(object sender, System.EventArgs e)
		{
			mCmdProps.Instruction.DisplayName = txtCmdDisplayName.Text;
			CmdDirty = true;
		}
		private void chkCmdIgnoreFail_CheckedChanged(object sender, System.EventArgs e)
		{
			mCmdProps.Instruction.IgnoreFail = chkCmdIgnoreFail.Checked;
			CmdDirty = true;
		}
		/// <summary>
		/// Clears any description left in the status bar by the drop-down drawing.
		/// </summary>
		private void Combo_Leave(object sender, System.EventArgs e)
		{
			stpMain.Text = "Ready";
		}
		private void txtCmdDesc_TextChanged(object sender, System.EventArgs e)
		{
			CommandDirty = true;
		}
		#endregion

		#region Cleanup command events
		private void txtCleanupDisplayName_TextChanged(object sender, System.EventArgs e)
		{
			mCleanupProps.Instruction.DisplayName = txtCleanupDisplayName.Text;
			CleanupDirty = true;
		}
		private void txtFailDisplayName_TextChanged(object sender, System.EventArgs e)
		{
			mFailProps.Instruction.DisplayName = txtFailDisplayName.Text;
			FailDirty = true;
		}
		#endregion

		#region Apply Comands
		private void cmdApplyCleanup_Click(object sender, System.EventArgs e)
		{
			ApplyCleanup(true);
		}
		private void ApplyCmd(bool setSelectedItem)
		{
			// The dirty flags are cleared before the list changes, so the SelectedIndexChanged
			// calls that the reselect triggers find nothing dirty and do not prompt again.
			CmdDirty = false;
			mCmdProps.Dirty = false;
			int indx = this.mCmdIndex;

			// Replacing the entry makes the list show the new instruction's text. It is replaced in
			// place, so a selection that has already moved on to another entry stays on it; when
			// the entry is selected again here, a copy of it is loaded into the editor.
			// mCmdIndex has to be a valid index here; -1 throws.
			if (setSelectedItem)
				this.lstCmdInst.SelectedIndex = -1;
			// The list receives the very Instruction held by mCmdProps.
			this.lstCmdInst.Items[indx] = mCmdProps.Instruction;
			if (setSelectedItem)
				this.lstCmdInst.SelectedIndex = indx;
			// Applying a step counts as a change to the command for the Close prompt.
			CommandDirty = true;
		}
		/// <summary>
		/// Same steps as ApplyCmd, for the cleanup list and mCleanupIndex.
		/// </summary>
		private void ApplyCleanup(bool setSelectedItem)
		{
			CleanupDirty = false;
			mCleanupProps.Dirty = false;
			int indx = this.mCleanupIndex;

			if (setSelectedItem)
				this.lstCleanInst.SelectedIndex = -1;
			this.lstCleanInst.Items[indx] = mCleanupProps.Instruction;
			if (setSelectedItem)
				this.lstCleanInst.SelectedIndex = indx;
			CommandDirty = true;
		}
		/// <summary>
		/// Same steps as ApplyCmd, for the rollback list and mFailIndex.
		/// </summary>
		private void ApplyFail(bool setSelectedItem)
		{
			FailDirty = false;
			mFailProps.Dirty = false;
			int indx = this.mFailIndex;

			if (setSelectedItem)
				this.lstFailInst.SelectedIndex = -1;
			this.lstFailInst.Items[indx] = mFailProps.Instruction;
			if (setSelectedItem)
				this.lstFailInst.SelectedIndex = indx;
			CommandDirty = true;
		}
		/// <summary>
		/// Picks the panel from the heading text that ShowPanel copied from the palette labels, so
		/// these cases must match those labels' Text. "Command Setup" matches nothing, because its
		/// edits go straight into controls that SaveData reads.
		/// </summary>
		private void ApplyCurrPanelChanges()
		{
			// Apply any changes for the currently visible panel.
			switch (lblCurrView.Text)
			{
				case "Command Instructions":
					ValidateDirtyMove(CmdDirty || (mCmdProps != null && mCmdProps.Dirty), new ApplyHandler(ApplyCmd), true);
					break;
				case "Rollback Instructions":
					ValidateDirtyMove(FailDirty || (mFailProps != null && mFailProps.Dirty), new ApplyHandler(ApplyFail), true);
					break;
				case "Cleanup Instructions":
					ValidateDirtyMove(CleanupDirty || (mCleanupProps != null && mCleanupProps.Dirty), new ApplyHandler(ApplyCleanup), true);
					break;
			}
		}
		private void cmdApplyFail_Click(object sender, System.EventArgs e)
		{
			ApplyFail(true);
		}
		#endregion

		#region Parameter Management
		/// <summary>
		/// Deletes the selected param from the lvwParameters control.
		/// </summary>
		private void cmdDeleteParam_Click(object sender, System.EventArgs e)
		{
			// MultiSelect is off, so the first selected row is the only one.
			if (lvwParameters.SelectedItems.Count == 0)
				return;
			if (MessageBox.Show("Are you sure you want to delete " + lvwParameters.SelectedItems[0].Text + "?",
				"Delete Parameter", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				lvwParameters.Items.RemoveAt(lvwParameters.SelectedIndices[0]);
				CommandDirty = true;
			}
		}
		#endregion

		#region List management
		private void cmdCleanupUp_Click(object sender, System.EventArgs e)
		{
			MoveUpList(this.lstCleanInst);
		}
		private void cmdCleanupDown_Click(object sender, System.EventArgs e)
		{
			MoveDownList(this.lstCleanInst);
		}
		private void cmdFailUp_Click(object sender, System.EventArgs e)
		{
			MoveUpList(this.lstFailInst);
		}
		private void cmdFailDown_Click(object sender, System.EventArgs e)
		{
			MoveDownList(this.lstFailInst);
		}
		private void cmdCmdDown_Click(object sender, System.EventArgs e)
		{
			MoveDownList(this.lstCmdInst);
		}
		/// <summary>
		/// A parameter row that carries its MacroParamDef. The row text starts as the definition's
		/// name, and cmdEditParam updates the text and the definition together.
		/// </summary>
		private class ParamDefListViewItem : ListViewItem
		{
			public Sytarix.Data.Macros.MacroParamDef ParamDef = null;

			public ParamDefListViewItem(Sytarix.Data.Macros.MacroParamDef paramDef) : base(paramDef.Name)
			{
				ParamDef = paramDef;
			}
		}

		#endregion

		/// <summary>
		/// Same as the other up buttons, for the command instruction list.
		/// </summary>
		private void cmdCmdUp_Click(object sender, System.EventArgs e)
		{
			MoveUpList(this.lstCmdInst);
		}

	}
}
