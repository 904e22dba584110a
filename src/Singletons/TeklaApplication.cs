/*
 * Connects the BimApiApplication base to a CAD host. The constructor keeps the logger, persistence
 * holder and importer, then hands OnImportRequested and OnObjectsImported to InstanceHolder832 and
 * SentinelRomeo as callbacks. Both callbacks call RelayAlpha on the shared importer. After that,
 * the first looks up the host's parent process through WMI and the second commits persistence.
 * Select and Deselect drive the model selector and log any exception instead of rethrowing it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using SyneLin.OpenModel;
using PrideZa.Plugin;
using PrideZa.TeklaStructuresPlugin;
using PrideZa.TeklaStructuresPlugin.BimApi;
using ConnectionPoint = PrideZa.TeklaStructuresPlugin.BimApi.ConnectionPoint;
using PrideZa.TeklaStructuresPlugin.Importers;
using Tekla.Structures.Model;
using PrideZa.BimApi;
using PrideZa.BimImporter;
using Identifier = Tekla.Structures.Identifier;

namespace Singletons;

internal class TeklaApplication : BimApiApplication
{

    private readonly IPluginLogger logger;

    private readonly IPersistenceHolder persistence;

    private readonly Importer importer;

    public TeklaApplication(IPluginLogger logger, IPersistenceHolder persistence, Importer importer, IIdeaModel model, IGeometryProvider geometryProvider, string workingDirectory)
       : base(logger, model, importer, geometryProvider, workingDirectory)
	{
		LogWriter.Invoke(logger, "Applicationconstructor", null);


		this.logger = logger;
		this.persistence = persistence;
		this.importer = importer;
		if (logger != null)
		{
			SingletonHolder122.Invoke(logger, Sentinel3.InvokeStatic(SingletonHolder027.Invoke(this), "Application ..."), null);
		}

		InstanceHolder832.InvokeStatic(this, OnImportRequested);
		SentinelRomeo.InvokeStatic(this, OnObjectsImported);
	}

	protected override string ApplicationName => "Application";

	public override bool IsCAD()
	{
		return true;
	}

	/// <summary>
	/// Queries Win32_Process in root\CIMV2 for the id that SentinelHolder139 returns and reads that
	/// row's ParentProcessId. Any exception yields null, which OnImportRequested checks before
	/// using the result.
	/// </summary>
	public static Process FindTeklaProcess()
	{
		try
		{
			int processId = SentinelHolder139.Invoke(InstanceHolder1102.InvokeStatic());
			string query = InstanceHolder0862.InvokeStatic("SELECT * FROM Win32_Process WHERE ProcessId = {0}", processId);
			ManagementObjectSearcher searcher = SingletonHolder106.InvokeStatic("root\\CIMV2", query);
			ManagementObjectCollection.ManagementObjectEnumerator enumerator = SingletonHolder0652.Invoke(InstanceHolder011.Invoke(searcher));
			Sentinel67.Invoke(searcher);
			bool hasResult = SharedHolder034.Invoke(enumerator);
			// The value is unboxed as uint and then converted to int. A boxed value of another
			// type would throw here and end in the catch.
			return SingletonSlot015.InvokeStatic((int)(uint)SentinelHolder128.Invoke(InstanceHolder1202.Invoke(enumerator), "ParentProcessId"));
		}
		catch
		{
			return null;
		}
	}

	private void OnImportRequested(CountryCode countryCode, RequestedItemsType requestedType)
	{
		IPluginLogger startLogger = logger;
		if (startLogger != null)
		{
			LogWriter.Invoke(startLogger, "RedrawAllModels", null);
		}
		RelayAlpha.Invoke(importer);
		Process teklaProcess = FindTeklaProcess();
		if (teklaProcess != null)
		{
			Sentinel134.InvokeStatic(InstanceHolder059.Invoke(teklaProcess));
		}
		IPluginLogger endLogger = logger;
		if (endLogger != null)
		{
			LogWriter.Invoke(endLogger, "..", null);
		}
	}

	private void OnObjectsImported(IEnumerable<IIdeaObject> importedObjects)
	{
		RelayAlpha.Invoke(importer);
		// The commit happens only after RelayAlpha returns. If that call throws, nothing is
		// committed and the exception reaches the caller.
		persistence.Commit();
		IPluginLogger currentLogger = logger;
		if (currentLogger != null)
		{
			LogWriter.Invoke(currentLogger, "Redraw - Highlite only", null);
		}
	}

	protected override void Select(IEnumerable<IIdeaObject> objects)
	{
		try
		{
			// The HazelBeacon list goes to the selector before the null or empty check, so an
			// empty request still gets this step.
			ArrayList emptySelection = HazelBeacon.InvokeStatic();
			bool cleared = InstanceHolder0603.Invoke(SelectorProvider.InvokeStatic(), emptySelection);
			if (objects == null || objects.Count() == 0)
			{
				return;
			}
			// Each object expands to zero or more model objects. For example, a connection point
			// with three tokens gives three SignalCharlie lookups, and any nulls among them are
			// dropped by the Where below. A throwing object contributes nothing instead of
			// aborting the others.
			ArrayList array = ArrayListBuilder.InvokeStatic(objects.SelectMany<IIdeaObject, object>((IIdeaObject obj) =>
			{
				try
				{
					IIdeaPersistentObject ideaPersistentObject = obj as IIdeaPersistentObject;
					if (ideaPersistentObject != null)
					{
						if (!(obj is ConnectionPoint connectionPoint))
						{
							Identifier identifier = SignalEcho.InvokeStatic(SingletonHolder1274.Invoke(TokenAccessor.Invoke(ideaPersistentObject)));
							Model model = AnchorIndia.InvokeStatic();
							List<object> list = SingletonHolder0313.InvokeStatic();
							InstanceHolder0282.Invoke(list, SignalCharlie.Invoke(model, identifier));
							return list;
						}
						// If the tokens are not a List<PersistenceToken>, the as-cast gives null
						// and Select throws, which the catch turns into an empty result.
						return (TokensAccessor.Invoke(connectionPoint) as List<PersistenceToken>).Select<PersistenceToken, object>((PersistenceToken token) =>
						{
							Identifier identifier2 = SignalEcho.InvokeStatic(SingletonHolder1274.Invoke(token));
							return SignalCharlie.Invoke(AnchorIndia.InvokeStatic(), identifier2);
						}).ToList();
					}
					// Objects without persistence yield an empty sequence, as do objects whose
					// lookup throws.
					return Enumerable.Empty<object>();
				}
				catch
				{
					return Enumerable.Empty<object>();
				}
			}).Where((object item) => item != null)
				.ToArray());
			bool selected = InstanceHolder0603.Invoke(SelectorProvider.InvokeStatic(), array);
		}
		catch (Exception exception)
		{
			// Failures are logged under the same message OnObjectsImported uses and are not
			// rethrown.
			InstanceHolder1193.Invoke(logger, "Redraw - Highlite only", exception);
		}
	}

	/// <summary>
	/// Repeats only the first step of Select, with the same logging on failure.
	/// </summary>
	protected override void Deselect()
	{
		try
		{
			ArrayList emptySelection = HazelBeacon.InvokeStatic();
			bool cleared = InstanceHolder0603.Invoke(SelectorProvider.InvokeStatic(), emptySelection);
		}
		catch (Exception exception)
		{
			InstanceHolder1193.Invoke(logger, "Redraw - Highlite only", exception);
		}
	}
}
