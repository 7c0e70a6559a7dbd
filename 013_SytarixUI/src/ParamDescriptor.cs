using System;
using System.ComponentModel;
using Sytarix.Interface;

namespace Sytarix.UI
{
	public class ParamDescriptor : System.ComponentModel.PropertyDescriptor
	{
		private ParamPropertiesList mPropList = null;

		public ParamDef	ParamDef = null;

		private IParamStringConverter mConverter = null;
		
		public ParamDescriptor(ParamPropertiesList propList, ParamDef paramDef, System.Attribute[] attrs)
			: base(paramDef.Name, attrs) 
		{
			mPropList = propList;
			ParamDef = paramDef;

			object[] attrib = paramDef.GetType().GetCustomAttributes(typeof(Sytarix.Interface.ParamStringConverterAttribute), true);
			if(attrib != null && attrib.Length > 0)
			{
				Type t = (attrib[0] as Sytarix.Interface.ParamStringConverterAttribute).ConverterType;
				mConverter = (IParamStringConverter)t.Assembly.CreateInstance(t.FullName);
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
			if(mConverter != null)
				return mConverter.FromString(mPropList.GetInstructionValue(ParamDef.Name));
			return mPropList.GetInstructionValue(ParamDef.Name);
		}

		public override void ResetValue(object component)
		{
			SetValue(component, ParamDef.DefaultValue);
		}

		public override void SetValue(object component, object value)
		{
			if(mConverter != null)
				mPropList.SetInstructionValue(ParamDef.Name, mConverter.ToString(value));
			else
					mPropList.SetInstructionValue(ParamDef.Name, value.ToString());
		}

		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}
	}
}
