/*
 * Adapts Tekla Structures to the BimApiApplication base. It reports itself as a CAD application,
 * mirrors selection requests into the open Tekla model and reacts to the base's change events.
 * Selection turns each IIdeaObject's persistence tokens into Tekla Identifier strings and looks up
 * the model objects. When data or country settings change, the importer's exchange files are
 * cleared, and a country change also brings the parent process window forward.
 */
using Autofac;
using PrideZa.BimApi;
using PrideZa.BimImporter;
using PrideZa.Plugin;
using PrideZa.TeklaStructuresPlugin;
using PrideZa.TeklaStructuresPlugin.BimApi;
using PrideZa.TeklaStructuresPlugin.Importers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using Tekla.Structures;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;

namespace App.Singletons
{
    class TeklaBimApplication : BimApiApplication
    {
        private readonly IPluginLogger _logger;
        private readonly IPersistenceHost _persistenceHost;
        private readonly Importer _importer;

		/// <summary>
		/// Handlers are attached only after the fields are set, because both handlers use _importer
		/// and the data handler also uses _persistenceHost.
		/// </summary>
		public TeklaBimApplication(IPluginLogger logger, IPersistenceHost persistenceHost, Importer importer, IIdeaModel ideaModel, IGeometryProvider geometryProvider, string uniqueModelId) : base(logger, ideaModel, importer, geometryProvider, uniqueModelId)
		{
			logger.LogDebug("TeklaApplication", null);
			_logger = logger;
			_persistenceHost = persistenceHost;
			_importer = importer;
			logger?.LogInformation(GetType().Name + " start", null);
			DataChanged += TeklaApplication_DataChanged;
			CountrySettingsChanged += TeklaApplication_CountryChanged;
		}

		protected override string ApplicationName => "TeklaStructures";

        public override bool IsCAD() => true;

		/// <summary>
		/// Asks WMI (root\CIMV2, Win32_Process) for the ParentProcessId of the current process and
		/// opens that process; any exception during the query or lookup yields null.
		/// </summary>
		public static Process FindParentProcess()
		{
			Process result;
			try
			{
				Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
				string queryString = $"SELECT ParentProcessId FROM Win32_Process WHERE ProcessId = {currentProcess.Id}";
				ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("root\\CIMV2", queryString);
				ManagementObjectCollection.ManagementObjectEnumerator enumerator = managementObjectSearcher.Get().GetEnumerator();
				managementObjectSearcher.Dispose();
				bool flag = enumerator.MoveNext();
				// WMI returns ParentProcessId boxed as uint, so it is unboxed as uint before
				// narrowing to int.
				result = Process.GetProcessById((int)(uint)enumerator.Current["ParentProcessId"]);
			}
			catch
			{
				result = null;
			}
			return result;
		}

		private void TeklaApplication_CountryChanged(SyneLin.OpenModel.CountryCode arg1, RequestedItemsType arg2)
		{
			IPluginLogger logger = _logger;
			logger?.LogDebug("TeklaApplication_CountryChanged START", null);
			_importer.ClearExchangeFiles();
			Process processByName = FindParentProcess();
			if (processByName != null)
			{
				NativeMethods.SetForegroundWindow((int)processByName.MainWindowHandle);
			}
			IPluginLogger logger2 = _logger;
			logger2?.LogDebug("TeklaApplication_CountryChanged END", null);
		}

		private void TeklaApplication_DataChanged(IEnumerable<IIdeaObject> obj)
		{
			_importer.ClearExchangeFiles();
			_persistenceHost.Initialize();
			IPluginLogger logger = _logger;
			logger?.LogDebug("TeklaApplication_DataChanged", null);
		}

		protected override void Select(IEnumerable<IIdeaObject> objects)
		{
			try {
				// Selecting an empty list clears the current Tekla selection first, so a null or
				// empty request leaves nothing selected instead of keeping the old selection.
				ArrayList arrayList = new ArrayList();
				new ModelObjectSelector().Select(arrayList);
				if (objects == null || objects.Count() == 0) {
					return;
				}
				// GetIdentifiers returns null for objects it cannot map, which ?? turns into an
				// empty sequence; null model objects are then dropped before selecting.
				IEnumerable<object> first = from x in objects.SelectMany(o => GetIdentifiers(o) ?? Enumerable.Empty<object>())
											where x != null
											select x;
				ArrayList objToSel = new ArrayList(first.ToArray());
				bool flag = new ModelObjectSelector().Select(objToSel);
			}
			catch (Exception innerException) {
				_logger.LogError("Tekla.Plugin.SelectionChanged", innerException);
			}
		}


		protected override void Deselect()
        {
            try
            {
                ArrayList arrayList = new ArrayList();
                new ModelObjectSelector().Select(arrayList);
            }
            catch (Exception innerException)
            {
                _logger.LogError("Tekla.Plugin.SelectionChanged", innerException);
            }
        }

        /// <summary>
        /// Returns the Tekla model objects for one IIdeaObject. Returns null when the object is not
        /// persistent, when a connection point's No is not a List&lt;PersistenceToken&gt;, or when
        /// the lookup throws.
        /// </summary>
        private IEnumerable<object> GetIdentifiers(IIdeaObject obj)
        {
            try
            {
                IIdeaPersistentObject ideaPersistentObject = obj as IIdeaPersistentObject;
                if (ideaPersistentObject != null)
                {
                    ConnectionPoint connectionPoint = ideaPersistentObject as ConnectionPoint;
                    if(connectionPoint != null) {
						// This Select is lazy, so connection point lookups run when the caller
						// enumerates them, outside this try; their exceptions reach the catch in
						// Select instead.
						return (connectionPoint.No as List<PersistenceToken>)?.Select((PersistenceToken t) => new Model().SelectModelObject(new Identifier(t.ToString())));
                    }
					Identifier id = new Identifier(((PersistenceToken)ideaPersistentObject.Token).ToString());
					Model model = new Model();
					List<object> objects = new List<object>();
					objects.Add(model.SelectModelObject(id));
					return objects;
                }
            }
            catch
            {
                return null;
            }
			return null;
		}
	}
}
