/*
 * Resolves OpenModel object ids to Tekla handles through exporters registered per type, caching
 * each non-null handle by type and id. Exporters must be added with AddExporter before any lookup,
 * and ResetMapping empties the cache but keeps the registrations. It also holds the Tekla model,
 * the OpenModel, the current connection data and a position point that starts at the origin.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Model;
using PrideZa.TeklaBasePlugin;
using System;
using System.Collections.Generic;
using Point = Tekla.Structures.Geometry3d.Point;

namespace PrideZa.TeklaStructuresPlugin.Exporters
{
	/// <summary>
	/// Exporter
	/// </summary>
	internal class Exporter : IExportContext, IExportDispatcher
	{
		private readonly Dictionary<Type, IExporter> _exporterMap = new Dictionary<Type, IExporter>();
		private readonly Dictionary<(Type,object), object> _exportedObjects = new Dictionary<(Type, object), object>();


		/// <summary>
		/// Constructor
		/// </summary>
		public Exporter()
		{
			TeklaModel = new Tekla.Structures.Model.Model();
			PositionPoint = new Point(0, 0, 0);
		}

		/// <summary>
		/// Tekla model
		/// </summary>
		public Tekla.Structures.Model.Model TeklaModel { get; private set; }


		/// <summary>
		/// OpenModel
		/// </summary>
		public OpenModel OpenModel { get; set; }

		public ConnectionData ActualConnectionData { get; set; }

		public Point PositionPoint { get; set; }
		public void AddExporter(Type type, IExporter exporter)
		{
			this._exporterMap[type] = exporter;
		}

		/// <summary>
		/// get Tekla structure object for OpenModel objectsIds
		/// </summary>
		public object GetTeklaStructureObject(Type type, object no)
		{
			(Type, object) key = (type, no);
			if (_exportedObjects.TryGetValue(key, out object h))
				return h;

			// An unregistered type throws KeyNotFoundException from this indexer, so the null
			// check below only catches an exporter registered as null.
			var _exporter = this._exporterMap[type];
			if (_exporter == null)
			{
				throw new Exception("Exporter not implemented");
			}

			object handle = _exporter.GetTeklaHandle(no);
			// Null handles are not cached, so a later call asks the exporter again.
			if (handle != null)
			{
				_exportedObjects[key] = handle;
			}

			return handle;
		}

		public void ResetMapping()
		{
			_exportedObjects.Clear();
		}
	}
}
