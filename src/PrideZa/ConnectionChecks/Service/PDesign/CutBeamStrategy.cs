/*
 * Sizes the welds of a cut beam operation in three stages that share the cut parameter and
 * modified beam stored by PrepareCommandData. The init stage finds the model welds built from the
 * parameter's web and flange weld objects, forces them to fillet welds and sizes them through
 * WeldStrategy, filling a missing web or flange size from the other. The pre-design stage sizes
 * from the welds the operation placed on the modified beam. The autodesign stage passes the welds
 * of the thickest flange, web and stiffener plates to a supplied action.
 */
namespace PrideZa.ConnectionChecks.Service.PDesign
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CI;
    using SyneLin.Connections;
    using SyneLin.Connections.Commands;
    using SyneLin.Connections.Data;
    using SyneLin.Connections.Model;
    using PrideZa.ConnectionBasicTypes;
    using CI.ApplicationSettings.PreDesign;

    /// <summary>
    /// Predesign class implementation for <see cref="CutBeamData"/> and <see cref="ICutBeamParam"/>
    /// </summary>
    public class CutBeamStrategy : PDStrategyBase<CutBeamData, ICutBeamParam>
    {
        /// <summary>
        /// Set by PrepareCommandData and read by every later stage, so that call must come first;
        /// its flange and web weld parameters decide which welds are designed.
        /// </summary>
        private ICutBeamParam cutBeamParam;
        private IConnectedBeam modifiedBeam;

        public CutBeamStrategy(IPDSettings pDSettings) : base(pDSettings)
        {
        }

        protected override void PrepareCommandData(IPDInput pDInput)
        {
            this.cutBeamParam = pDInput.Parameter as ICutBeamParam;
            this.modifiedBeam = cutBeamParam.ModifiedObject;
        }

        protected override CutBeamData CalculateInitDesignEquations(CutBeamData newCutBeamData, IPDInput pDInput)
        {
            // With interface operands, == compares references, so only a weld built from the very
            // parameter object held by the cut parameter is found; with no such weld, or no welds
            // at all, the result is null.
            var weldBeam = pDInput.ConnectionModel.Welds?.Values?.FirstOrDefault(w => w.Parameters == this.cutBeamParam?.Weld);
            var weldFlange = pDInput.ConnectionModel.Welds?.Values?.FirstOrDefault(w => w.Parameters == this.cutBeamParam?.FlangesWeld);

            double? cutFlangesWeldSize = 0.0;
            double? cutBeamsWeldSize = 0.0;

            string flangeMatName = string.Empty;
            string cutBeamMatName = string.Empty;
            // Each call returns false and leaves its size at 0.0 when the weld was not found;
            // otherwise the size holds the pre-design result, which may be null.
            bool cutBeamWelded = this.InitWeldSizeToData(weldBeam, newCutBeamData.Weld, pDInput, ref cutBeamsWeldSize);
            bool cutFlangesWelded = this.InitWeldSizeToData(weldFlange, newCutBeamData.FlangesWeld, pDInput, ref cutFlangesWeldSize);

            // When only one of the two welds exists, its size is copied to the other data so both
            // carry the same fillet. For example, a flange weld designed at 0.005 with no web weld
            // gives a web weld size of 0.005. With both or neither found, the data stays as set
            // above.
            if (!cutBeamWelded && cutFlangesWelded)
            {
                newCutBeamData.Weld.Size = (double)(cutFlangesWeldSize ?? newCutBeamData.FlangesWeld.Size);
                newCutBeamData.Weld.WeldMaterialName = cutBeamMatName;
                newCutBeamData.Weld.WeldType = WeldTypeCode.StraightLinedFillet;
            }
            else if (cutBeamWelded && !cutFlangesWelded)
            {
                newCutBeamData.FlangesWeld.Size = (double)(cutBeamsWeldSize ?? newCutBeamData.Weld.Size);
                newCutBeamData.FlangesWeld.WeldMaterialName = flangeMatName;
                newCutBeamData.FlangesWeld.WeldType = WeldTypeCode.StraightLinedFillet;
            }

            return newCutBeamData;
        }

        protected override CutBeamData CalculatePreDesignEquations(CutBeamData newCutBeamData, IPDInput pDInput)
        {
            // Only the first web weld and the first flange weld are used, and if one kind is
            // missing the other stands in for it, so both data sizes then come from the same weld.
            var (webs, flanges) = ConnectedBeamTools.GetWeldsForOperationAndMember(pDInput.ConnectionModel, cutBeamParam.OperationId, this.modifiedBeam, false);

            IWeld web = webs != null ? webs.FirstOrDefault() : null;
            IWeld flange = flanges != null ? flanges.FirstOrDefault() : null;

            if (web != null || flange != null)
            {
                var weldSize = WeldStrategy.WeldPreDesignAlgoritmus(web ?? flange, this.pDSettings, pDInput.CodeType, WeldDesignApproach.Resistance);
                // A null pre-design result, e.g. for an unsupported material, keeps the existing data size.
                newCutBeamData.Weld.Size = (double)(weldSize ?? newCutBeamData.Weld.Size);
                weldSize = WeldStrategy.WeldPreDesignAlgoritmus(flange ?? web, this.pDSettings, pDInput.CodeType, WeldDesignApproach.Resistance);
                newCutBeamData.FlangesWeld.Size = (double)(weldSize ?? newCutBeamData.FlangesWeld.Size);
            }
            
            return newCutBeamData;
        }

        /// <summary>
        /// Returns whether the weld exists. The type is set to fillet on both the model weld and
        /// the data before sizing, because WeldPreDesignAlgoritmus reads the weld's type to pick
        /// its formula. A null result keeps the data's previous size, while the ref still receives
        /// null.
        /// </summary>
        private bool InitWeldSizeToData(IWeld weld, WeldData weldData, IPDInput pDInput, ref double? newSize)
        {
            if (weld == null)
            {
                return false;
            }
            else
            {
                weld.WeldType = WeldTypeCode.StraightLinedFillet;
                weldData.WeldType = WeldTypeCode.StraightLinedFillet;
                newSize = WeldStrategy.WeldPreDesignAlgoritmus(weld, this.pDSettings, pDInput.CodeType, WeldDesignApproach.Resistance);
                weldData.Size = (double)(newSize ?? weldData.Size);
                return true;
            }
        }

        /// <inheritdoc/>
        protected override CutBeamData CalculateWeldsAutodesign(CutBeamData commandData, IPDInput pDInput, Action<IEnumerable<IWeld>, IDictionary<int, IBaseCheckResData>, WeldData, IPDInput> weldsAutodesignAction)
        {
            // Configuration for Flanges
            if (this.cutBeamParam.FlangesWeld != null)
            {
                // Only the thickest flange plate is designed, and only when the cut parameter has
                // a flange weld; its welds are filtered by the flange weld data before the action
                // sees them.
                var flange = this.cutBeamParam.ModifiedObject.Plates.Values.Where(p => p.IsFlange()).MaxByOrDefault(p => p.Thickness);
                if (flange != null)
                {
                    var checksByWeldId = this.GetWeldChecksOfPlate(pDInput, flange);

                    var flangeWelds = GetWeldsByParam(flange.MyWelds, commandData.FlangesWeld, pDInput);
                    weldsAutodesignAction(flangeWelds, checksByWeldId, commandData.FlangesWeld, pDInput);
                }
            }

            // Configuration for Web
            if (this.cutBeamParam.Weld != null)
            {
                var web = this.cutBeamParam.ModifiedObject.Plates.Values
                            .Where(p => p.PartType.HasFlag(ConnectionPartType.Web))
                            .MaxByOrDefault(p => p.Thickness);
                if (web != null)
                {
                    var checksByWeldId = this.GetWeldChecksOfPlate(pDInput, web);
                    var webWelds = GetWeldsByParam(web.MyWelds, commandData.Weld, pDInput);
                    weldsAutodesignAction(webWelds, checksByWeldId, commandData.Weld, pDInput);
                }

                // The stiffener uses the web weld data, so it is designed only when the cut
                // parameter has a web weld, whether or not a flange weld exists.
                var stiffener = this.cutBeamParam.ModifiedObject.Plates.Values
                             .Where(p => p.PartType.HasFlag(ConnectionPartType.Stiffener))
                             .MaxByOrDefault(p => p.Thickness);
                if (stiffener != null)
                {
                    var checksByWeldId = this.GetWeldChecksOfPlate(pDInput, stiffener);
                    var stiffenerWelds = GetWeldsByParam(stiffener.MyWelds, commandData.Weld, pDInput);
                    weldsAutodesignAction(stiffenerWelds, checksByWeldId, commandData.Weld, pDInput);
                }
            }

            return commandData;
        }
    }
}
