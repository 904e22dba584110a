/*
 * Declares an import context that looks up objects by type and key and exposes a unit system.
 */
using System;
using SyneLin.OpenModel;

namespace PrideZa.TeklaStructuresPlugin.Importers
{
	internal interface IImportContext
	{
		PrideZa.BimApi.IIdeaObject GetIdeaObject(Type type, object no);

		UnitsSystem BaseUnit { get; }
	}

	/// <summary>
	/// No member has the value 0, so a default UnitsSystem matches neither English nor Metric.
	/// </summary>
	enum UnitsSystem
	{
		English = 1,
		Metric = 2,
	}
}
