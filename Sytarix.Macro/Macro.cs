using System;
using System.Xml;
using System.Collections;
using System.IO;
using System.Reflection;

using Sytarix.Interface;
using Sytarix.Data;
using Sytarix.Data.Macros;
using Sytarix.BuildExec;

namespace Sytarix.Macro
{
	#region Command
	/// <summary>
	/// Command objects contain a named macro as well as a group of parameters.
	/// Command objects are what actually get executed.
	/// </summary>
	public class Command : ICommand
	{
		string			mName	= "";
		string			mDescription	= "";

		ArrayList		mParamDefs	= new ArrayList();
		VariableList	mParamValues = new VariableList();
		
		InstructionList	mInstructions = null;
		InstructionList	mRollback = null;
		InstructionList	mCleanup = null;

		static Hashtable mCustomEditors = new Hashtable();

		/// <summary>
		/// Runs once per AppDomain before Command is first used. Any exception here, such as a
		/// missing SytarixLibraries.xml, a missing libraries root or a missing filename attribute,
		/// becomes a TypeInitializationException, and Command cannot be used after that.
		/// </summary>
		static Command()
		{
			string XMLFile = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "SytarixLibraries.xml";

			XmlDocument doc = new XmlDocument();
			doc.Load( XMLFile );
			XmlNode root = doc.SelectSingleNode("libraries");
			foreach(XmlNode node in root.SelectNodes( "library" ))
			{
				if (node.Attributes["enabled"] != null &&
					node.Attributes["enabled"].Value.ToLower() == "true" )
				{
					string fileName = node.Attributes["filename"].Value;
					// A path with no colon is taken as relative and is resolved against the
					// application base directory.
					if( fileName.IndexOf(":") == -1)
					{
						fileName = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + fileName;
					}
					// Files ending in .vmf or .xml are skipped, so they are never loaded as
					// assemblies. The check is case-sensitive.
					if( File.Exists(fileName) && !fileName.EndsWith(".vmf") && !fileName.EndsWith(".xml") )
					{
						Assembly assembly = Assembly.LoadFrom(fileName);
						foreach(Type t in assembly.GetExportedTypes())
						{
							// Only editor types that can be created are created; an interface, an
							// abstract class or a type without a public parameterless constructor is
							// passed over.
							if (!_LibraryDef.CanCreate(t, typeof(ICustomEditor)))
								continue;
							ICustomEditor customEditor = assembly.CreateInstance(t.FullName) as ICustomEditor;
							if (customEditor!=null)
							{
								// Hashtable.Add throws when the key already exists, so two enabled
								// libraries that export the same editor type stop initialization.
								mCustomEditors.Add(customEditor.GetType().FullName, customEditor);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Create a command
		/// </summary>
		/// <param name="node">Xml node from macro library defining this command</param>
		public Command(XmlNode node)
		{
			// A definition's parameter values are matched to mParamDefs only by the names the
			// caller passes in.
			if (node!=null)
			{	
				MacroCmd macroCmd = new MacroCmd(node);
				mName = macroCmd.Name;
				mDescription = macroCmd.Description;
				mInstructions = macroCmd.Instructions;
				mRollback = macroCmd.RollbackInstructions;
				mCleanup = macroCmd.CleanupInstructions;

				foreach(MacroParamDef macroParamDef in macroCmd.ParamDefs)
				{
					if (macroParamDef.Type == "ChoiceParamDef")
					{
						// Hard coded creation of ChoiceParamDef objects because they have a constructor that
						// takes a list of choices, which doesn't want to work with the generic creation in the else clause
						mParamDefs.Add(new ChoiceParamDef(macroParamDef.Name, 
														   macroParamDef.Description, 
														   macroParamDef.Default, 
														   macroParamDef.Category,
														   macroParamDef.Choices.ToArray(typeof(string)) as string []));										
					}
					else
						if (macroParamDef.Type == "CustomParamDef")
					{
						// Hard coded creation of CustomParamDef objects because they have a constructor that
						// takes a custom editor, which doesn't want to work with the generic creation in the else clause
						if (mCustomEditors.ContainsKey(macroParamDef.CustomEditorType))
						{
							ICustomEditor custEditor = (ICustomEditor)mCustomEditors[macroParamDef.CustomEditorType];
							mParamDefs.Add(new CustomParamDef(macroParamDef.Name, 
															  macroParamDef.Description, 
															  macroParamDef.Default, 
															  macroParamDef.Category,
															  custEditor));							
						}
						else
							throw new ArgumentOutOfRangeException("CustomEditorType", macroParamDef.CustomEditorType, "CustomEditorType not found");
					}
					else
					{
						// Dynamically pick the class to create.

						string paramDefType = "Sytarix.Interface." + macroParamDef.Type;
						Assembly a = typeof(ParamDef).Assembly;

						ParamDef p = (ParamDef)a.CreateInstance(paramDefType, false, 
							System.Reflection.BindingFlags.CreateInstance,
							null,
							new object[] {macroParamDef.ToXmlNode()},
							null,
							null);
							
						// CreateInstance returns null when the type is not found, and such a
						// definition is left out without any error.
						if (p != null)
						{
							mParamDefs.Add(p);
						}
					}
				}
			}
			else 
			{
				throw new ArgumentNullException("node", "XmlNode is null");
			}
		}

		#region ICommand Interface Implementation
		/// <summary> 
		/// Human readable name of command
		/// </summary>
		public string Name
		{
			get { return mName; }
		}

		/// <summary>
		/// Human readable description of command
		/// </summary>
		public string Description
		{
			get { return mDescription; }
		}

		/// <summary>
		/// Parameter definitions (rules).  Each parameter passed to the Set/GetParamValue methods
		/// should have an associated rule in this collection
		/// </summary>
		public ICollection ParameterDefs
		{
			get { return mParamDefs; }
		}

		/// <summary>
		/// Execute
		/// </summary>
		public void Execute(ILogWriter writer)
		{
			// mParamValues is handed over as it is, so values set later, or a Clear call, affect
			// any executor that still holds it.
			MacroExecutor macroExecutor = new MacroExecutor( mInstructions, mRollback, mCleanup, mParamValues );
			macroExecutor.Execute(writer);
		}

		/// <summary>
		/// Set a parameter's value
		/// </summary>
		/// <param name="name">name of parameter (as defined in the macro library)</param>
		/// <param name="value">New value of parameter.  <seealso cref="Sytarix.Interface.ParamDef.Validate"/> </param>
		public void SetParamValue(string name, string value)
		{
			// Adds an entry for the name. What happens when the same name is set twice depends on
			// VariableList.Add.
			mParamValues.Add(name, value);
		}

		/// <summary>
		/// Clears the command object's parameter value settings
		/// </summary>
		public void Clear()
		{
			mParamValues.Clear();
		}
		#endregion		
	}
	#endregion

	#region LibraryDef
	public class LibraryDef : _LibraryDef
	{
		string			mName = "";

		public LibraryDef(XmlNode topNode)
		{
			if (topNode!=null)
			{
				if( topNode.Attributes["name"] != null )
				{
					mName = topNode.Attributes["name"].Value;
				}

				if( topNode.Attributes["description"] != null )
				{
					mDescription = topNode.Attributes["description"].Value;
				}
			}
		}
		
		public override string Name
		{
			get {return mName;}
		}
	}
	#endregion

	#region MacroExecutor
	/// <summary>
	/// MacroExecute class is used to Execute a list of instructions (Sytarix Command Language)
	/// using the Sytarix.BuildExec.Executor object and a VariableList.
	/// Also executes rollback and cleanup instructions
	/// </summary>
	public class MacroExecutor
	{
		Executor executor = new Executor();
		public static Sytarix.Data.Version Version = new Sytarix.Data.Version();

		// Static.
		public static Hashtable Libraries = new Hashtable();
		
		// Good Old instance variables
		InstructionList mInstructions = new InstructionList();
		InstructionList mRollback = new InstructionList();
		InstructionList mCleanup = new InstructionList();
		VariableList mVars = new VariableList();

		public MacroExecutor(InstructionList instructions,
			InstructionList rollback,
			InstructionList cleanup,
			VariableList vars)
		{
			mVars			= vars;
			mInstructions	= instructions;
			mRollback		= rollback;
			mCleanup		= cleanup;
		}

		/// <summary>
		/// Execute the Instruction List
		/// </summary>
		public void Execute( ILogWriter writer )
		{
			try
			{
				// Libraries and Version are static, so every executor shares them.
				executor.Libraries = Libraries;
				executor.Variables = mVars;
				executor.Version = Version;
				
				foreach( Instruction instruction in mInstructions)
				{
					executor.ExecuteInstruction(writer, instruction);
				}
			}
			catch(Exception e)
			{
				ExecuteRollback( writer, e );
				// throw(e) rethrows the same object, which resets its stack trace to this line. If
				// cleanup in the finally block also throws, that cleanup exception replaces this
				// one for the caller.
				throw(e);
			}
			finally
			{
				ExecuteCleanup( writer );
			}
		}
		
		/// <summary>
		/// Runs every time Execute finishes, whether or not it failed. A cleanup exception is
		/// logged and then thrown, so it can hide an exception already on its way out of Execute.
		/// </summary>
		private void ExecuteCleanup( ILogWriter writer )
		{
			try
			{
				if (mCleanup != null)
				{
					foreach( Instruction ci in mCleanup )
					{
						executor.ExecuteInstruction( writer, ci );
					}
				}
			}
			catch(Exception cleanupException)
			{
				writer.WriteLine("        MACRO CLEANUP instructions failed to execute.  Exception follows:");
				writer.Write( cleanupException );
				throw( cleanupException );
			}
		}

		/// <summary>
		/// Logs the original failure and runs rollback, but a rollback failure is only logged and
		/// never thrown, so the caller still sees the original exception rethrown by Execute. When
		/// mRollback is null, nothing is logged here at all.
		/// </summary>
		private void ExecuteRollback( ILogWriter writer, Exception e )
		{
			try
			{
				if (mRollback != null)
				{
					// at this point we have encountered an exception after executing some of the macro instructions
					writer.WriteLine( "Macro instructions failed. Exception follows:" );
					writer.Write( e );
					writer.WriteLine();

					writer.WriteLine( "        Executing MACRO ROLLBACK instructions..." );
					foreach( Instruction instruction in mRollback )
					
					{
						executor.ExecuteInstruction( writer, instruction );
					}
					writer.WriteLine("        MACRO ROLLBACK instructions complete");
				}
			}
			catch(Exception rollbackException)
			{
				writer.WriteLine("          MACRO ROLLBACK instructions failed to execute.  Exception follows:");
				writer.Write(rollbackException);
			}
		}
	}
	#endregion
}
