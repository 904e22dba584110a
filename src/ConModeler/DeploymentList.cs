using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using SyneLin.LTools;

namespace ConModeler
{
	/// <summary>
	/// Provider for checking an application deployment and being able to read deployment data.
	/// </summary>
	internal sealed class DeploymentList : IDisposable
	{
		/// <summary>Whether the instance has been disposed.</summary>
		private bool disposed;

		/// <summary>State returned by the deployment initialization.</summary>
		private readonly int state = 1;

		/// <summary>Product name text.</summary>
		private string productName;

		/// <summary>Values of the service proxy.</summary>
		private object proxyValues;

		/// <summary>
		/// This constant is not read anywhere in this class.
		/// </summary>
		private const int DefaultCode = 80;

		/// <summary>Whether the deployment has been enabled.</summary>
		private bool enabled;

		/// <summary>
		/// Initializes a new instance of the <see cref="DeploymentList"/> class.
		/// </summary>
		/// <param name="appName">The appName.</param>
		public DeploymentList(string appName)
		{
			this.productName = this.Evaluate(() => ConditionStream.SelectStream(15));
			string apiDir = this.Evaluate(() => ConditionStream.SelectStream(26));
			// The deployment folder is built under the per-user local application data folder, so
			// each Windows user gets a separate store.
			string deploymentDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
				+ this.Evaluate(() => ConditionStream.SelectStream(41))
				+ apiDir + this.Evaluate(() => ConditionStream.SelectStream(54));

			// The version reported is that of the assembly holding this class, which is not always
			// the entry assembly of the process.
			string entryAssemblyVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

			// The return value decides later behaviour. Enable does its work only when this
			// differs from 1, which is also the field initializer's value.
			this.state = DirectorySettings.DoInitialize(appName, entryAssemblyVersion, deploymentDir);
		}

		/// <summary>
		/// Writes deployment data and enables the deployment.
		/// </summary>
		public void Enable()
		{
			// Enable is idempotent. A second call must not write the deployment data again or
			// restart the steps below.
			if (this.enabled)
			{
				// already called
				return;
			}

			if (this.state != 1)
			{
				// The proxy must be loaded before the state and running-product texts are built,
				// because both read proxyValues.
				this.LoadProxy();

				// These calls run in a fixed order: the three texts are registered first, then the
				// remaining steps run. The instance is marked enabled only after every call
				// returns, so an exception leaves it not enabled.
				DirectorySettings.DoPhdl_RAIW(this.GetApplicationText(), true);
                DirectorySettings.DoPhdl_RVLIW(this.GetStateText(), true);
                DirectorySettings.DoPhdl_RPLIW(this.GetProductText(), this.GetRunningProductText(), true);
                DirectorySettings.DoPhdl_SDOTFA();
                DirectorySettings.DoPhdl_SAC(1);
                DirectorySettings.DoPhdl_StaCS();
				this.enabled = true;
			}
		}

		/// <summary>
		/// Loads the service proxy and reads its values.
		/// </summary>
		private void LoadProxy()
		{
			string apiDir = this.Evaluate(() => ConditionStream.SelectStream(61));
			string proxyDir = this.Evaluate(() => ConditionStream.SelectStream(74));

			// The proxy path is assembled from decoded parts plus the first two characters of the
			// product name. An empty or one-character product name therefore affects the substring
			// call.
			string[] pathParts = new string[]
			{
				proxyDir,
				apiDir,
				BuilderSerializer.SelectStream(this.productName, 0, 2),
				ConditionStream.SelectStream(10),
				proxyDir,
				this.Evaluate(() => ConditionStream.SelectStream(83)),
			};

			var bindingFlags = BindingFlags.Static | BindingFlags.Public;
			// The member is looked up as public static and read with no target, so it needs no
			// instance.
			object connectionProxy = ConnectionProvider.SelectStream(
				StubProvider.SelectStream(
					ServerScope.SelectStream(DatabaseEditor.SelectStream(pathParts)),
					this.Evaluate(() => ConditionStream.SelectStream(94)),
					bindingFlags),
				null);

			// The values property is read as a public instance member of whatever object the
			// static member returned.
			PropertyInfo info = StubProvider.SelectStream(DomainSite.SelectStream(connectionProxy), this.Evaluate(() => ConditionStream.SelectStream(111)), BindingFlags.Instance | BindingFlags.Public);
			this.proxyValues = ConnectionProvider.SelectStream(info, connectionProxy);
		}

		/// <summary>
		/// Gets the application text.
		/// </summary>
		/// <returns>Always <see cref="string.Empty"/>.</returns>
		private string GetApplicationText()
		{
			return string.Empty;
		}

		/// <summary>
		/// Gets the text listing the proxy values with keys between 859 and 3000.
		/// </summary>
		/// <returns>The listed values.</returns>
		private string GetStateText()
		{
			StringBuilder output = PaneResolver.SelectStream();
			IEnumerator<KeyValuePair<int, object>> enumerator = ServerAttribute.SelectStream(this.proxyValues as ICollection<KeyValuePair<int, object>>);

			try
			{
				while (MenuInvoker.SelectStream(enumerator))
				{
					KeyValuePair<int, object> operation = ServerInvoker.SelectStream(enumerator);
					int operationId = MenuAttribute.SelectStream(ref operation);
					// Only keys strictly between 859 and 3000 are listed. For example, 860 and
					// 2999 are included, while 859 and 3000 are excluded.
					if (operationId > Evaluate(() => 859) && MenuAttribute.SelectStream(ref operation) < Evaluate(() => 3000))
					{
						ProcessList.SelectStream(output, DialogSerializer.SelectStream(this.Evaluate(() => ConditionStream.SelectStream(120)), (object)MenuAttribute.SelectStream(ref operation), MethodSet.SelectStream(ref operation)));
					}
				}
			}
			finally
			{
				// The enumerator is disposed even if formatting throws partway through the
				// listing.
				if (enumerator != null)
				{
					VectorList.SelectStream(enumerator);
				}
			}

			return ActivityStack.SelectStream(output);
		}

		/// <summary>
		/// Gets the product text.
		/// </summary>
		/// <returns>Always <see cref="string.Empty"/>.</returns>
		private string GetProductText()
		{
			return string.Empty;
		}

		/// <summary>
		/// Gets the text of the running product, or <see cref="string.Empty"/> if conditions are not met.
		/// </summary>
		/// <returns>Running product text.</returns>
		private string GetRunningProductText()
		{
			IDictionary<int, object> values = this.proxyValues as IDictionary<int, object>;
			object running = null;

			// A nonzero value under key 1040 takes precedence over the checks that follow it.
			if (DomainLoader.SelectStream(values, Evaluate(() => 1040), ref running)
				&& running != null && ((int)running) != 0)
			{
				return this.Evaluate(() => ConditionStream.SelectStream(139));
			}

			object installation = null;
            DomainLoader.SelectStream(this.proxyValues as IDictionary<int, object>, Evaluate(() => 868), ref installation);

			object menuId = null;
			bool found = DomainLoader.SelectStream(this.proxyValues as IDictionary<int, object>, Evaluate(() => 860), ref menuId);

			// The second text is returned only when key 860 holds exactly 1 and key 868 is absent
			// or null. The value of found is not used.
			if (menuId != null && (int)menuId == 1 && installation == null)
			{
				return this.Evaluate(() => ConditionStream.SelectStream(144));
			}

			return string.Empty;
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases the deployment resources.
		/// </summary>
		/// <param name="disposing">A Boolean value indicating whether this method has been called by a call to the <see cref="Dispose()"/> method.</param>
		private void Dispose(bool disposing)
		{
			// A repeated Dispose call does nothing. The class has no finalizer, so the managed
			// branch always runs.
			if (!this.disposed)
			{
				if (disposing)
				{
					// The result is discarded; only the call's side effect matters here.
					int counter = Domain.SelectStream();
				}
				
				this.disposed = true;
			}
		}

		/// <summary>
		/// Evaluates the specified function.
		/// </summary>
		/// <param name="function">The function.</param>
		/// <returns>The text returned by the function.</returns>
		private string Evaluate(Func<string> function)
		{
			return CommandEventArgs.SelectStream(function);
		}

		/// <summary>
		/// Evaluates the specified function.
		/// </summary>
		/// <param name="function">The function.</param>
		private static int Evaluate(Func<int> function)
		{
			return PluginInvoker.SelectStream(function);
		}
	}
}
