using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using Sytarix.Interface;
using Sytarix.Data;
using Sytarix.Interface.UI;

namespace Sytarix.UI
{
	public class ParamDescriptor : PropertyDescriptor
	{
		public ParamDef ParamDef = null;
		private ParamPropertiesList mPropList = null;
		private IParamStringConverter mConverter = null;

		public ParamDescriptor(ParamPropertiesList propList, ParamDef paramDef, Attribute[] attrs) : base(paramDef.Name, attrs)
		{
			mPropList = propList;
			ParamDef = paramDef;

			// See if the parameter has a string converter attributed to it
			object[] attributes = ParamDef.GetType().GetCustomAttributes(
				typeof(ParamStringConverterAttribute), true);
			if (attributes != null && attributes.Length > 0)
			{
				// Lets add it (and wish us luck!)
				Type type = ((ParamStringConverterAttribute)attributes[0]).ConverterType;
				mConverter = (IParamStringConverter)(type.Assembly.CreateInstance(type.FullName));
			}
		}

		public override Type ComponentType
		{
			get { return ParamDef.GetDisplayType(); }
		}

		public override bool IsReadOnly
		{
			get { return false; }
		}

		public override Type PropertyType
		{
			get { return ParamDef.GetDisplayType(); }
		}

		public override bool CanResetValue(object component)
		{
			return true;
		}

		public override object GetValue(object component)
		{
			if (mConverter != null)
				return mConverter.FromString(mPropList.GetInstructionValue(ParamDef.Name));
			else
				return mPropList.GetInstructionValue(ParamDef.Name);
		}

		public override void ResetValue(object component)
		{
			SetValue(component, ParamDef.DefaultValue);
		}

		public override void SetValue(object component, object value)
		{
			if (mConverter != null)
				mPropList.SetInstructionValue(ParamDef.Name, mConverter.ToString(value));
			else
				mPropList.SetInstructionValue(ParamDef.Name, value.ToString());
		}

		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}
	}

	// This object is displayed in the properties window it contains the list of parameters
	//  and the editable values for this instruction
	public class ParamPropertiesList : ICustomTypeDescriptor, IChoiceListRetriever, ICustomParamServer
	{
		private DirtyCallback mDirtyCallback;
		public bool Dirty = false;
		public Hashtable ParamList = new Hashtable();
		public Instruction Instruction = new Instruction();

	    public ParamPropertiesList(DirtyCallback callback)
		{
			mDirtyCallback = callback;
		}

		public ICustomEditor GetCustomParamEditor(string name)
		{
			if (ParamList.ContainsKey(name) && ParamList[name] is CustomParamDef)
				return ((CustomParamDef)ParamList[name]).Editor;
			return null;
		}

		public string[] GetChoiceList(string name)
		{
			if (ParamList.ContainsKey(name) && ParamList[name] is ChoiceParamDef)
				return ((ChoiceParamDef)ParamList[name]).Choices;
			return null;
		}

		public void SetParamList(ICollection list)
		{
			ParamList.Clear();
			foreach (ParamDef pd in list)
				ParamList.Add(pd.Name, pd);
		}

		public void SynchronizeParamValues(ParameterList list)
		{
			foreach (Sytarix.Data.Parameter p in list)
				Instruction.Parameters[p.Name] = p.Value;
		}

		public string GetInstructionValue(string paramName)
		{
			return Instruction.Parameters[paramName];
		}

		/// <summary>
		/// sets an instruction and marks the list as dirty.
		/// </summary>
		public void SetInstructionValue(string paramName, string paramValue)
		{
			Instruction.Parameters[paramName] = paramValue;
			Dirty = true;
			mDirtyCallback.Invoke(Dirty);
		}

		#region ICustomTypeDescriptor Members

		AttributeCollection System.ComponentModel.ICustomTypeDescriptor.GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		string System.ComponentModel.ICustomTypeDescriptor.GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		string System.ComponentModel.ICustomTypeDescriptor.GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		TypeConverter System.ComponentModel.ICustomTypeDescriptor.GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		System.ComponentModel.EventDescriptor System.ComponentModel.ICustomTypeDescriptor.GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		System.ComponentModel.PropertyDescriptor System.ComponentModel.ICustomTypeDescriptor.GetDefaultProperty()
		{
			return null;
		}

		object System.ComponentModel.ICustomTypeDescriptor.GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		System.ComponentModel.EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		System.ComponentModel.EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		System.ComponentModel.PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties()
		{
			return ((ICustomTypeDescriptor) this).GetProperties(new Attribute[0]);
		}

		System.ComponentModel.PropertyDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
		{
			ArrayList descriptors = new ArrayList();

			// For all of the parameters that we have
			foreach (ParamDef p in ParamList.Values)
			{
				ArrayList additionalAttributes = new ArrayList();
				if (p.EditorCategory.Length > 0)
					additionalAttributes.Add(new CategoryAttribute(p.EditorCategory));
				else
					additionalAttributes.Add(new CategoryAttribute(Instruction.Command));
				additionalAttributes.Add(new DescriptionAttribute(p.Description));
				// See if there are any attributes that can be added
				additionalAttributes.AddRange(TypeDescriptor.GetAttributes(p));
				Attribute[] attrs = (Attribute[]) additionalAttributes.ToArray(typeof(Attribute));

				// Add this parameter as a new properties
				ParamDescriptor newDescriptor = new ParamDescriptor(this, p, attrs);
				descriptors.Add(newDescriptor);
			}
			

			PropertyDescriptor[] array = (PropertyDescriptor[]) descriptors.ToArray(typeof(PropertyDescriptor));
			return new PropertyDescriptorCollection(array);
		}

		Object System.ComponentModel.ICustomTypeDescriptor.GetPropertyOwner(System.ComponentModel.PropertyDescriptor pd)
		{
			return this;
		}

		#endregion
	}
}
