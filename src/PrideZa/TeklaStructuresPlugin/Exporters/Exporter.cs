/*
 * Routes each lookup to the exporter registered for its type and caches every non-null result per
 * type and key, so repeated lookups return the same object until ResetMapping clears the cache.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using System;
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace PrideZa.TeklaStructuresPlugin.Exporters;
internal class Exporter : IExportContext, IExportDispatcher
{
	private readonly Dictionary<Type, IExporter> _exporterMap = new Dictionary<Type, IExporter>();

	private readonly Dictionary<(Type, object), object> _exportedObjects = new Dictionary<(Type, object), object>();

	public Model TeklaModel { get; private set; }

	public OpenModel OpenModel { get; set; }

	public ConnectionData ActualConnectionData { get; set; }

	public Point PositionPoint { get; set; }

	public Exporter()
	{
		TeklaModel = new Model();
		PositionPoint = new Point(0.0, 0.0, 0.0);
	}

	public void AddExporter(Type type, IExporter exporter)
	{
		// Dictionary.Add throws if the type already has an exporter, so each type holds exactly
		// one.
		_exporterMap.Add(type, exporter);
	}

	public object GetTeklaStructureObject(Type type, object no)
	{
		var key = (type: type, obj: no);
		if (_exportedObjects.TryGetValue(key, out object value))
		{
			return value;
		}
		if (!_exporterMap.TryGetValue(type, out IExporter exporter))
		{
			throw new Exception("Export Operation - Exporter not found");
		}
		value = exporter.GetTeklaStructureObject(no);
		// Null results are not cached, so the next call asks the exporter again.
		if (value != null)
		{
			_exportedObjects.Add(key, value);
		}
		return value;
	}

	public void ResetMapping()
	{
		_exportedObjects.Clear();
	}
}
