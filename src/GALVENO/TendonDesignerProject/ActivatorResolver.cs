/*
 * Resolves, by reflection, an object used as an int-keyed dictionary and tests its entries.
 * ResolveValues keeps only the types that a Toolbar filter accepts and creates an instance from
 * the first one, through a member whose name is decoded from Keys bytes. It then returns a second
 * decoded member read from that instance, or null when no type passes the filter. Each public
 * FreeDeployment overload calls ResolveValues anew, so the search runs again on every call. Key
 * numbers come from Keys methods, whose delegates are built on first use and cached in static
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SyneLin.LTools;

namespace GALVENO.TendonDesignerProject
{
	internal static partial class ActivatorResolver
	{
		#region Methods

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static bool FreeDeployment()
		{
			// When no type matched, target is null and the check reports false without reading any
			// key.
			object target = ResolveValues();
			if (target != null) {
				IDictionary<int, object> dictionary = target as IDictionary<int, object>;
				// Nine keys are checked in order with &&. Evaluation stops at the first entry that
				// is missing or zero, so the result is true only when all nine hold a nonzero
				// value.
				return FreeDeployment(dictionary, FreeDeployment(Keys.FreeDeploymentFunc ?? (Keys.FreeDeploymentFunc = new Func<int>(Keys.Instance.FreeDeployment)))) &&
				       FreeDeployment(dictionary, FreeDeployment(Keys.SearchXmlFileFunc ?? (Keys.SearchXmlFileFunc = new Func<int>(Keys.Instance.SearchXmlFile)))) &&
				       FreeDeployment(dictionary, FreeDeployment(Keys.BuildServerFunc ?? (Keys.BuildServerFunc = new Func<int>(Keys.Instance.BuildServer)))) &&
				       FreeDeployment(dictionary, FreeDeployment(Keys.PrintViewFunc ?? (Keys.PrintViewFunc = new Func<int>(Keys.Instance.PrintView)))) &&
				       FreeDeployment(dictionary, FreeDeployment(Keys.FormatAssemblyFunc ?? (Keys.FormatAssemblyFunc = new Func<int>(Keys.Instance.FormatAssembly)))) &&
				       FreeDeployment(dictionary, FreeDeployment(Keys.AddGroupFunc ?? (Keys.AddGroupFunc = new Func<int>(Keys.Instance.AddGroup)))) &&
				       FreeDeployment(dictionary, FreeDeployment(Keys.LoadClientFunc ?? (Keys.LoadClientFunc = new Func<int>(Keys.Instance.LoadClient)))) &&
				       FreeDeployment(dictionary, FreeDeployment(Keys.TestFileFunc ?? (Keys.TestFileFunc = new Func<int>(Keys.Instance.TestFile)))) &&
				       FreeDeployment(dictionary, FreeDeployment(Keys.InsertComponentFunc ?? (Keys.InsertComponentFunc = new Func<int>(Keys.Instance.InsertComponent))));
			}
			return false;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static bool FreeDeployment(int userDataID)
		{
			object target = ResolveValues();
			if (target != null)
				return FreeDeployment(target as IDictionary<int, object>, userDataID);
			return false;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static void FreeDeployment(int userDataID, object logList)
		{
			// Each key adds userDataID to an offset derived from Keys.ListDockingPane or
			// Keys.ClearPlugin, which both return 1000. logList goes only to the second helper.
			IDictionary<int, object> dictionary = ResolveValues() as IDictionary<int, object>;
			ToolbarSerializer.SearchXmlFile(dictionary,
			                                FreeDeployment(Keys.ListDockingPaneFunc ?? (Keys.ListDockingPaneFunc = new Func<int>(Keys.Instance.ListDockingPane)))
			                                + userDataID);
			SelectionList.SearchXmlFile(dictionary,
			                            FreeDeployment(Keys.ClearPluginFunc ?? (Keys.ClearPluginFunc = new Func<int>(Keys.Instance.ClearPlugin))) + userDataID,
			                            logList);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private static bool FreeDeployment(IDictionary<int, object> userDataID, int logList)
		{
			// The key is logList added to the offset derived from Keys.FormatDialog, which returns
			// 1000. The lookup's own return value is ignored, and obj left null counts as false.
			object obj = null;
			BitmapDesigner.SearchXmlFile(userDataID,
			                             FreeDeployment(Keys.FormatDialogFunc ?? (Keys.FormatDialogFunc = new Func<int>(Keys.Instance.FormatDialog))) + logList, ref obj);
			// Unboxing to uint needs a boxed uint; a value of any other boxed type throws
			// InvalidCastException instead of returning false.
			if (obj == null || (uint)obj == 0U)
				return false;
			return true;
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static object ResolveValues()
		{
			// enc must be set before the Toolbar delegates run, because both decode their strings
			// with it.
			Toolbar toolbar = new Toolbar();
			toolbar.enc = EmulatorFactory.SearchXmlFile();
			UriBuilder uriBuilder = FunctionLayout.SearchXmlFile(SelectionFactory.SearchXmlFile(ActivityEventArgs.SearchXmlFile()));
			// The candidates come from a chain seeded by uriBuilder and the name from
			// toolbar.FreeDeployment(). Where is deferred, so Any and First each run the filter
			// again.
			IEnumerable<Type> types = AssistantInfo.SearchXmlFile(QueueLoader.SearchXmlFile(TextFileContext.SearchXmlFile(ConnectionLoader.SearchXmlFile(LineAttribute.SearchXmlFile(TextFileContext.SearchXmlFile(PackageDictionary.SearchXmlFile(uriBuilder), NetworkQueue.SearchXmlFile(uriBuilder)))), FreeDeployment(new Func<string>(toolbar.FreeDeployment))))).Where(new Func<Type, bool>(toolbar.FreeDeployment));
			if (!types.Any())
				return null;
			// The first accepted type is instantiated through the member named by the afn bytes,
			// decoded with 31 and '\0'.
			object instance = ConditionDesigner.SearchXmlFile(ContextInvoker.SearchXmlFile(types.First(), RegistryManager.SearchXmlFile(toolbar.enc, Keys.FirstMemberFunc ?? (Keys.FirstMemberFunc = new Func<byte[]>(Keys.Instance.afn)), 31, '\0')), null, null);
			Type instanceType = DeploymentScope.SearchXmlFile(instance);
			// The result is the member named by the afo bytes, read from the runtime type of the
			// new instance.
			return OptionsContext.SearchXmlFile(ContextInvoker.SearchXmlFile(instanceType, RegistryManager.SearchXmlFile(toolbar.enc, Keys.SecondMemberFunc ?? (Keys.SecondMemberFunc = new Func<byte[]>(Keys.Instance.afo)), 31, '\0')), instance);
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private static string FreeDeployment(Func<string> userDataID)
		{
			return FormLayout.SearchXmlFile(userDataID);
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private static int FreeDeployment(Func<int> userDataID)
		{
			// Every key number passes through this wrapper, so the int used as a key is whatever
			// DialogStream.SearchXmlFile yields for the delegate.
			return DialogStream.SearchXmlFile(userDataID);
		}

		#endregion

		[Serializable]
		internal sealed partial class Keys
		{
			#region Static Fields

			/// <summary>
			/// Each field is null until the first caller fills it with its ?? assignment, and later
			/// calls reuse the same delegate.
			/// </summary>
			public static Func<int> FreeDeploymentFunc;
			public static Func<int> SearchXmlFileFunc;
			public static Func<int> BuildServerFunc;
			public static Func<int> PrintViewFunc;
			public static Func<int> FormatAssemblyFunc;
			public static Func<int> AddGroupFunc;
			public static Func<int> LoadClientFunc;
			public static Func<int> TestFileFunc;
			public static Func<int> InsertComponentFunc;
			public static Func<int> ListDockingPaneFunc;
			public static Func<int> ClearPluginFunc;
			public static Func<int> FormatDialogFunc;
			/// <summary>
			/// Byte sources for the strings that Toolbar and ResolveValues decode: the type name,
			/// the type filter and two member names.
			/// </summary>
			public static Func<byte[]> TypeNameFunc;
			public static Func<byte[]> TypeFilterFunc;
			public static Func<byte[]> FirstMemberFunc;
			public static Func<byte[]> SecondMemberFunc;

			/// <summary>
			/// Shared instance behind every cached delegate, created by
			/// ContextOptions.SearchXmlFile() when the type is initialized.
			/// </summary>
			public static readonly Keys Instance = ContextOptions.SearchXmlFile();

			#endregion

			#region Methods

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal int FreeDeployment()
			{
				// This method and the eight after it, up to InsertComponent, supply the base keys
				// 8, 16, 19, 33, 37, 41, 46, 48 and 51 that the parameterless FreeDeployment
				// checks in that order.
				return 8;
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal int SearchXmlFile()
			{
				return 16;
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal int BuildServer()
			{
				return 19;
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal int PrintView()
			{
				return 33;
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal int FormatAssembly()
			{
				return 37;
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal int AddGroup()
			{
				return 41;
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal int LoadClient()
			{
				return 46;
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal int TestFile()
			{
				return 48;
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal int InsertComponent()
			{
				return 51;
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal int ListDockingPane()
			{
				// ListDockingPane, ClearPlugin and FormatDialog each return 1000, which is used as
				// an offset added to a caller's key.
				return 1000;
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal int ClearPlugin()
			{
				return 1000;
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal int FormatDialog()
			{
				return 1000;
			}

			#endregion
		}

		/// <summary>
		/// ResolveValues creates one Toolbar per call and passes its methods on as delegates.
		/// </summary>
		private sealed class Toolbar
		{
			#region Fields

			public StringEncoder enc;

			#endregion

			#region Methods

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal string FreeDeployment()
			{
				// Decodes the TypeNameFunc bytes with enc, passing 8 and '\0'.
				return RegistryManager.SearchXmlFile(
				                                     enc,
				                                     Keys.TypeNameFunc ?? (Keys.TypeNameFunc = new Func<byte[]>(Keys.Instance.afl)),
				                                     8, '\0');
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal bool FreeDeployment(Type userDataID)
			{
				// A type passes when AssemblyTable.SearchXmlFile accepts its name against the
				// string decoded from the TypeFilterFunc bytes, which is decoded again for every
				// type tested.
				string name = DomainTree.SearchXmlFile(ToolbarQueue.SearchXmlFile(userDataID));
				return AssemblyTable.SearchXmlFile(
				                                   name,
				                                   RegistryManager.SearchXmlFile(
				                                                                 enc,
				                                                                 Keys.TypeFilterFunc ?? (Keys.TypeFilterFunc = new Func<byte[]>(Keys.Instance.afm)),
				                                                                 31, '\0'));
			}

			#endregion
		}
	}
}
