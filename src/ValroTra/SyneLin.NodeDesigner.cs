/*
 * Wraps an initialization step and a one-time enable sequence around license data read through
 * reflection. The constructor builds a path under the local application data folder and passes
 * appName, that path and a string derived from a UriBuilder to ImageList, keeping the integer
 * result. Enable acts only when that result is not 1 and only until it succeeds once. In that case
 * it first fills licenseData, then turns that data into strings and passes them on to several
 * calls. Dispose marks the instance disposed, and its cleanup call runs at most once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace ValroTra
{
	internal sealed class NodeDesigner : IDisposable
	{
		/// <summary>
		/// Set once disposal has run, so later Dispose calls skip the cleanup call.
		/// </summary>
		private bool reasonMap;
		private string productCode;
		private object licenseData;
		private const int childVariable = 80;
		private bool enabled;
		/// <summary>
		/// Defaults to 1, which Enable treats as nothing to do; the constructor overwrites it.
		/// </summary>
		private readonly int initResult = 1;

		public NodeDesigner(string appName)
		{
			this.productCode = this.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50179));
			string text = this.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50190));
			// Combines LocalApplicationData with three more segments, the second being text.
			string text2 = CommandEditor.RebuildBookmark(OptionsFactory.RebuildBookmark(Environment.SpecialFolder.LocalApplicationData), this.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50205)), text, this.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50218)));
			// Uses the same ToolbarQueue, StubFactory, ComponentEditor, RegistryManager chain as
			// AddinSerializer.
			string text3 = RegistryManager.RebuildBookmark(ComponentEditor.RebuildBookmark(StubFactory.RebuildBookmark(ToolbarQueue.RebuildBookmark())));
			this.initResult = ImageList.RebuildBookmark(appName, text3, text2);
		}
		public void Enable()
		{
			// Returns early once enabled; when initResult is 1, enabled never becomes true and
			// every call re-checks.
			if (this.enabled)
			{
				return;
			}
			if (this.initResult != 1)
			{
				// Must run first, because OpenLine and ExitEditor read the licenseData it sets.
				this.RebuildBookmark();
				int headerResult = VectorSite.RebuildBookmark(this.GetHeaderText(), true);
				int entriesResult = ActionService.RebuildBookmark(this.OpenLine(), true);
				int detailResult = PluginContext.RebuildBookmark(this.LoadToolbar(), this.ExitEditor(), true);
				ReferenceStream.RebuildBookmark();
				int stateResult = EditorSite.RebuildBookmark(1);
				int finalResult = ActivatorTree.RebuildBookmark();
				this.enabled = true;
			}
		}
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private void RebuildBookmark()
		{
			string text = this.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50225));
			string prefix = this.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50238));
			// The type name is joined from six pieces in order: prefix, text, ImageSet's result
			// for productCode with 0 and 2, a fixed string, prefix again, and a suffix; a public
			// static member on that type is read with a null target to get instance.
			object instance = SymbolHelper.RebuildBookmark(ProjectSite.RebuildBookmark(DeviceConverter.RebuildBookmark(ReferenceAttribute.RebuildBookmark(new string[]
			{
				prefix,
				text,
				ImageSet.RebuildBookmark(this.productCode, 0, 2),
				ClientDesigner.RebuildBookmark(1431),
				prefix,
				this.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50247))
			})), this.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50258)), BindingFlags.Static | BindingFlags.Public), null);
			// A public instance property is read from instance, and its value becomes licenseData.
			PropertyInfo property = ProjectSite.RebuildBookmark(DatabaseEventArgs.RebuildBookmark(instance), this.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50275)), BindingFlags.Instance | BindingFlags.Public);
			this.licenseData = SymbolHelper.RebuildBookmark(property, instance);
		}
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private string GetHeaderText()
		{
			return string.Empty;
		}
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private string OpenLine()
		{
			System.Text.StringBuilder stringBuilder = TemplateSerializer.RebuildBookmark();
			// licenseData is treated as a collection of int-to-object pairs.
			IEnumerator<KeyValuePair<int, object>> enumerator = Context.RebuildBookmark(this.licenseData as ICollection<KeyValuePair<int, object>>);
			try
			{
				while (XmlFileLayout.RebuildBookmark(enumerator))
				{
					KeyValuePair<int, object> keyValuePair = SolutionLayout.RebuildBookmark(enumerator);
					int key = TextFileSerializer.RebuildBookmark(ref keyValuePair);
					// Keys up to 859 and from 3000 upward are skipped, so key 860 is formatted
					// while 859 and 3000 are not.
					if (key <= RebuildBookmark(() => 859))
					{
						continue;
					}
					if (TextFileSerializer.RebuildBookmark(ref keyValuePair) >= RebuildBookmark(() => 3000))
					{
						continue;
					}
					// Each remaining key and value is formatted with one format string and
					// appended.
					SolutionOptions.RebuildBookmark(stringBuilder, DomainService.RebuildBookmark(this.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50284)), TextFileSerializer.RebuildBookmark(ref keyValuePair), GroupContext.RebuildBookmark(ref keyValuePair)));
				}
			}
			finally
			{
				// The enumerator is disposed even if formatting throws.
				if (enumerator != null)
				{
					XmlFileSerializer.RebuildBookmark(enumerator);
				}
			}
			return RegistryManager.RebuildBookmark(stringBuilder);
		}
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private string LoadToolbar()
		{
			return string.Empty;
		}
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private string ExitEditor()
		{
			IDictionary<int, object> data = this.licenseData as IDictionary<int, object>;
			object status = null;
			// Key 1040 is checked first, and a non-zero value returns at once; the value must be a
			// boxed uint, otherwise the cast throws.
			if (MenuList.RebuildBookmark(data, RebuildBookmark(() => 1040), ref status) && status != null && (uint)status > 0u)
			{
				return this.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50303));
			}
			object entry = null;
			bool hasEntry = MenuList.RebuildBookmark(this.licenseData as IDictionary<int, object>, RebuildBookmark(() => 868), ref entry);
			object flag = null;
			bool hasFlag = MenuList.RebuildBookmark(this.licenseData as IDictionary<int, object>, RebuildBookmark(() => 860), ref flag);
			// The second string is returned only when key 860 holds the int 1 and key 868 is
			// missing or null; in every other case the result is empty.
			if (flag != null && (int)flag == 1 && entry == null)
			{
				return this.RebuildBookmark(() => ClientDesigner.RebuildBookmark(50308));
			}
			return string.Empty;
		}
		public void Dispose()
		{
			this.RebuildBookmark(true);
			SelectionToken.RebuildBookmark(this);
		}
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private void RebuildBookmark(bool reasonMap)
		{
			// The cleanup call runs only on the first disposal and only when called with true.
			if (!this.reasonMap)
			{
				if (reasonMap)
				{
					FunctionQueue.RebuildBookmark();
				}
				this.reasonMap = true;
			}
		}
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private string RebuildBookmark(Func<string> reasonMap)
		{
			return ConnectionCollection.RebuildBookmark(reasonMap);
		}
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private static int RebuildBookmark(Func<int> reasonMap)
		{
			return FileLoader.RebuildBookmark(reasonMap);
		}
	}
}
