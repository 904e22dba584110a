/*
 * Turns a stored weld property into a WeldData entity. ConvertFromLibData reads the weld property
 * from a command's property bag and passes it to ConvertFromObject. ConvertFromObject resolves the
 * material through the provider and maps the weld type code.
 */
using WeldData = PrideZa.DataModel.Materials.Welding.WeldData;
using SyneLin.Connections.Data;
using PrideZa.DataModel.Materials.Welding;

namespace PrideZa.DataModel.Connection.Converters.DataContract;

public static class WeldDataConverter
{
	public static WeldData ConvertFromObject(ConModeler.ConnectionPlugIn.WeldDataCmdProp weldDataCmdProp, IModelMaterialProvider materialProvider)
	{
		// Any code with the Intermittent flag set yields the IntermittentWeldData subtype;
		// otherwise a plain WeldData gets the same three fields.
		if (weldDataCmdProp.WeldType.HasFlag(WeldTypeCode.Intermittent))
		{
			return new IntermittentWeldData
			{
				Material = materialProvider.GetWeldMaterial(weldDataCmdProp.Material),
				Size = weldDataCmdProp.Size,
				Type = ConvertWeldType(weldDataCmdProp.WeldType)
			};
		}

		return new WeldData
		{
			Material = materialProvider.GetWeldMaterial(weldDataCmdProp.Material),
			Size = weldDataCmdProp.Size,
			Type = ConvertWeldType(weldDataCmdProp.WeldType)
		};
	}

	/// <summary>
	/// Matches exact code values only, so a code that equals none of the listed values falls back
	/// to KFillet instead of throwing. The half-vee and divided single-bevel codes both map to
	/// BWeldHalfVWSided.
	/// </summary>
	private static Common.Enums.WeldType ConvertWeldType(WeldTypeCode weldType)
	{
		Common.Enums.WeldType result;
		switch (weldType)
		{
			case WeldTypeCode.KFillet:
				result = Common.Enums.WeldType.KFillet;
				break;
			case WeldTypeCode.KSmooth:
				result = Common.Enums.WeldType.KSmooth;
				break;
			case WeldTypeCode.KConcave:
				result = Common.Enums.WeldType.KConcave;
				break;
			case WeldTypeCode.BWeldBeveled:
				result = Common.Enums.WeldType.BWeldBeveled;
				break;
			case WeldTypeCode.BWeldHalfVeeSided:
				result = Common.Enums.WeldType.BWeldHalfVWSided;
				break;
			case WeldTypeCode.BWeldDividedSingleBeveled:
				result = Common.Enums.WeldType.BWeldHalfVWSided;
				break;
			case WeldTypeCode.BWeldDividedDoubleBeveled:
				result = Common.Enums.WeldType.BWeldDoubleVWSided;
				break;
			default:
				result = Common.Enums.WeldType.KFillet;
				break;
		}

		return result;
	}

	public static WeldData ConvertFromLibData(SyneLin.WsLib.LibItemData libData, IModelMaterialProvider materialProvider)
	{
		// Key 105 holds the weld property object.
		var weldDataCmdProp = libData.ReadObject<ConModeler.ConnectionPlugIn.WeldDataCmdProp>(105);
		return ConvertFromObject(weldDataCmdProp, materialProvider);
	}
}
