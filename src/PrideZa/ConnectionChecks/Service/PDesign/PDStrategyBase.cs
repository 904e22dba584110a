using System;
using System.Collections.Generic;
using System.Linq;
using CI.ApplicationSettings.PreDesign;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionChecks.Service.PDesign
{
	/// <summary>
	/// Base of the pre-design strategies: takes the command data of the operation's parameter and runs the
	/// step the pre-design type asks for (initial equations, pre-design equations or the weld sizing).
	/// </summary>
	public abstract class PDStrategyBase<TData, TParam> : IPDStrategy
		where TData : class, IConnectionCmdData
		where TParam : class
	{
		protected readonly IPDSettings pDSettings;

		protected PDStrategyBase(IPDSettings pDSettings)
		{
			this.pDSettings = pDSettings;
		}

		public virtual IPDDesignData Design(IPDInput pDInput, PreDesignType preDesignType)
		{
			if (!(pDInput.Parameter is TParam))
			{
				throw new InvalidOperationException(SyneLin.Connections.Properties.Resources.PreDesign_UknownParam);
			}

			TData data = (pDInput.Parameter as ICommandData<TData>)?.MyData;
			if (data == null)
			{
				return null;
			}

			PrepareCommandData(pDInput);
			switch (preDesignType)
			{
				case PreDesignType.Initdesign:
					data = CalculateInitDesignEquations(data, pDInput);
					break;
				case PreDesignType.Predesign:
					// The pre-design equations refine what the initial equations set.
					data = CalculatePreDesignEquations(CalculateInitDesignEquations(data, pDInput), pDInput);
					break;
				case PreDesignType.PredesignWeldsToFullStrength:
					data = CalculateWeldsAutodesign(data, pDInput, (welds, checks, weldData, input) => SizeWelds(welds, weldData, input, WeldDesignApproach.Resistance));
					break;
				case PreDesignType.PredesignWeldsToMinDuctility:
					data = CalculateWeldsAutodesign(data, pDInput, (welds, checks, weldData, input) => SizeWelds(welds, weldData, input, WeldDesignApproach.ResistanceRatio));
					break;
				case PreDesignType.PredesignWeldCapacityEstimation:
					data = CalculateWeldsAutodesign(data, pDInput, EstimateWeldsFromChecks);
					break;
				default:
					throw new NotSupportedException(preDesignType.ToString());
			}

			return data == null ? null : new PDDesignData { ConnectionCmdDatas = new IConnectionCmdData[] { data } };
		}

		protected abstract void PrepareCommandData(IPDInput pDInput);

		protected virtual TData CalculateInitDesignEquations(TData commandData, IPDInput pDInput)
		{
			return commandData;
		}

		protected virtual TData CalculatePreDesignEquations(TData commandData, IPDInput pDInput)
		{
			return commandData;
		}

		protected virtual TData CalculateWeldsAutodesign(TData commandData, IPDInput pDInput, Action<IEnumerable<IWeld>, IDictionary<int, IBaseCheckResData>, WeldData, IPDInput> weldsAutodesignAction)
		{
			return commandData;
		}

		/// <summary>The thickest plate made by the operation, of the given part type when one is given.</summary>
		protected IPlate GetThickestPlate(IEnumerable<IPlate> plates, int operationId, ConnectionPartType? partType = null)
		{
			return plates?
				.Where(p => p.OperationId == operationId && (partType == null || p.PartType == partType.Value))
				.OrderByDescending(p => p.Thickness)
				.FirstOrDefault();
		}

		/// <summary>The weld check results of the plate's welds, by weld id.</summary>
		protected IDictionary<int, IBaseCheckResData> GetWeldChecksOfPlate(IPDInput pDInput, IPlate plate)
		{
			var res = new Dictionary<int, IBaseCheckResData>();
			var weldChecks = pDInput.CheckResults?.Welds;
			if (weldChecks == null || plate?.MyWelds == null)
			{
				return res;
			}

			foreach (IWeld weld in plate.MyWelds)
			{
				if (weldChecks.TryGetValue(weld.Id, out WeldCheckResData check))
				{
					res[weld.Id] = check;
				}
			}

			return res;
		}

		/// <summary>The welds of the designed operation whose weld parameters hold the values of <paramref name="weldData"/>.</summary>
		protected IList<IWeld> GetWeldsByParam(IEnumerable<IWeld> welds, WeldData weldData, IPDInput pDInput)
		{
			int? operationId = (pDInput.Parameter as ICommandData<TData>)?.MyData?.OperationId;
			return (welds ?? Enumerable.Empty<IWeld>())
				.Where(w => (operationId == null || w.OperationId == operationId.Value)
					&& w.Parameters is IWeldDataParam p && weldData != null
					&& p.WeldType == weldData.WeldType
					&& p.WeldMaterialName == weldData.WeldMaterialName
					&& p.Size == weldData.Size
					&& p.BeginOffset == weldData.BeginOffset
					&& p.EndOffset == weldData.EndOffset
					&& p.IntermittentLength == weldData.IntermittentLength
					&& p.IntermittentGap == weldData.IntermittentGap)
				.ToList();
		}

		/// <summary>Sets the weld size to the largest size the pre-design algorithm gives for the welds.</summary>
		private void SizeWelds(IEnumerable<IWeld> welds, WeldData weldData, IPDInput pDInput, WeldDesignApproach approach)
		{
			double? maxSize = null;
			IWeld maxWeld = null;
			foreach (IWeld weld in welds)
			{
				double? size = WeldStrategy.WeldPreDesignAlgoritmus(weld, pDSettings, pDInput.CodeType, approach);
				if (size.HasValue && (maxSize == null || size.Value > maxSize.Value))
				{
					maxSize = size;
					maxWeld = weld;
				}
			}

			if (maxSize.HasValue)
			{
				weldData.Size = maxSize.Value;
				if (string.IsNullOrEmpty(weldData.WeldMaterialName))
				{
					weldData.WeldMaterialName = StrategyHelper.GetWeldWorstMaterialName(maxWeld, out _);
				}
			}
		}

		/// <summary>Sets the weld size to the largest thickness the weld checks designed for the welds.</summary>
		private static void EstimateWeldsFromChecks(IEnumerable<IWeld> welds, IDictionary<int, IBaseCheckResData> checks, WeldData weldData, IPDInput pDInput)
		{
			double? maxSize = null;
			foreach (IWeld weld in welds)
			{
				if (checks != null && checks.TryGetValue(weld.Id, out IBaseCheckResData check) && check is WeldCheckResData weldCheck
					&& (maxSize == null || weldCheck.DesignedThickness > maxSize.Value))
				{
					maxSize = weldCheck.DesignedThickness;
				}
			}

			if (maxSize.HasValue)
			{
				weldData.Size = maxSize.Value;
			}
		}
	}
}
