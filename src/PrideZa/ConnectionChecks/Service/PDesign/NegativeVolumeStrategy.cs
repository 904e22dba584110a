/*
 * Supplies pre-design values for a solid (negative volume) item. Its only calculation sets the
 * initial added lengths at both member ends, while pre-design and weld autodesign return the data
 * unchanged. The rounding precisions are copied from the settings once, at construction.
 * PrepareCommandData caches the solid parameter together with its location member and plate.
 */
using CI.ApplicationSettings.PreDesign;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Geometry3D;
using PrideZa.Translation;
using PrideZa.ConnectionBasicTypes;
using System;
using System.Collections.Generic;
using SyneLin.WsLibCssService;

namespace PrideZa.ConnectionChecks.Service.PDesign
{
	public class NegativeVolumeStrategy : PDStrategyBase<SolidData, ISolidParam>
	{
		/// <summary>
		/// Rounding plates in [mm]
		/// </summary>
		private readonly double roundPlate;

		/// <summary>
		/// Rounding bolt grid [mm]
		/// </summary>
		private readonly double roundGrid;

		/// <summary>
		/// Rounding thickness in [mm]
		/// </summary>
		private readonly double roundThickness;

		/// <summary>
		/// Rounding weld size in [mm]
		/// </summary>
		private readonly double roundWeld;

		/// <summary>
		/// These three fields are filled by PrepareCommandData from the solid parameter.
		/// </summary>
		private ISolidParam solidParam;
		private IConnectedBeam locMember;
		private IConnectionPart locPlate;
		public NegativeVolumeStrategy(IPDSettings pDSettings) : base(pDSettings)
		{
			this.roundPlate = pDSettings.PrecisionRoundingPlate;
			this.roundGrid = pDSettings.PrecisionRoundingBoltGrid;
			this.roundThickness = pDSettings.PrecisionRoundingPltThickness;
			this.roundWeld = pDSettings.PrecisionRoundingWeld;
		}

		protected override void PrepareCommandData(IPDInput pDInput)
		{
			solidParam = pDInput.Parameter as ISolidParam;
			locMember = solidParam.LocMember;
			locPlate = solidParam.LocPlate;
		}

		protected override SolidData CalculateInitDesignEquations(SolidData newSolidData, IPDInput pDInput)
		{
			// Length of one inch in metres.
			double inch = 0.0254;
			// With RoundUp the length is 4 × 0.0254 = 0.1016 m, otherwise it is 0.1 m. Both added
			// lengths receive the same value.
			double len = pDSettings.PreferredRounding == PreferredRounding.RoundUp ? 4 * inch : 0.1;
			newSolidData.AddedMemberLen1 = newSolidData.AddedMemberLen2 = len;
			return newSolidData;
		}

		protected override SolidData CalculatePreDesignEquations(SolidData newSolidData, IPDInput pDInput)
		{
			// No pre-design equations apply, so the incoming data passes through.
			return newSolidData;
		}

		protected override SolidData CalculateWeldsAutodesign(SolidData commandData, IPDInput pDInput, Action<IEnumerable<IWeld>, IDictionary<int, IBaseCheckResData>, WeldData, IPDInput> weldsAutodesignAction)
		{
			// The weld autodesign callback is never invoked here.
			return commandData;
		}
	}
}
