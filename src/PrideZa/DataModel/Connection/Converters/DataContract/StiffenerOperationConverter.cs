/*
 * Rebuilds a StiffenerOperation entity from a stored operation command by reading values from its
 * property bag under fixed numeric keys. The constructor captures the command, a map from member
 * ids to Member objects and a material provider. Convert reads each key, resolves member
 * references through the map and translates side and location codes through two private switches.
 * It hands plate and weld reading to the shared converters.
 */
using System;
using System.Collections.Generic;
using SyneLin.Connections.Data;
using PrideZa.DataModel.Connection.Entities;
using PrideZa.DataModel.Connection.Enums;
using PrideZa.DataModel.Connection.Immutables;

namespace PrideZa.DataModel.Connection.Converters.DataContract;

public class StiffenerOperationConverter : IOperationConverter
{
	/// <summary>
	/// Source command whose Name, IsActive and Data property bag feed Convert.
	/// </summary>
	private readonly ConModeler.ConnectionPlugIn.OpCommandData _opCommand;

	/// <summary>
	/// Member lookup by id; an id that is not in the map resolves to null.
	/// </summary>
	private readonly IDictionary<int, Member> _memberMap;

	private readonly IModelMaterialProvider _materialProvider;

	public StiffenerOperationConverter(ConModeler.ConnectionPlugIn.OpCommandData opCommand, IDictionary<int, Member> memberMap, IModelMaterialProvider materialProvider)
	{
		_opCommand = opCommand;
		_memberMap = memberMap;
		_materialProvider = materialProvider;
	}

	public Operation Convert()
	{
		var libData = _opCommand.Data;
		var stiffenerOperation = new StiffenerOperation
		{
			Name = _opCommand.Name,
			IsActive = _opCommand.IsActive

		};

		// Key 1 holds the selected member; if its ActualId is not in the map, OnMember stays null
		// instead of throwing.
		stiffenerOperation.OnMember = _memberMap.TryGetValue(libData.ReadObject<ConModeler.ConnectionPlugIn.SelectOpCmdProp>(1).ActualId, out Member value) ? value : null;
		// Key 26 holds a filtered selection, which OperationTargetHelper resolves against the same
		// member map.
		stiffenerOperation.RelatedTo = OperationTargetHelper.FromSimple(libData.ReadObject<ConModeler.ConnectionPlugIn.SelectOpCmdWithFilterSwitchProp>(26), _memberMap);
		stiffenerOperation.Position = ConvertPlateSide(libData.ReadEnum<PlateSideCode>(11));
		// The plate and weld converters read their own keys from libData, so only the bag and the
		// provider are passed.
		stiffenerOperation.PlateData = PlateDataConverter.ConvertFromLibData(libData, _materialProvider);
		stiffenerOperation.Location = ConvertLocation(libData.ReadEnum<PositionCode>(12));
		stiffenerOperation.PositionX = libData.ReadDouble(2);
		stiffenerOperation.Inclination = libData.ReadDouble(3);
		stiffenerOperation.Width = libData.ReadDouble(13);
		stiffenerOperation.OffsetTop = libData.ReadDouble(16);
		stiffenerOperation.OffsetBottom = libData.ReadDouble(17);
		stiffenerOperation.RepeatCount = libData.ReadInt(4);
		stiffenerOperation.Gap = libData.ReadDouble(6);
		stiffenerOperation.ChamferedCorners = libData.ReadBool(14);
		stiffenerOperation.ChamferSize = libData.ReadDouble(15);
		stiffenerOperation.FlangesWeld = WeldDataConverter.ConvertFromLibData(libData, _materialProvider);
		stiffenerOperation.WebsWeld = WeldDataConverter.ConvertFromLibData(libData, _materialProvider);
		return stiffenerOperation;
	}

	/// <summary>
	/// Maps Left and Right directly, Up to UpperSide and Down to LowerSide; any other code throws,
	/// so a new code needs a case here.
	/// </summary>
	private static PlateSide ConvertPlateSide(PlateSideCode plateSideCode)
	{
		PlateSide result;
		switch (plateSideCode)
		{
			case PlateSideCode.Left:
				result = PlateSide.Left;
				break;
			case PlateSideCode.Right:
				result = PlateSide.Right;
				break;
			case PlateSideCode.Up:
				result = PlateSide.UpperSide;
				break;
			case PlateSideCode.Down:
				result = PlateSide.LowerSide;
				break;
			default:
				throw new System.Runtime.CompilerServices.SwitchExpressionException(nameof(plateSideCode));

		}

		return result;
	}

	/// <summary>
	/// Maps each of the four position codes to the Location of the same name; an unlisted code
	/// throws.
	/// </summary>
	private static Location ConvertLocation(PositionCode positionCode)
	{
		Location result;
		switch (positionCode)
		{
			case PositionCode.Circumferential:
				result = Enums.Location.Circumferential;
				break;
			case PositionCode.Top:
				result = Enums.Location.Top;
				break;
			case PositionCode.Bottom:
				result = Enums.Location.Bottom;
				break;
			case PositionCode.Custom:
				result = Enums.Location.Custom;
				break;
			default:
				throw new System.Runtime.CompilerServices.SwitchExpressionException(nameof(positionCode));

		}

		return result;
	}
}
