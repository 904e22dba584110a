/*
 * Turns a reinforced-section model's computed data into text blocks in a 2D scene and draws strain
 * labels on section edges. ShowResults asks the partial class's builders for groups of text lines
 * and keeps only the non-empty groups. When isBuilt is set, most groups also need their
 * SetupPresenter output flag. It then pours the groups in a fixed order into at most two text
 * cells. AppendLineText fills the current cell up to a line budget, and FlushTextCell turns the
 * buffered text into a Scene2D and resets the budget. DrawLabel works on its own: it places one
 * strain text item for a section edge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Common;
using CI.GeomItemPresentation;
using CI.Presentation2D;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.ReinforcedSection;
using CI.SceneDrw2D;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ReinfSectResults;
using GALVENO.UI.ReinfSectPresenter;
using CI.GiCL2D;
using GALVENO.Services.StrainsBasedMethod;
using CI.BasicTypes;
using GALVENO.Services.Common;
using CI.ConcreteResults;
using GALVENO.Services;
using GALVENO.UI.ContentPresentersFrameworks;
using GALVENO.UI.Services.Concrete.ReinfSectResults;
using GALVENO.UI.PresentersCommon;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    /// <summary>
    /// Статический класс, предназначенный для описания логики создания графических изображений модели сечения в 2D-сцене.
    /// </summary>
    public static partial class ReinfSectionModelPresenter
    {
        /// <summary>
        /// Collects the text groups, splits them across two stacked text cells of about sheetCount
        /// - 1 lines each, and adds the result to sceneLocal at (0, deformedPoints). If every group
        /// comes back null or empty, nothing is drawn.
        /// </summary>
        private static void ShowResults(IReinforcedSectModel model,
            IReinforcedSection sect, 
            Scene2D sceneLocal,
            SetupPresenter lay, 
            double zeroStrain,
            double deformedPoints,
            bool isBuilt, 
            int sheetCount)
        {
            
            // Maps each group heading to its lines. Only groups with at least one line are stored,
            // so a later TryGetValue miss leaves listData null, and AppendLineText treats null as
            // nothing to add.
            var dataDict = new Dictionary<string, IList<string>>();
            // The shared static MinimumLength is set before any builder runs: 50 when isBuilt is
            // true, 30 otherwise.
            MinimumLength = isBuilt ? 50 : 30;
            // вывести в лог строку с графической информацией о ненапряженном сечении
            var listCodesums = BuildSectionLabels(model, sect);
            if ((listCodesums != null)  && (listCodesums.Count() > 0))
            {
                dataDict.Add(Uout.S(855), listCodesums);
            }

            // вывести в лог строку с графической информацией об исходных данных для конечноэлементной модели опалубочного чертежа сечения
            IList<string> listResOfAddData;
            // With isBuilt false, every group is collected. With isBuilt true, each group needs
            // its own SetupPresenter flag. The section labels (855) and shell data (1016) are
            // collected either way.
            if (!isBuilt || lay.IsOutputReinforcement)
            {
                listResOfAddData = BuildReinforcementLines(model, sect, lay, zeroStrain);
                if (listResOfAddData != null)
                    if (listResOfAddData.Count() > 0)
                    {
                        dataDict.Add(Uout.S(880), listResOfAddData);
                    }
            }
            // вывести в лог строку с графической информацией о параметрах обжатия
            if (!isBuilt || lay.IsOutputComponents)
            {
                listResOfAddData = BuildComponentNotes(model, sect, lay, zeroStrain);
                if (listResOfAddData != null)
                    if (listResOfAddData.Count() > 0)
                    {
                        dataDict.Add(Uout.S(907), listResOfAddData);
                    }

                // вывести в лог строку с графической информацией о начальной геометрии НДС модели сечения
                listResOfAddData = CreateStringDataForInitGeometrySectModel(model, sect, lay);
                if (listResOfAddData != null)
                    if (listResOfAddData.Count() > 0)
                    {
                        dataDict.Add(Uout.S(821), listResOfAddData);
                    }

                // вывести в лог строку с графической информацией о НДС модели каркаса сечения
                listResOfAddData = CreateStrDataSectReinfSpaceReinBarsModel(model, sect, lay);
                if (listResOfAddData != null)
                    if (listResOfAddData.Count() > 0)
                    {
                        dataDict.Add(Uout.S(836), listResOfAddData);
                    }
            }

            // вывести в лог строку с графической информацией о выводе данных о геометрии НДС модели сечения
            if (!isBuilt || lay.IsOutputResults)
            {
                listResOfAddData =
                    CollectSectionResults(model, sect, lay, zeroStrain);
                if ((listResOfAddData != null) && (listResOfAddData.Count() > 0))
                {
                    dataDict.Add(Uout.S(928), listResOfAddData);
                }

                // вывести в лог строку с графической информацией о выводе данных о НДС модели каркаса сечения
                listResOfAddData =
                    CollectSectionResultsIfAny(model, sect, lay, zeroStrain);
                if ((listResOfAddData != null) && (listResOfAddData.Count() > 0))
                {
                    dataDict.Add(Uout.S(947), listResOfAddData);
                }
            }

            // вывести в лог строку с графической информацией о НДС нагрузки при обжатии
            if (!isBuilt || lay.IsOutputLoads)
            {
                listResOfAddData = CreateStringDataForLoadAction(model, sect, lay, zeroStrain, false);
                if (listResOfAddData != null)
                    if (listResOfAddData.Count() > 0)
                    {
                        dataDict.Add(Uout.S(968), listResOfAddData);
                    }

                // вывести в лог строку с графической информацией о НДС сукупной нагрузки
                listResOfAddData = CreateStringDataForLoadAction(model, sect, lay, zeroStrain, true);
                if (listResOfAddData != null)
                    if (listResOfAddData.Count() > 0)
                    {
                        dataDict.Add(Uout.S(989), listResOfAddData);
                    }
            }

            // вывести в лог строку с графической информацией о параметрах оболочки
            listResOfAddData = CreateStringDataSectReinforcedSectModelShellModel(sect);
            if (listResOfAddData != null)
                if (listResOfAddData.Count() > 0)
                {
                    dataDict.Add(Uout.S(1016), listResOfAddData);
                }

            // The layout below treats count as the lines left in the current cell, index as the
            // next cell slot (0 or 1) and strXml as the text not yet flushed. All three are passed
            // by ref, so each step depends on the state the previous step left.
            if (dataDict.Count > 0) 
            {
                // Holds only two cells, one above the other. FlushTextCell ignores any flush after
                // the second cell is filled, so text beyond two cells is not placed.
                Scene2D[,] auxScene = new Scene2D[2, 1];
                VM.UIServicesCSharpTestApp.DevConsoleTrace.CalcObjRDKey();

                // The budget is one line less than sheetCount. For example, sheetCount 5 gives 4
                // lines per cell before AppendLineText reports the cell full.
                int count = sheetCount - 1;
                int index = 0;
                IList<string> listData = null;
                string strXml = string.Empty;
                dataDict.TryGetValue(Uout.S(855), out listData);
                // A true result means the budget ran out while this group still had lines, so the
                // filled cell is emitted at once.
                if (AppendLineText(listData, ref count, ref index, ref strXml))
                {
                    FlushTextCell(auxScene, ref strXml, ref index, ref count, sheetCount);
                }

                bool ull = dataDict.TryGetValue(Uout.S(880), out listData);
                if (AppendLineText(listData, ref count, ref index, ref strXml))
                {
                    FlushTextCell(auxScene, ref strXml, ref index, ref count, sheetCount);
                }
                
                bool ulSh = dataDict.TryGetValue(Uout.S(907), out listData);
                if (listData != null)
                {
                    // Before the group is appended in the first cell, it is checked against the
                    // space left. If its length minus one still exceeds count, the first cell is
                    // flushed so the group starts in the second cell. The minus one matches the
                    // single extra line AppendLineText allows. For example, with 2 lines left, a
                    // 3-line group stays in the cell and a 4-line group moves on.
                    if (listData.Count() - 1 > count && index < 1)
                    {
                        FlushTextCell(auxScene, ref strXml, ref index, ref count, sheetCount);
                    }
                }
                if (AppendLineText(listData, ref count, ref index, ref strXml))
                {
                    FlushTextCell(auxScene, ref strXml, ref index, ref count, sheetCount);
                }

                bool ull1 = dataDict.TryGetValue(Uout.S(821), out listData);
                if (listData != null)
                {
                    if (listData.Count() - 1 > count && index < 1)
                    {
                        FlushTextCell(auxScene, ref strXml, ref index, ref count, sheetCount);
                    }
                }

                if (AppendLineText(listData, ref count, ref index, ref strXml))
                {
                    FlushTextCell(auxScene, ref strXml, ref index, ref count, sheetCount);
                }

                bool ulSj = dataDict.TryGetValue(Uout.S(836), out listData);
                if (listData != null && (listData.Count() - 1 > count && index < 1))
                {
                    FlushTextCell(auxScene, ref strXml, ref index, ref count, sheetCount);
                }

                if (AppendLineText(listData, ref count, ref index, ref strXml))
                {
                    FlushTextCell(auxScene, ref strXml, ref index, ref count, sheetCount);
                }

                bool ulSk = dataDict.TryGetValue(Uout.S(928), out listData);
                if (listData != null)
                {
                    // From this group on, the comparison uses the full length with no minus one.
                    // With 2 lines left, a 3-line group already moves to the second cell.
                    if (listData.Count() > count && index < 1)
                    {
                        FlushTextCell(auxScene, ref strXml, ref index, ref count, sheetCount);
                    }
                }

                if (AppendLineText(listData, ref count, ref index, ref strXml))
                {
                    FlushTextCell(auxScene, ref strXml, ref index, ref count, sheetCount);
                }

                bool ulSl = dataDict.TryGetValue(Uout.S(947), out listData);
                if (listData != null)
                {
                    if (listData.Count() > count && index < 1)
                    {
                        FlushTextCell(auxScene, ref strXml, ref index, ref count, sheetCount);
                    }
                }

                if (AppendLineText(listData, ref count, ref index, ref strXml))
                {
                    FlushTextCell(auxScene, ref strXml, ref index, ref count, sheetCount);
                }

                dataDict.TryGetValue(Uout.S(968), out listData);
                if (listData != null)
                {
                    if (listData.Count() > count && index < 1)
                    {
                        FlushTextCell(auxScene, ref strXml, ref index, ref count, sheetCount);
                    }
                }

                if (AppendLineText(listData, ref count, ref index, ref strXml))
                {
                    FlushTextCell(auxScene, ref strXml, ref index, ref count, sheetCount);
                }

                bool ulSo = dataDict.TryGetValue(Uout.S(989), out listData);
                if (listData != null)
                {
                    if (listData.Count() > count && index < 1)
                    {
                        FlushTextCell(auxScene, ref strXml, ref index, ref count, sheetCount);
                    }
                }

                if (AppendLineText(listData, ref count, ref index, ref strXml))
                {
                    FlushTextCell(auxScene, ref strXml, ref index, ref count, sheetCount);
                }

                dataDict.TryGetValue(Uout.S(1016), out listData);
                if (listData != null)
                {
                    if (listData.Count() > count && index < 1)
                    {
                        FlushTextCell(auxScene, ref strXml, ref index, ref count, sheetCount);
                    }
                }

                if (AppendLineText(listData, ref count, ref index, ref strXml))
                {
                    FlushTextCell(auxScene, ref strXml, ref index, ref count, sheetCount);
                }

                // Emits whatever text is still buffered after the last group, unless both cells
                // are already taken.
                if (string.CompareOrdinal(strXml, string.Empty) != 0)
                {
                    FlushTextCell(auxScene, ref strXml, ref index, ref count, sheetCount);
                }

                double aTextHight = -0.003;
                // Adds the two-cell block to sceneLocal with a fixed text height of -0.003 and its
                // anchor at (0, deformedPoints).
                ISceneItem descItState = AddDescItStateData_ReinfSectModelTotal(sceneLocal, auxScene, 0.0,
                    new Point(0.0, deformedPoints), aTextHight, null);
            }
        }

        /// <summary>
        /// Renders the buffered text as one top-left aligned text item in a new Scene2D and stores
        /// it in the next cell slot. It then clears the buffer, advances index and refills count
        /// from сount, which callers pass as sheetCount.
        /// </summary>
        private static void FlushTextCell(Scene2D[,] aScene, ref string auxXmlString, ref int index, 
            ref int count,  int сount)
        {
            // Only slots 0 and 1 exist. Once index reaches 2, the call returns without clearing
            // the text or changing count.
            if (index > 1)
            {
                return;
            }
            double fontSize = VM.UIServicesCSharpTestApp.DevConsoleTrace.CalcObjRDKey();
            Scene2D textScene = new Scene2D();
            ISceneItem textItem = textScene.AddText(auxXmlString, fontSize, new Point(), 0.0,
                Scene2D.TextAlign.TopLeft, null, null);
            aScene[index, 0] = textScene;
            auxXmlString = string.Empty;
            index++;
            // Each new cell gets the same budget as the first, that is, сount - 1 lines.
            count = сount - 1;
        }

        /// <summary>
        /// Appends a group's lines to the buffer, each followed by Constants.DSPC_UnderLine, while
        /// count stays positive. It returns true only when the budget reaches zero with lines still
        /// pending. A null list adds nothing and returns false.
        /// </summary>
        private static bool AppendLineText(IList<string> auxStringList, ref int count, ref int index,
            ref string auxXmlString)
        {
            bool result = false;
            if (auxStringList != null)
            {
                int i = 0;
                // Each appended line uses one unit of count. If count is already 0 on entry, no
                // line is appended, and the checks below decide the result.
                while ((count > 0) && (i < auxStringList.Count()))
                {
                    auxXmlString += auxStringList.ElementAt(i) + Constants.DSPC_UnderLine;
                    count--;
                    i++;
                }

                // Lines left over when the budget runs out are not carried into the next cell.
                // Either the single last line is squeezed in, or a marker replaces the rest.
                if (count == 0)
                {
                    if (i < auxStringList.Count())
                    {
                        // For example, with a budget of 4, a 5-line group gets all 5 lines because
                        // only one is left over. A 6-line group gets 4 lines plus the Uout.S(1027)
                        // text. A 3-line group fits, leaves count at 1 and returns false.
                        if (i == auxStringList.Count() - 1)
                        {
                            auxXmlString += auxStringList.ElementAt(i) + Constants.DSPC_UnderLine;
                        }
                        else
                        {
                            auxXmlString += Uout.S(1027);
                        }

                        result = true;
                    }
                }
            }            
            return result;
        }

        /// <summary>
        /// Computes the deformed coordinates at an edge point and adds one strain text item for it.
        /// The item is built by CreateGeomItemPresentOne_TxtStrainsState and placed by
        /// AddGeomItemPresentOne_TxtStrainsState.
        /// </summary>
        private static void DrawLabel(GALVENO.Services.Concrete.SectionModel.ISectCompModel comp,
            CI.Common.PlaneDeformation planeType,
            Scene2D sceneLocal,
            SetupPresenter planeu, 
            double deformedUlt,
            double fromHelperIfDeltaHFinalResult,
            double minStrainZ,
            int sectionOrientationAcrossScreen, 
            bool isLimitPatternSide, 
            bool addStrainVal,
            Point recEdge, 
            Point polyVertOne,
            Point polyVertTwo, 
            string[] neutrOrStrainAxis, 
            GiCL2D.IPolygonReader polReader,
            object poly_DataEntity)
        {            
            // Reference offset from the polygon side. The next steps compare it with the edge
            // point's distance to the line through the two vertices.
            double at = 0.05;
            Point project = PointHelper.Project(polyVertOne, polyVertTwo, recEdge);
            // The vertices are replaced only when the projection distance equals 0.05 to within
            // 1e-10. The new segment is parallel and shifted by the difference between 0.05 and
            // that distance. The old vertices stay if the helper returns null or anything other
            // than two points.
            if (MathHelper.IsEqual(VectorHelper.Lenght(project - recEdge), at, 1e-10))
            {
                Point[] newPts = MathHelper.GetShiftedParallelSegmentHCoord(polyVertOne, polyVertTwo, -(at - VectorHelper.Lenght(project - recEdge)));
                if ((newPts != null) && (newPts.Length == 2))
                {
                    polyVertOne = newPts[0];
                    polyVertTwo = newPts[1];
                }
            }

            double deformedHorizX = 0.0;
            double deformedZ = 0.0;
            // If the model gives no deformed Z and X values at recEdge.X for this plane, no label
            // is drawn.
            if (!comp.TryGetZAndXCoordDeformIfPlaneDeform(planeType, recEdge.X, out deformedZ, out deformedHorizX))
            {
                return;
            }

            string strainForText = MathHelper.StrainValueToString(deformedHorizX, deformedZ);

            // The deformed flag needs strain output switched on and a non-zero Z (tolerance 1e-9).
            // The horizontal value must also match minStrainZ within 0.001 and Z must match
            // fromHelperIfDeltaHFinalResult within 1e-10. Otherwise the flag stays false.
            bool isDeformed = false;
            if (!planeu.IsOutputStrains)
            {
                isDeformed = false;
            }
            else if (!MathHelper.IsNull(deformedZ, 1e-9) 
                && MathHelper.IsEqual(deformedHorizX, minStrainZ, 0.001) 
                   && MathHelper.IsEqual(deformedZ, fromHelperIfDeltaHFinalResult, 1e-10))
            {
                isDeformed = true;
            }

            double angle = 0.0;
            // The text is rotated only for labels that should show a strain value and are not
            // flagged as deformed. The plane's GetAngleOfStressLine value is taken as a slope and
            // turned into degrees by atan·180/π. For example, a value of 1 gives 45°. In every
            // other case the angle stays 0.
            if (addStrainVal && !isDeformed)
            {
                angle = Math.Atan(planeType.GetAngleOfStressLine()) * 180 /
                   Math.PI;
            }

            // The strain string serves both as the text inside the built presentation and as the
            // caption passed to the add call. The item is added with scale 1.0, rotation 0.0 and a
            // zero offset point.
            ISceneItem itemItem = AddGeomItemPresentOne_TxtStrainsState(sceneLocal,
                CreateGeomItemPresentOne_TxtStrainsState(recEdge, polyVertOne, polyVertTwo, polReader,
                    neutrOrStrainAxis,
                    strainForText, sectionOrientationAcrossScreen, 
                    planeu, 
                    deformedUlt,
                    planeu.IsOutputStresses,
                    isDeformed,
                    isLimitPatternSide, 
                    angle, 
                    poly_DataEntity,
                    VM.UIServicesCSharpTestApp.DevConsoleTrace.GetXmlForData()),
                1.0, 
                0.0, 
                new Point(), 
                strainForText,
                null,
                "");

        }
    }
}
