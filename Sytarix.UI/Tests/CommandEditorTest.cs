using System;
using System.Collections;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using Sytarix.Data;
using Sytarix.Data.Macros;
using Sytarix.Tests;
using Sytarix.UI.MacroEditor;

namespace Sytarix.UI.Tests
{
	/// <summary>
	/// Works the Command Editor as a user does, under a display: the dialog is shown for a command
	/// with the steps A, B and C, its controls and handlers are used, every prompt it shows is
	/// answered Yes, and it is closed with Save and Close or Close.
	/// </summary>
	[TestFixture]
	public class CommandEditorTest
	{
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		private Command mEditor;
		private System.Windows.Forms.Timer mAnswer = new System.Windows.Forms.Timer();
		private Exception mError;
		private int mCommandsOffered;
		private int mParametersShown;

		[TestFixtureSetUp]
		public void ListTheExtraLibrary()
		{
			TestLibrary.Compile();
			TestLibrary.Enable("Extra.dll");
			mAnswer.Interval = 50;
			mAnswer.Tick += new EventHandler(AnswerYes);
			Application.ThreadException += new ThreadExceptionEventHandler(Failed);
		}

		/// <summary>
		/// An error in the editor's handlers ends the dialog, and the test fails with it.
		/// </summary>
		private void Failed(object sender, ThreadExceptionEventArgs e)
		{
			mError = e.Exception;
			mEditor.DialogResult = DialogResult.Abort;
		}

		private void AnswerYes(object sender, EventArgs e)
		{
			foreach (Form form in Application.OpenForms)
			{
				if (!(form is Command))
				{
					form.DialogResult = DialogResult.Yes;
					return;
				}
			}
		}

		private object Control(string name)
		{
			return typeof(Command).GetField(name, Private).GetValue(mEditor);
		}

		private void Click(string handler, string button)
		{
			typeof(Command).GetMethod(handler, Private).Invoke(mEditor, new object[] { button == null ? null : Control(button), EventArgs.Empty });
		}

		private void Select(int step)
		{
			((ListBox)Control("lstCmdInst")).SelectedIndex = step;
		}

		private void Rename(string name)
		{
			((TextBox)Control("txtCmdDisplayName")).Text = name;
		}

		/// <summary>
		/// Shows the editor, which runs the actions once it is up; gives the step names of the
		/// command it hands back, or null when it was cancelled.
		/// </summary>
		private string Edit(EventHandler actions)
		{
			MacroCmd cmd = new MacroCmd();
			cmd.Name = "Cmd";
			foreach (string name in new string[] { "A", "B", "C" })
				cmd.Instructions.Add(new Instruction(name, "Core", "WriteToLog", false, new ArrayList()));
			mError = null;
			mAnswer.Start();
			mEditor = new Command();
			mEditor.Shown += actions;
			DialogResult result = mEditor.ShowDialog(cmd);
			mAnswer.Stop();
			mEditor.Dispose();
			if (mError != null)
				Assert.Fail(mError.ToString());
			if (result != DialogResult.OK)
				return null;
			string names = "";
			foreach (Instruction step in mEditor.MacroCommand.Instructions)
				names += step.DisplayName + ",";
			return names;
		}

		private void MoveAThenClose(object sender, EventArgs e)
		{
			Select(0);
			Click("cmdCmdDown_Click", "cmdCmdDown");
			Click("mnuClose_Click", null);
		}

		private void RemoveCThenClose(object sender, EventArgs e)
		{
			Select(2);
			Click("RemoveInstruction_Click", "cmdRemoveCmd");
			Click("mnuClose_Click", null);
		}

		[Test]
		public void MovedOrRemovedStepIsSavedOnClose()
		{
			Assert.AreEqual("B,A,C,", Edit(new EventHandler(MoveAThenClose)));
			Assert.AreEqual("A,B,", Edit(new EventHandler(RemoveCThenClose)));
		}

		/// <summary>
		/// Each edit is applied at the prompt that leaving the step brings up: by picking a later
		/// step, by moving the step, and by adding a step.
		/// </summary>
		private void EditThreeWays(object sender, EventArgs e)
		{
			Select(0);
			Rename("A1");
			Select(2);
			Rename("C1");
			Click("cmdCmdUp_Click", "cmdCmdUp");
			Select(0);
			Rename("A2");
			Click("AddInstruction_Click", "cmdAddCmd");
			Click("mnuCmdSaveClose_Click", null);
		}

		[Test]
		public void EditAppliedAtThePromptStaysOnItsStep()
		{
			Assert.AreEqual("A2,C1,B,<New Instruction>,", Edit(new EventHandler(EditThreeWays)));
		}

		private void AddAStepWithoutLibrary(object sender, EventArgs e)
		{
			Select(0);
			Click("AddInstruction_Click", "cmdAddCmd");
			mCommandsOffered = ((ComboBox)Control("cmbCmdCmd")).Items.Count;
			mParametersShown = ((ParamPropertiesList)Control("mCmdProps")).ParamList.Count;
			Click("mnuCmdSaveClose_Click", null);
		}

		[Test]
		public void StepWithoutLibraryOffersNoCommands()
		{
			Edit(new EventHandler(AddAStepWithoutLibrary));
			Assert.AreEqual(0, mCommandsOffered, "commands of the step before offered");
			Assert.AreEqual(0, mParametersShown, "parameters of the step before shown");
		}

		/// <summary>
		/// Extra.dll exports an interface, an abstract command and a class without a parameterless
		/// constructor beside its command.
		/// </summary>
		[Test]
		public void LibraryListsOnlyTheCommandsItCanCreate()
		{
			mAnswer.Start();
			mEditor = new Command();
			mAnswer.Stop();
			foreach (LibraryItem library in ((ComboBox)Control("cmbCmdLib")).Items)
			{
				if (library.Name == "Extra")
				{
					Assert.AreEqual(1, library.Commands.Length);
					Assert.AreEqual("Hello", library.Commands[0].Name);
					mEditor.Dispose();
					return;
				}
			}
			Assert.Fail("the Extra library is not listed");
		}
	}
}
