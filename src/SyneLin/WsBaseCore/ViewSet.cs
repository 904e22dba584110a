using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace SyneLin.WsBaseCore
{
	internal sealed class ViewSet : IDisposable
	{
		private bool disposed;

		private string productCode;

		private object licenseProperties;

		private const int ReservedValue = 80;

		private bool enabled;

		private readonly int initResult = 1;

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.Diagnostics.DebuggerStepThrough]
		public ViewSet(string appName)
		{
			// The product code is kept because LoadLicenseProperties later takes its first two
			// characters to build a type name.
			productCode = ResolveText(() => WindowConverter.HideStream(100));
			string folderName = ResolveText(() => WindowConverter.HideStream(111));
			// The storage path is the local application data folder, then fixed text, the folder
			// name and more fixed text, joined in that order.
			string storagePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + ResolveText(() => WindowConverter.HideStream(126)) + folderName + ResolveText(() => WindowConverter.HideStream(139));
			string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
			// The result decides whether Enable does anything: a result of 1 leaves the instance
			// permanently inactive.
			initResult = StubResolver.DoInitialize(appName, version, storagePath);
		}

		/// <summary>
		/// Calling this again does nothing once it has succeeded. While the initialisation result
		/// is 1 it does nothing and never sets enabled.
		/// </summary>
		public void Enable()
		{
			if (enabled)
			{
				return;
			}
			if (initResult != 1)
			{
				// The properties must be loaded first, because the info texts and the licence name
				// below are built from them.
				LoadLicenseProperties();
				StubResolver.DoPhdl_RAIW(GetActivationInfoText(), overwrite: true);
				StubResolver.DoPhdl_RVLIW(GetValidLicenseInfoText(), overwrite: true);
				StubResolver.DoPhdl_RPLIW(GetProductLicenseInfoText(), GetProductLicenseName(), overwrite: true);
				// The info windows are registered before the check is started, so the check runs
				// with the texts already in place.
				StubResolver.DoPhdl_SDOTFA();
				StubResolver.DoPhdl_SAC(1);
				StubResolver.DoPhdl_StaCS();
				enabled = true;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.Diagnostics.DebuggerStepThrough]
		private void LoadLicenseProperties()
		{
			string infix = ResolveText(() => WindowConverter.HideStream(146));
			string prefix = ResolveText(() => WindowConverter.HideStream(159));
			// Six parts are joined into a type name; two of them are the prefix and one is the
			// first two characters of the product code. The public static member found on that
			// type is read to get the licence instance.
			object licenseInstance = ActivatorResolver.HideStream(ActivatorScope.HideStream(ComponentSettings.HideStream(DriveTree.HideStream(new string[6] { prefix, infix, DirectoryStream.HideStream(productCode, 0, 2), WindowConverter.HideStream(95), prefix, ResolveText(() => WindowConverter.HideStream(168)) })), ResolveText(() => WindowConverter.HideStream(179)), BindingFlags.Static | BindingFlags.Public), null);
			// The public instance property on the licence object supplies the property collection
			// stored below.
			PropertyInfo dataProperty = ActivatorScope.HideStream(PackageLoader.HideStream(licenseInstance), ResolveText(() => WindowConverter.HideStream(196)), BindingFlags.Instance | BindingFlags.Public);
			licenseProperties = ActivatorResolver.HideStream(dataProperty, licenseInstance);
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.Diagnostics.DebuggerStepThrough]
		private string GetActivationInfoText()
		{
			return string.Empty;
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.Diagnostics.DebuggerStepThrough]
		private string GetValidLicenseInfoText()
		{
			StringBuilder builder = BookmarkHelper.HideStream();
			IEnumerator<KeyValuePair<int, object>> enumerator = ResourceDictionary.HideStream(licenseProperties as ICollection<KeyValuePair<int, object>>);
			try
			{
				while (SolutionAttribute.HideStream(enumerator))
				{
					KeyValuePair<int, object> pair = BuilderHelper.HideStream(enumerator);
					int key = ServerInvoker.HideStream(ref pair);
					// Only keys from 860 to 2999 are listed. For example, 859 and 3000 are skipped
					// and 860 is written.
					if (key <= ResolveNumber(() => 859))
					{
						continue;
					}
					// The key is read again here; it is the same value as the key above.
					if (ServerInvoker.HideStream(ref pair) < ResolveNumber(() => 3000))
					{
						StringBuilder appended = GroupStream.HideStream(builder, FunctionList.HideStream(ResolveText(() => WindowConverter.HideStream(205)), ServerInvoker.HideStream(ref pair), DeviceService.HideStream(ref pair)));
					}
				}
			}
			finally
			{
				if (enumerator != null)
				{
					GroupTree.HideStream(enumerator);
				}
			}
			return FunctionOptions.HideStream(builder);
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.Diagnostics.DebuggerStepThrough]
		private string GetProductLicenseInfoText()
		{
			return string.Empty;
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.Diagnostics.DebuggerStepThrough]
		private string GetProductLicenseName()
		{
			IDictionary<int, object> properties = licenseProperties as IDictionary<int, object>;
			// The value under key 1040 is unboxed as uint, so it must be stored as a uint or the
			// cast throws. Any value other than 0 selects the first name.
			if (DialogTable.HideStream(properties, ResolveNumber(() => 1040), out var firstValue) && firstValue != null && (uint)firstValue > 0u)
			{
				return ResolveText(() => WindowConverter.HideStream(224));
			}
			IDictionary<int, object> otherProperties = licenseProperties as IDictionary<int, object>;
			bool found = DialogTable.HideStream(otherProperties, ResolveNumber(() => 868), out var secondValue);
			DialogTable.HideStream(licenseProperties as IDictionary<int, object>, ResolveNumber(() => 860), out var thirdValue);
			// The second name applies only when key 860 holds the int 1 and key 868 has no value;
			// otherwise the name is empty.
			if (thirdValue != null && (int)thirdValue == 1 && secondValue == null)
			{
				return ResolveText(() => WindowConverter.HideStream(229));
			}
			return string.Empty;
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.Diagnostics.DebuggerStepThrough]
		private void Dispose(bool disposing)
		{
			// Repeated calls are ignored. The flag is set even when disposing is false, so the
			// stop call is skipped on that path.
			if (!disposed)
			{
				if (disposing)
				{
					int stopResult = DomainStack.HideStream();
				}
				disposed = true;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.Diagnostics.DebuggerStepThrough]
		private string ResolveText(Func<string> source)
		{
			return FileSet.HideStream(source);
		}

		[global::System.Diagnostics.DebuggerNonUserCode]
		[global::System.Diagnostics.DebuggerStepThrough]
		private static int ResolveNumber(Func<int> source)
		{
			return PathLoader.HideStream(source);
		}
	}
}
