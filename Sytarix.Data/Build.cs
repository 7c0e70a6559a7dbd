/*
 * Holds one build definition, made of variables, a version and three instruction lists for build,
 * rollback and cleanup steps, and moves it to and from an XML file whose root element is build.
 * Loading hands each child element to the matching type's XML constructor. Saving asks each part
 * for its own node and imports it into a fresh document. The file name last loaded or written is
 * kept so that Save() can rewrite the same file.
 */
using System;
using System.Xml;

namespace Sytarix.Data
{
	public class Build
	{
		private string mFilename = "";
		public VariableList Variables;
		public Version Version;
		public InstructionList  BuildInstructions;
		public InstructionList  RollbackInstructions;
		public InstructionList  CleanupInstructions;
		
		public string Filename
		{
			get
			{
				return mFilename;
			}
		}
		
		/// <summary>
		/// Starts empty and gives each list its element name. Filename stays empty, so Save()
		/// throws until Save(filename) has run once.
		/// </summary>
		public Build()
		{
			Variables = new VariableList();
			Version = new Version();
			BuildInstructions = new InstructionList("instructions");
			RollbackInstructions = new InstructionList("rollback");
			CleanupInstructions = new InstructionList("cleanup");
		}
		
		/// <summary>
		/// XmlDocument.Load throws on a missing or malformed file before any field is set. A child
		/// element that is absent is passed on as null; for example, a file without rollback gives
		/// an empty RollbackInstructions.
		/// </summary>
		public Build(string filename)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(filename);
			XmlNode buildNode = doc.SelectSingleNode("build");
			if(buildNode != null)
			{
				XmlNode variablesNode = buildNode.SelectSingleNode("variables");
				Variables = new VariableList(variablesNode);
				
				XmlNode versionNode = buildNode.SelectSingleNode("version");
				Version = new Version(versionNode);
				
				XmlNode instructionsNode = buildNode.SelectSingleNode("instructions");
				BuildInstructions = new InstructionList(instructionsNode);
				
				XmlNode rollbackNode = buildNode.SelectSingleNode("rollback");
				RollbackInstructions = new InstructionList(rollbackNode);
				
				XmlNode cleanupNode = buildNode.SelectSingleNode("cleanup");
				CleanupInstructions = new InstructionList(cleanupNode);
			}
			mFilename = filename;
		}
		
		/// <summary>
		/// Empties every part in place but keeps Filename, so a following Save() writes the cleared
		/// contents back to the same file.
		/// </summary>
		public void Clear()
		{
			Variables.Clear();
			Version.Clear();
			BuildInstructions.Clear();
			RollbackInstructions.Clear();
			CleanupInstructions.Clear();
		}
		
		public void Save(string filename)
		{
		    XmlNode newNode = null;
			XmlDocument doc = new XmlDocument();
            XmlNode rootNode = doc.CreateElement("build");

		    // Empty variable and instruction lists are left out of the file; loading them back
		    // gives empty lists. The element names are passed explicitly, as a list loaded from a
		    // file that lacked its element is named "instructions".
		    if (Variables.Count > 0)
		    {
		        // Each part builds its node in its own XmlDocument, so the node is deep-copied
		        // with ImportNode before it can be appended here.
		        newNode = doc.ImportNode(Variables.ToXmlNode(), true);
                rootNode.AppendChild(newNode);
		    }

		    // The version has no count check, so every saved file carries a version element.
		    newNode = doc.ImportNode(Version.ToXmlNode(), true);
		    rootNode.AppendChild(newNode);

		    if (BuildInstructions.Count > 0)
		    {
		        newNode = doc.ImportNode(BuildInstructions.ToXmlNode("instructions"), true);
                rootNode.AppendChild(newNode);
		    }

            if (RollbackInstructions.Count > 0)
            {
                newNode = doc.ImportNode(RollbackInstructions.ToXmlNode("rollback"), true);
                rootNode.AppendChild(newNode);
            }

            if (CleanupInstructions.Count > 0)
            {
                newNode = doc.ImportNode(CleanupInstructions.ToXmlNode("cleanup"), true);
                rootNode.AppendChild(newNode);
            }

			doc.AppendChild(rootNode);
			doc.Save(filename);
			// Set only after doc.Save returns, so a failed write keeps the previous name.
			mFilename = filename;
		}

        public void Save()
        {
            // An empty name is the state left by the parameterless constructor when Save(filename)
            // has not yet run.
            if (mFilename.Length > 0)
            {
                Save(mFilename);
            }
            else
            {
                throw new InvalidOperationException("Filename is not valid");
            }
        }
	}
}
