/*
 * Works out a first design for a column widener from the geometry and plates of the column it is
 * attached to. The base strategy class supplies the settings. PrepareCommandData stores the column
 * parameter, and the other methods read those fields, so it must run first.
 * CalculateInitDesignEquations sets defaults and a size taken from the column's bounding box.
 * CalculatePreDesignEquations then sets the shape parameters, thickness and weld size from the
 * column plates and the operation's welds, and writes the widener thickness back onto connected
 * plates before sizing welds. CalculateWeldsAutodesign passes the welds of one buffer plate to a
 * caller-supplied weld design action.
 */
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using CI.ApplicationSettings.PreDesign;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionChecks.Service;
using PrideZa.ConnectionChecks.Service.PDesign;

namespace PrideZa.ConnectionChecks.Service.PDesign
{
    public class WidenerStrategy : PDStrategyBase<ColumnWidenerData, IColumnWidenerParam>
    {
        private IColumnWidenerParam columnWidenerParam;
        private IConnectedBeam column;
        private IConnectionPart connectedPlate;

        public WidenerStrategy(IPDSettings pDSettings) : base(pDSettings)
        {
        }

        protected override void PrepareCommandData(IPDInput pDInput)
        {
            // The input parameter must implement IColumnWidenerParam; otherwise the cast gives
            // null and the next line throws.
            this.columnWidenerParam = pDInput.Parameter as IColumnWidenerParam;

            this.column = columnWidenerParam.Column;
            this.connectedPlate = columnWidenerParam.ConnectedPlate;
        }

        protected override ColumnWidenerData CalculateInitDesignEquations(ColumnWidenerData newWidenerData, IPDInput pDInput)
        {
            // Throws if the column has no plates; the material name is only set when that first
            // plate's material is steel.
            var matSteel = column.Plates.Values.First().Material as IMatSteel;
            if (matSteel != null)
            {
                newWidenerData.PlateMaterialName = string.Format("#{0}", matSteel.Id);
            }

            // Segment part code 4 makes CalculatePreDesignEquations take the thickness from the
            // thinnest web plate.
            newWidenerData.SegmentPartCode = 4;
            newWidenerData.PositionCode = PositionCode.BothSides;
            newWidenerData.Weld.WeldType = WeldTypeCode.Fillet;

            var bbox = column.BoundingBoxInLcs;
            // Both sizes come from the column's bounding box height in its own LCS. Example: a
            // height of 450 gives 200 wide and 300 high before rounding to the plate precision.
            double widthTmp = bbox.Height / 2.25;
            double heightTmp = bbox.Height / 1.5;

            newWidenerData.Width = CI.Mathematics.Rounding.Mround2(widthTmp, pDSettings.PrecisionRoundingPlate);
            newWidenerData.Height = CI.Mathematics.Rounding.Mround2(heightTmp, pDSettings.PrecisionRoundingPlate);

            newWidenerData.WidenerShapeCode = PlateShapeCode.Triangular;

            // Both shape parameters get 1 when PreferredRounding equals 1, else 0.02.
            newWidenerData.ShapeParam1 = newWidenerData.ShapeParam2 = pDSettings.PreferredRounding == (PreferredRounding)1 ? 1 : 0.02;
            
            return newWidenerData;
        }

        protected override ColumnWidenerData CalculatePreDesignEquations(ColumnWidenerData newWidenerData, IPDInput pDInput)
        {
            // Keeps the plates whose PartType has either of its two lowest bits set, thinnest
            // first, so FirstOrDefault below picks the thinnest one.
            var plates = column.Plates.Values.Where(plt => ((int)plt.PartType & 3) > 0).OrderBy(p => p.Thickness);
            var webs = column.Plates.Values.Where(plt => plt.PartType == ConnectionPartType.Web).OrderBy(p => p.Thickness);

            var jointPltx = plates?.FirstOrDefault();
            var webPlt = webs?.FirstOrDefault();

            // These searches run only over the bit-filtered plates, so each one comes back null
            // when no such plate exists.
            var flangePlate = plates.Where(plt => plt.PartType == (ConnectionPartType)2).OrderBy(p => p.Thickness).FirstOrDefault();
            var knPlt = plates.Where(plt => plt.PartType == (ConnectionPartType)1).OrderBy(p => p.Thickness).FirstOrDefault();

            
            // Shape parameters are recalculated only for shapes with the WithFlange bit; other
            // shapes keep the values set at init.
            if (((int)newWidenerData.WidenerShapeCode & (int)PlateShapeCode.WithFlange) > 0)
            {
                // Fallback order: thinnest flagged plate, then thinnest web, then any column
                // plate. The loop below only runs when a flagged plate with an outline exists.
                IPlate myJointPlt;
                if (jointPltx != null)
                    myJointPlt = jointPltx;
                else if (webPlt != null)
                    myJointPlt = webPlt;
                else
                    myJointPlt = column.Plates.Values.FirstOrDefault();

                CI.Geometry3D.BoundingBox3D bbox = new CI.Geometry3D.BoundingBox3D();

                if (myJointPlt != null)
                {
                    double widthCalc;
                    if (jointPltx != null && myJointPlt.OriginalGeometry?.Outline?.Segments != null)
                    {
                        foreach (var seg in myJointPlt.OriginalGeometry?.Outline?.Segments)
                        {
                            // Segment end points are moved into the plate's own LCS, so the box
                            // width is measured along the plate's local axes.
                            CI.Geometry3D.IPoint3D sPoint = myJointPlt.LCS.TransformToLCS(seg.StartPoint as CI.Geometry3D.IPoint3D);
                            CI.Geometry3D.IPoint3D ePoint = myJointPlt.LCS.TransformToLCS(seg.EndPoint as CI.Geometry3D.IPoint3D);
                            bbox.Inflate(sPoint);
                            bbox.Inflate(ePoint);
                        }

                        widthCalc = bbox.Width;
                        widthCalc = CI.Mathematics.Rounding.Mround2(widthCalc, pDSettings.PrecisionRoundingPlate);
                    }
                    else
                    {
                        // With no flagged plate, or no outline of it, ten times the plate
                        // thickness is used as the width, rounded with the thickness precision.
                        // Example: 12 thick gives 120.
                        widthCalc = CI.Mathematics.Rounding.Mround2(myJointPlt.Thickness * 10, pDSettings.PrecisionRoundingPltThickness);
                    }
                    // The first shape parameter is the chosen plate's thickness rounded down to
                    // the thickness precision.
                    double lengthCalc = CI.Mathematics.Rounding.Mround2(myJointPlt.Thickness, pDSettings.PrecisionRoundingPltThickness, "down");

                    newWidenerData.ShapeParam1 = lengthCalc;
                    newWidenerData.ShapeParam2 = widthCalc;
                }
            }

            double? thickness;
            // The segment part code chooses which plate gives the thickness, and default uses the
            // thinnest bit-filtered plate.
            switch (newWidenerData.SegmentPartCode)
            {
                case 4:
                    thickness = webPlt?.Thickness;
                    break;
                case 2:
                    thickness = flangePlate?.Thickness;
                    break;
                case 1:
                    thickness = knPlt?.Thickness;
                    break;
                default:
                    thickness = jointPltx?.Thickness;
                    break;
            }

            // When no matching plate exists, the thickness keeps whatever value it already had.
            if (thickness.HasValue)
            {
                thickness = CI.Mathematics.Rounding.Mround2(thickness.Value, pDSettings.PrecisionRoundingPltThickness, "down");
                newWidenerData.Thickness = thickness.Value;
            }

            //weldSize
             
            IWeld weldAutodesiged = null;
            // Only welds created by this widener's operation are considered.
            var currentWelds =  pDInput.ConnectionModel.Welds.Values.Where(w => w.OperationId == columnWidenerParam.OperationId);
            if (currentWelds.Any())
            {
                var butWelds = currentWelds.Where(w => w.WeldType == WeldTypeCode.ButtWeld).ToList();
                
                // True only when every weld of the operation is a butt weld.
                if (butWelds.Count() == currentWelds.Count())
                {
                    // Expects each butt weld to have a second connected part; that part being a
                    // buffer plate marks the weld to size.
                    var welWithBuffPlt = butWelds.Find(w => (w.ConnectedParts[1] as IPlate)?.PartType == ConnectionPartType.BufferPlate);
                    var buffPlteNew = welWithBuffPlt?.ConnectedParts[1] as IPlate;

                    if (buffPlteNew != null)
                    {
                        // The buffer plate is given the new thickness before the weld is designed,
                        // so the weld size is based on it.
                        buffPlteNew.Thickness = newWidenerData.Thickness;

                        weldAutodesiged = welWithBuffPlt;
                        // If the weld algorithm returns no size, the current weld size is kept.
                        newWidenerData.Weld.Size = WeldStrategy.WeldPreDesignAlgoritmus(
                            weldAutodesiged,
                            this.pDSettings,
                            pDInput.CodeType)?? newWidenerData.Weld.Size;
                    }
                }
                else 
                {
                    double maxSize = 0;

                    foreach (var w in currentWelds)
                    {
                        // Only non-butt welds joining exactly two parts are sized here.
                        if (w.ConnectedParts.Length == 2 && w.WeldType != WeldTypeCode.ButtWeld)
                        {
                            var plate = w.ConnectedParts[1] as IPlate;

                            if (plate != null)
                            {
                                if (plate.PartType == ConnectionPartType.BufferPlate)
                                {
                                    plate.Thickness = newWidenerData.Thickness;
                                }
                                else if ((int)plate.PartType == 1024)
                                {
                                    // Plates of part type 1024 get the first shape parameter as
                                    // their thickness instead of the widener thickness.
                                    plate.Thickness = newWidenerData.ShapeParam1;
                                }

                                double? size = WeldStrategy.WeldPreDesignAlgoritmus(
                                        w,
                                        this.pDSettings,
                                        pDInput.CodeType);
                                
                                // The largest size wins, and its weld is kept for the weld
                                // material lookup below.
                                if (size.HasValue && CI.Extension.IsGreater(size.Value, maxSize))
                                {
                                    maxSize = size.Value;
                                    weldAutodesiged = w;
                                }
                            }
                        }
                    }

                    // Assigned even when no weld gave a size, in which case the size becomes 0.
                    newWidenerData.Weld.Size = maxSize; 
                }
            }
            
            var pltW = column.Plates?.Values?.FirstOrDefault();
            // Overwrites the name set at init with the first column plate's material, or an empty
            // string when that material is not steel.
            newWidenerData.PlateMaterialName = (pltW.Material as IMatSteel is IMatSteel matSteel) ? string.Format("#{0}", matSteel.Id) : string.Empty;

            // A weld material name that is already set is kept. Otherwise the worst material of
            // the chosen weld is used, then the plate material as a fallback.
            if (string.IsNullOrEmpty(newWidenerData.Weld.WeldMaterialName))
                newWidenerData.Weld.WeldMaterialName = (weldAutodesiged != null ? StrategyHelper.GetWeldWorstMaterialName(weldAutodesiged, out _) : null) ?? newWidenerData.PlateMaterialName;

            return newWidenerData;
        }

        protected override ColumnWidenerData CalculateWeldsAutodesign(ColumnWidenerData commandData, IPDInput pDInput, Action<IEnumerable<IWeld>, IDictionary<int, IBaseCheckResData>, WeldData, IPDInput> weldsAutodesignAction)
        {            
            // Looks for the buffer plate that GetThickestPlate returns for this operation; without
            // one, the data comes back unchanged.
            IPlate jointPlate = GetThickestPlate(pDInput.ConnectionModel.AllPlates.Values, columnWidenerParam.OperationId, ConnectionPartType.BufferPlate);
            
            if (jointPlate != null)
            {
                IDictionary<int, IBaseCheckResData> weldChecks = GetWeldChecksOfPlate(pDInput, jointPlate);
                IEnumerable<IWeld> welds = GetWeldsByParam(jointPlate.MyWelds, commandData.Weld, pDInput);
                // The weld checks of the plate and its welds matching the weld parameters are
                // passed to the caller's action, which works on commandData.Weld.
                weldsAutodesignAction(welds, weldChecks, commandData.Weld, pDInput);
            }
            
            return commandData;
        }
    }
}
