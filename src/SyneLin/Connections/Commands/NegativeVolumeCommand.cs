/*
 * Turns a negative volume parameter into the parameter data of an added member or a general plate,
 * chosen by its NvolType. Only the script engine overload of ExecuteCommand does this; the
 * context-only overload throws NotSupportedException.
 */
using PrideZa.Diagnostics;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GraphicModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Extensions;
using SyneLin.Connections.Model;
using SyneLin.Connections.Wrapper;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Model;
using System;
using System.Windows;
using System.Windows.Media.Media3D;

namespace SyneLin.Connections.Commands
{
	/// <summary>
	/// NegativeVolumeCommand
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("953EB411-4423-4AD1-AD63-E14D742ECE0F")]
	public class NegativeVolumeCommand : ConnectionCommandBase
	{
		/// <summary>
		/// NegativeVolumeCommand
		/// </summary>
		public NegativeVolumeCommand()
		{
		}

		/// <summary>
		/// Execute command
		/// </summary>
		/// <param name="context"></param>
		/// <param name="param"></param>
		/// <param name="model"></param>
		/// <returns></returns>
		public override object ExecuteCommand(IScriptExecutionContext context, object param, IConnectionModel model)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Execute command
		/// </summary>
		/// <param name="scriptEngine"></param>
		/// <param name="param"></param>
		/// <param name="model"></param>
		/// <returns></returns>
		public override object ExecuteCommand(IConnectionScriptEngine scriptEngine, object param, IConnectionModel model)
		{
			return ExecuteNegativeVolume(scriptEngine, param, model);
		}

		/// <summary>
		/// Evaluates the negative volume for an added member or a plate
		/// </summary>
		/// <param name="scriptEngine"></param>
		/// <param name="param"></param>
		/// <param name="model"></param>
		/// <returns></returns>
		internal static object ExecuteNegativeVolume(IConnectionScriptEngine scriptEngine, object param, IConnectionModel model)
		{
			// A param that is not an INegativeVolumeParam is not an error here; the method returns
			// this initial null.
			object resultData = null;
			var p = param as INegativeVolumeParam;
			if (p != null)
			{
				switch (p.NvolType)
				{
					case NvolType.Member:
						var mp = p.AddedMemberData;
						// The member data is wrapped with the script engine, and the thicknesses
						// I, J, K and L from the negative volume parameter are copied onto the
						// wrapper before CommandUtils builds the result.
						var newParam = new AddedMemberParamWrp(scriptEngine, mp);

						newParam.ThickI = p.ThickI;
						newParam.ThickJ = p.ThickJ;
						newParam.ThickK = p.ThickK;
						newParam.ThickL = p.ThickL;
						resultData = CommandUtils.GetAdddedMemberParam(scriptEngine.Context, newParam, model);
						break;
					case NvolType.Plate:
						var pp = p.GeneralPlateData;
						// The plate branch works like the member branch, using a
						// GeneralPlateParamWrp, and returns the result of GetGeneralPlateParam
						// unchanged.
						GeneralPlateParamWrp newPlateParam = new GeneralPlateParamWrp(scriptEngine, pp);
						newPlateParam.ThickI = p.ThickI;
						newPlateParam.ThickJ = p.ThickJ;
						newPlateParam.ThickK = p.ThickK;
						newPlateParam.ThickL = p.ThickL;

						var res = CommandUtils.GetGeneralPlateParam(scriptEngine.Context, newPlateParam, model);
						resultData = res;
						break;
					default:
						// Any NvolType other than Member or Plate throws NotSupportedException
						// rather than returning null.
						throw new NotSupportedException();
				}
			}
			return resultData;
		}
	}
}
