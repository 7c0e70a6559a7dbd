/*
 * Exercises ParamPropertiesList as a property grid sees it through TypeDescriptor, where each
 * parameter definition becomes one descriptor whose category, description, editor, converter and
 * type follow that definition. Dirty records each dirty notice, while the small Editor and Context
 * classes let the custom editor and the choice converter run without a grid. The last test saves
 * and reopens a macro library to check that choices and custom editor settings survive the file.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;
using Sytarix.Data.Macros;
using Sytarix.Interface;
using Sytarix.Interface.UI;

namespace Sytarix.UI.Tests
{
	[TestFixture]
	public class ParamPropertiesTest
	{
		/// <summary>
		/// Always accepts and returns "picked", so a test can tell the editor's result from the old
		/// value it is handed.
		/// </summary>
		private class Editor : ICustomEditor
		{
			public DialogResult Display() { return DialogResult.OK; }
			public object GetResult() { return "picked"; }
		}

		/// <summary>
		/// What a property grid hands a converter: the selected object and the property.
		/// </summary>
		private class Context : ITypeDescriptorContext
		{
			private object mInstance;
			private PropertyDescriptor mProperty;
			public Context(object instance, PropertyDescriptor property) { mInstance = instance; mProperty = property; }
			public IContainer Container { get { return null; } }
			public object Instance { get { return mInstance; } }
			public PropertyDescriptor PropertyDescriptor { get { return mProperty; } }
			public bool OnComponentChanging() { return true; }
			public void OnComponentChanged() { }
			public object GetService(Type serviceType) { return null; }
		}

		private ArrayList mDirtyCalls = new ArrayList();
		private Editor mEditor = new Editor();

		private void Dirty(bool dirty)
		{
			mDirtyCalls.Add(dirty);
		}

		/// <summary>
		/// Builds a list with one definition of each of five kinds; Text has no category of its
		/// own, so the Command set on the instruction is what its category should show.
		/// </summary>
		private ParamPropertiesList List()
		{
			ParamPropertiesList list = new ParamPropertiesList(new DirtyCallback(Dirty));
			list.SetParamList(new ParamDef[] {
				new FileParamDef("File", "a file", "", "Files"),
				new TextParamDef("Text", "some text"),
				new DateTimeParamDef("When", "a time", "01/02/2003 04:05"),
				new ChoiceParamDef("Target", "a choice", "Library", "", new string[] { "Library", "Module" }),
				new CustomParamDef("Custom", "custom", "", mEditor) });
			list.Instruction.Command = "Cmd";
			return list;
		}

		[Test]
		public void OneDescriptorPerDefinitionWithCategoryDescriptionAndEditor()
		{
			ParamPropertiesList list = List();
			PropertyDescriptorCollection props = TypeDescriptor.GetProperties(list);

			Assert.AreEqual(5, props.Count);
			Assert.AreEqual("Files", props["File"].Category);
			// Text gets no category argument, so the expected category is the instruction's
			// command "Cmd", while File keeps its own "Files".
			Assert.AreEqual("Cmd", props["Text"].Category);
			Assert.AreEqual("some text", props["Text"].Description);
			Assert.IsInstanceOfType(typeof(FileLocationEditor), props["File"].GetEditor(typeof(UITypeEditor)));
			Assert.IsInstanceOfType(typeof(CustomParamEditor), props["Custom"].GetEditor(typeof(UITypeEditor)));
			// The stored When value is a string, yet the descriptor's type is DateTime.
			Assert.AreEqual(typeof(DateTime), props["When"].PropertyType);
		}

		[Test]
		public void ChoiceDropsDownTheDefinitionsChoices()
		{
			ParamPropertiesList list = List();
			PropertyDescriptor target = TypeDescriptor.GetProperties(list)["Target"];

			TypeConverter converter = target.Converter;
			// The converter finds the choices through the context, so a Context holding the list
			// and the descriptor goes to both calls; the values come back in definition order.
			Assert.IsTrue(converter.GetStandardValuesSupported(new Context(list, target)));
			Assert.AreEqual(new string[] { "Library", "Module" },
				new ArrayList(converter.GetStandardValues(new Context(list, target))).ToArray(typeof(string)));
		}

		[Test]
		public void CustomEditorIsLookedUpByParameterName()
		{
			ParamPropertiesList list = List();
			PropertyDescriptor custom = TypeDescriptor.GetProperties(list)["Custom"];

			// Only the CustomParamDef parameter has an editor, and Text gives null; EditValue
			// returns the editor's "picked" in place of "old".
			Assert.AreSame(mEditor, list.GetCustomParamEditor("Custom"));
			Assert.IsNull(list.GetCustomParamEditor("Text"));
			Assert.AreEqual("picked", new CustomParamEditor().EditValue(new Context(list, custom), null, "old"));
		}

		[Test]
		public void DateTimeValueIsSetThroughTheConverterAndMarksDirty()
		{
			ParamPropertiesList list = List();
			PropertyDescriptor when = TypeDescriptor.GetProperties(list)["When"];
			// Setting 6 May 2004 07:08 stores "05/06/2004 07:08", month first like the When
			// default, and reading converts it back; one set gives one true notice.
			when.SetValue(list, new DateTime(2004, 5, 6, 7, 8, 0));

			Assert.AreEqual("05/06/2004 07:08", list.Instruction.Parameters["When"]);
			Assert.AreEqual(new DateTime(2004, 5, 6, 7, 8, 0), when.GetValue(list));
			Assert.IsTrue(list.Dirty);
			Assert.AreEqual(new object[] { true }, mDirtyCalls.ToArray());
		}

		/// <summary>
		/// As the editor fills a new step: from the command's definitions, whose defaults the grid
		/// converts to the display type.
		/// </summary>
		[Test]
		public void NumberDefaultsConvertToTheirDisplayType()
		{
			ParamDef[] defs = new ParamDef[] { new IntParamDef("Count", "a number"), new DoubleParamDef("Ratio", "a number") };
			ParamPropertiesList list = new ParamPropertiesList(new DirtyCallback(Dirty));
			list.SetParamList(defs);
			// Built from the same definitions, the instruction holds their defaults, which the
			// converters are expected to turn into 0 and 0.0.
			list.Instruction = new Sytarix.Data.Instruction("step", "Lib", "Cmd", false, defs);
			PropertyDescriptorCollection props = TypeDescriptor.GetProperties(list);

			Assert.AreEqual(0, props["Count"].Converter.ConvertFrom(props["Count"].GetValue(list)));
			Assert.AreEqual(0.0, props["Ratio"].Converter.ConvertFrom(props["Ratio"].GetValue(list)));
		}

		[Test]
		public void MacroLibraryKeepsChoiceAndCustomParameters()
		{
			MacroLib lib = new MacroLib();
			lib.Name = "Lib";
			MacroCmd cmd = new MacroCmd();
			cmd.Name = "Cmd";
			MacroParamDef choice = new MacroParamDef();
			choice.Name = "Target";
			choice.Type = "ChoiceParamDef";
			choice.Choices.Add("Library");
			choice.Choices.Add("Module");
			MacroParamDef custom = new MacroParamDef();
			custom.Name = "Pick";
			custom.Type = "CustomParamDef";
			custom.Library = "Tools";
			custom.CustomEditorType = "Tools.Picker";
			cmd.ParamDefs.Add(choice);
			cmd.ParamDefs.Add(custom);
			lib.Commands[cmd.Name] = cmd;
			// Written to the working folder and read by a new MacroLib, so only what the file
			// keeps reaches the asserts.
			lib.Save("roundtrip.vmf");

			MacroLib opened = new MacroLib();
			opened.Open("roundtrip.vmf");
			MacroCmd back = (MacroCmd)opened.Commands["Cmd"];
			Assert.AreEqual(new object[] { "Library", "Module" }, ((MacroParamDef)back.ParamDefs[0]).Choices.ToArray());
			Assert.AreEqual("Tools", ((MacroParamDef)back.ParamDefs[1]).Library);
			Assert.AreEqual("Tools.Picker", ((MacroParamDef)back.ParamDefs[1]).CustomEditorType);
		}
	}
}
