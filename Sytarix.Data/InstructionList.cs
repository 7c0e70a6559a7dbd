/*
 * Keeps an ordered list of instructions together with the element name it is written under.
 * Loading takes that name from the element itself. ToXmlNode writes each instruction's node into a
 * new element of that name, or of a name the caller passes.
 */
using System;
using System.Collections;
using System.Xml;

namespace Sytarix.Data
{
	public class InstructionList
	{
		private ArrayList mList = new ArrayList();
		/// <summary>
		/// Kept as-is when the list is read from a null node.
		/// </summary>
		public string ListName = "instructions";
		
		public int Count
		{
			get
			{
				return mList.Count;
			}
		}
		
		public IEnumerator GetEnumerator()
		{
			return mList.GetEnumerator();
		}
		
		public Instruction this[int ndx]
		{
			get
			{
				// Only the upper bound is checked: an index at or past Count gives null, while a
				// negative index makes ArrayList throw.
				if (ndx < mList.Count)
				{
					return (Instruction)mList[ndx];
				}
				return null;
			}
		}
		
		public void Add(Instruction instruction)
		{
			mList.Add(instruction);
		}
		
		public void Remove(int ndx)
		{
			// An out-of-range index is ignored without error.
			if (ndx >= 0 && ndx < mList.Count)
			{
				mList.RemoveAt(ndx);
			}
		}
		
		public void Clear()
		{
			mList.Clear();
		}

        public InstructionList()
        {
        }

		public InstructionList(string listName)
		{
			ListName = listName;
		}
		
		public InstructionList(XmlNode instructionList)
		{
			if (instructionList != null)
			{
				ListName = instructionList.Name;
				// Only direct instruction children are read; other children are skipped.
				XmlNodeList instructions = instructionList.SelectNodes("instruction");
				foreach (XmlNode instruction in instructions)
				{
					Add(new Instruction(instruction));
				}
			}
		}
		
		public XmlNode ToXmlNode()
		{
			return ToXmlNode(ListName);
		}
		
		public XmlNode ToXmlNode(string aggregateName)
		{
			XmlDocument doc = new XmlDocument();
			XmlNode instructions = doc.CreateElement(aggregateName);
			XmlNode instruction;
			XmlNode newNode;
			
			foreach (Instruction i in mList)
			{
				instruction = i.ToXmlNode();
				newNode = doc.ImportNode(instruction, true);
				instructions.AppendChild(newNode);
			}
			
			return instructions;
		}
		
        public override string ToString()
        {
            return ToXmlNode().OuterXml;
        }
    }
}
