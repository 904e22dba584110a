/*
 * Initializes a DialogEditor session and, once enabled, hands it four strings built from a
 * reflected value. The constructor builds a folder path under the local application data folder
 * and passes it to DialogEditor.DoInitialize, together with the app name and the executing
 * assembly version, keeping the result. Enable runs only when that result is not 1. It first loads
 * licenseValues by reflection, then calls the DialogEditor methods in a fixed sequence. Texts
 * supplies the strings and key numbers through delegates that are cached in static fields on first
 * use. Dispose runs its cleanup at most once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;

namespace GALVENO.TendonDesignerProject
{
	internal sealed class XmlFileSerializer : IDisposable
	{
		#region Fields

		/// <summary>
		/// The constructor overwrites this with the DoInitialize result. Being readonly, it never
		/// changes afterwards, so a result of 1 makes every Enable call do nothing.
		/// </summary>
		private readonly int initResult = 1;

		/// <summary>
		/// Set by the first Dispose so that later calls skip the cleanup.
		/// </summary>
		private bool disposed;

		private string productCode;
		/// <summary>
		/// Null until Enable calls FreeDeployment(). SearchXmlFile and PrintView then read it as
		/// int/object pairs.
		/// </summary>
		private object licenseValues;

		/// <summary>
		/// Set only after the whole DialogEditor sequence has run, so a later Enable returns at
		/// once.
		/// </summary>
		private bool enabled;

		private const int logList = 80;

		#endregion

		#region Constructors and Destructors

		public XmlFileSerializer(string appName)
		{
			// productCode is kept for FreeDeployment(), which puts a slice of it into the
			// reflected type name.
			productCode = FreeDeployment(Texts.FreeDeploymentFunc ?? (Texts.FreeDeploymentFunc = new Func<string>(Texts.Instance.FreeDeployment)));
			string folderName = FreeDeployment(Texts.SearchXmlFileFunc ?? (Texts.SearchXmlFileFunc = new Func<string>(Texts.Instance.SearchXmlFile)));

			// Joined by plain concatenation: LocalApplicationData, the BuildServer text,
			// folderName and the PrintView text. Any separators must come from those texts.
			string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
			                    + FreeDeployment(Texts.BuildServerFunc ?? (Texts.BuildServerFunc = new Func<string>(Texts.Instance.BuildServer)))
			                    + folderName
			                    + FreeDeployment(Texts.PrintViewFunc ?? (Texts.PrintViewFunc = new Func<string>(Texts.Instance.PrintView)));
			string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

			initResult = DialogEditor.DoInitialize(appName, version, folderPath);
		}

		#endregion

		#region Public Methods and Operators

		public void Dispose()
		{
			// Passing true runs the AssistantHelper cleanup, and the disposed flag turns repeated
			// Dispose calls into no-ops.
			FreeDeployment(true);
			GC.SuppressFinalize(this);
		}

		public void Enable()
		{
			if (enabled)
				return;
			// With a DoInitialize result of 1 nothing happens, and enabled stays false.
			if (initResult != 1) {
				// Must come first, because SearchXmlFile and PrintView both read the licenseValues
				// that this call fills.
				FreeDeployment();
				DialogEditor.DoPhdl_RAIW(GetAdditionalInfo(), true);
				DialogEditor.DoPhdl_RVLIW(SearchXmlFile(), true);
				// C# evaluates arguments left to right, so BuildServer runs before PrintView.
				DialogEditor.DoPhdl_RPLIW(BuildServer(), PrintView(), true);
				DialogEditor.DoPhdl_SDOTFA();
				DialogEditor.DoPhdl_SAC(1);
				DialogEditor.DoPhdl_StaCS();
				enabled = true;
			}
		}

		#endregion

		#region Methods

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private string GetAdditionalInfo()
		{
			// Supplies the empty additional-info string passed to DoPhdl_RAIW.
			return string.Empty;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private string BuildServer()
		{
			return string.Empty;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private static int FreeDeployment(Func<int> userDataID)
		{
			return DialogStream.SearchXmlFile(userDataID);
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private string FreeDeployment(Func<string> userDataID)
		{
			return FormLayout.SearchXmlFile(userDataID);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private void FreeDeployment()
		{
			string typeSuffix = FreeDeployment(Texts.FormatAssemblyFunc ?? (Texts.FormatAssemblyFunc = new Func<string>(Texts.Instance.FormatAssembly)));
			string separator = FreeDeployment(Texts.AddGroupFunc ?? (Texts.AddGroupFunc = new Func<string>(Texts.Instance.AddGroup)));
			// The type name joins six parts: separator, typeSuffix, a slice of productCode taken
			// with 0 and 2, text 1 from NetworkEventArgs, separator again and the LoadClient text.
			// The public static member named by the TestFile text is then read with a null target,
			// as static members need.
			object instance = OptionsContext.SearchXmlFile(IconManager.SearchXmlFile(DockingPaneTree.SearchXmlFile(FunctionInfo.SearchXmlFile(new string[]
			                                                                                                                                  {
				                                                                                                                                  separator,
				                                                                                                                                  typeSuffix,
				                                                                                                                                  MenuList.SearchXmlFile(productCode, 0, 2),
				                                                                                                                                  NetworkEventArgs.SearchXmlFile(1),
				                                                                                                                                  separator,
				                                                                                                                                  FreeDeployment(Texts.LoadClientFunc ?? (Texts.LoadClientFunc = new Func<string>(Texts.Instance.LoadClient)))
			                                                                                                                                  })),
			                                                                         FreeDeployment(Texts.TestFileFunc ?? (Texts.TestFileFunc = new Func<string>(Texts.Instance.TestFile))),
			                                                                         BindingFlags.Static | BindingFlags.Public), null);
			// Looks up the public instance property named by the InsertComponent text on the
			// runtime type of that static value. Its value on the instance becomes licenseValues.
			PropertyInfo property = IconManager.SearchXmlFile(DeploymentScope.SearchXmlFile(instance),
			                                                  FreeDeployment(Texts.InsertComponentFunc ?? (Texts.InsertComponentFunc = new Func<string>(Texts.Instance.InsertComponent))),
			                                                  BindingFlags.Instance | BindingFlags.Public);
			licenseValues = OptionsContext.SearchXmlFile(property, instance);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private void FreeDeployment(bool userDataID)
		{
			if (!disposed) {
				// Cleanup runs only on the Dispose path. disposed is set either way, so the
				// cleanup can never run twice.
				if (userDataID)
					AssistantHelper.SearchXmlFile();
				disposed = true;
			}
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private string SearchXmlFile()
		{
			StringBuilder stringBuilder = DriveEventArgs.SearchXmlFile();
			// Cast with as, so a licenseValues that is not a collection of int/object pairs
			// reaches ActionProvider as null.
			IEnumerator<KeyValuePair<int, object>> enumerator =
				ActionProvider.SearchXmlFile(licenseValues as ICollection<KeyValuePair<int, object>>);
			try {
				while (DeviceDesigner.SearchXmlFile(enumerator)) {
					KeyValuePair<int, object> pair = ConfigSettings.SearchXmlFile(enumerator);
					int key = TreeNodeInfo.SearchXmlFile(ref pair);
					// Keeps only keys strictly above the LowerBound value and strictly below the
					// UpperBound value, so a key equal to either bound is skipped. Each kept pair
					// is formatted with the ListDockingPane text, its key and its value, then
					// appended.
					if (key > FreeDeployment(Texts.LowerBoundFunc ?? (Texts.LowerBoundFunc = new Func<int>(Texts.Instance.LowerBound))))
						if (TreeNodeInfo.SearchXmlFile(ref pair) < FreeDeployment(Texts.UpperBoundFunc ?? (Texts.UpperBoundFunc = new Func<int>(Texts.Instance.UpperBound))))
							NetworkFactory.SearchXmlFile(
							                             stringBuilder,
							                             Group.SearchXmlFile(
							                                                 FreeDeployment(Texts.ListDockingPaneFunc ?? (Texts.ListDockingPaneFunc = new Func<string>(Texts.Instance.ListDockingPane))),
							                                                 TreeNodeInfo.SearchXmlFile(ref pair),
							                                                 ConnectionTree.SearchXmlFile(ref pair)));
				}
			}
			finally {
				// Runs even when the loop throws, so the enumerator is always released once
				// created.
				if (enumerator != null)
					ServerResolver.SearchXmlFile(enumerator);
			}

			// Returns the builder's text, which is empty when no key fell in range.
			return TreeNodeProvider.SearchXmlFile(stringBuilder);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private string PrintView()
		{
			IDictionary<int, object> values = licenseValues as IDictionary<int, object>;

			object result = null;
			// A nonzero uint under the ActiveKey entry overrides the later checks and yields the
			// ClearPlugin text. The && order keeps the unboxing from running on a null result.
			if (BitmapDesigner.SearchXmlFile(values, FreeDeployment(Texts.ActiveKeyFunc ?? (Texts.ActiveKeyFunc = new Func<int>(Texts.Instance.ActiveKey))), ref result) && result != null && (uint)result > 0U)
				return FreeDeployment(Texts.ClearPluginFunc ?? (Texts.ClearPluginFunc = new Func<string>(Texts.Instance.ClearPlugin)));

			object primary = null;
			// These lookups' return values are ignored; a variable still null afterwards stands
			// for a missing entry.
			BitmapDesigner.SearchXmlFile(licenseValues as IDictionary<int, object>, FreeDeployment(Texts.PrimaryKeyFunc ?? (Texts.PrimaryKeyFunc = new Func<int>(Texts.Instance.PrimaryKey))), ref primary);
			object state = null;
			BitmapDesigner.SearchXmlFile(licenseValues as IDictionary<int, object>, FreeDeployment(Texts.StateKeyFunc ?? (Texts.StateKeyFunc = new Func<int>(Texts.Instance.StateKey))), ref state);

			// The FormatDialog text is returned only when the StateKey entry is a boxed int equal
			// to 1 and there is no PrimaryKey entry. For example, state 1 with a primary entry
			// present gives an empty string. A state boxed as any other type makes the cast throw.
			if (state != null && (int)state == 1 && primary == null)
				return FreeDeployment(Texts.FormatDialogFunc ?? (Texts.FormatDialogFunc = new Func<string>(Texts.Instance.FormatDialog)));
			return string.Empty;
		}

		#endregion

		/// <summary>
		/// Text methods fetch by index from NetworkEventArgs.SearchXmlFile, while number methods
		/// return constants used as keys or bounds.
		/// </summary>
		[Serializable]
		internal sealed class Texts
		{
			#region Static Fields

			public static Func<string> FreeDeploymentFunc;
			public static Func<string> SearchXmlFileFunc;
			public static Func<string> BuildServerFunc;
			public static Func<string> PrintViewFunc;
			public static Func<string> FormatAssemblyFunc;
			public static Func<string> AddGroupFunc;
			public static Func<string> LoadClientFunc;
			public static Func<string> TestFileFunc;
			public static Func<string> InsertComponentFunc;
			/// <summary>
			/// LowerBoundFunc, UpperBoundFunc, ActiveKeyFunc, PrimaryKeyFunc and StateKeyFunc yield
			/// ints; the other fields yield strings.
			/// </summary>
			public static Func<int> LowerBoundFunc;
			public static Func<int> UpperBoundFunc;
			public static Func<string> ListDockingPaneFunc;
			public static Func<int> ActiveKeyFunc;
			public static Func<string> ClearPluginFunc;
			public static Func<int> PrimaryKeyFunc;
			public static Func<int> StateKeyFunc;
			public static Func<string> FormatDialogFunc;

			/// <summary>
			/// Shared instance behind every cached delegate, created by
			/// ToolbarHelper.SearchXmlFile().
			/// </summary>
			public static readonly Texts Instance = ToolbarHelper.SearchXmlFile();

			#endregion

			#region Methods

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal string FreeDeployment()
			{
				return NetworkEventArgs.SearchXmlFile(6);
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal string SearchXmlFile()
			{
				return NetworkEventArgs.SearchXmlFile(17);
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal string BuildServer()
			{
				return NetworkEventArgs.SearchXmlFile(32);
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal string PrintView()
			{
				return NetworkEventArgs.SearchXmlFile(45);
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal string FormatAssembly()
			{
				return NetworkEventArgs.SearchXmlFile(52);
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal string AddGroup()
			{
				return NetworkEventArgs.SearchXmlFile(65);
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal string LoadClient()
			{
				return NetworkEventArgs.SearchXmlFile(74);
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal string TestFile()
			{
				return NetworkEventArgs.SearchXmlFile(85);
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal string InsertComponent()
			{
				return NetworkEventArgs.SearchXmlFile(102);
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal int LowerBound()
			{
				// Feeds the exclusive lower bound of SearchXmlFile's key range.
				return 859;
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal int UpperBound()
			{
				// Feeds the exclusive upper bound of SearchXmlFile's key range.
				return 3000;
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal string ListDockingPane()
			{
				return NetworkEventArgs.SearchXmlFile(111);
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal int ActiveKey()
			{
				// Feeds the key whose nonzero uint value makes PrintView return the ClearPlugin
				// text.
				return 1040;
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal string ClearPlugin()
			{
				return NetworkEventArgs.SearchXmlFile(130);
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal int PrimaryKey()
			{
				// Feeds the key whose absence, together with state 1, makes PrintView return the
				// FormatDialog text.
				return 868;
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal int StateKey()
			{
				// Feeds the key whose value PrintView compares with 1.
				return 860;
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal string FormatDialog()
			{
				return NetworkEventArgs.SearchXmlFile(135);
			}

			#endregion
		}
	}
}
