/*
 * Turns a connection model into HTML-style bill-of-material sections: a manufacturing-operations
 * table with plate thumbnails, an explanation table, and overall weld, anchor and bolt tables,
 * plus a separate chapter of large plate drawings. The constructor builds four lists from the
 * model at once. BuildInternal and BuildBomLargeDrawing only read those lists and format them. For
 * each operation, AddPlateToBomData fills one BomData record. It merges repeated plates, groups
 * welds by type and size, and counts bolts once per grid. The Have* weld helpers decide which
 * welds share a row. Every drawing is built as a 2D scene, rendered by the scene renderer and
 * saved through the image storage service, which returns the reference that WriteImg embeds.
 */
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using ConModeler.ConnectionPlugIn;
using CI.SceneDrw2D;
using CI.GiCL2D;
using CI.Common;
using CI.Geometry3D;
using CI.Viewer;
using CI.Geometry2D;
using CI.Controls;
using CI.OPE;
using CI.CommonUI;
using ClipperLib;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Viewer;
using PrideZa.Connections.PresentationLogic.Services;
using PrideZa.Connections.Report.Services;
using PrideZa.Connections.Report.Tools;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.SteelCommon.Translations;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using CI.Common.UnitConverters;
using PrideZa.ConnectionChecks.Tools;
using PrideZa.Connections.Report.Converters;
using PrideZa.Connections.Report.DTOs;
using PrideZa.Connections.Report.Providers;
using PrideZa.Models.Connection;
using PrideZa.ReportTools;
using CI;
using PrideZa.SteelCommon.PresentationLogic.Services;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.ConnectionCalculator;
using CI.ApplicationSettings.PreDesign;
using GALVENO.UI.Presentation2D;
namespace PrideZa.Connections.Report.Sections
{
    /// <summary>
    /// Holds the model, services and precomputed lists behind the bill-of-material output. Its two
    /// builders are protected, so only derived types can reach them.
    /// </summary>
    internal abstract class BillOfMaterialBase
    {
        /// <summary>
        /// These converters are static, so every instance shares them. plc formats lengths, thc
        /// formats thicknesses and weld sizes, and scc is passed for name columns.
        /// </summary>
        protected static readonly CI.Common.UnitConverters.PLConverter plc = new CI.Common.UnitConverters.PLConverter();
        private static readonly SpecialCharactersConverter scc = new SpecialCharactersConverter();
        private static readonly CI.Common.UnitConverters.ThicknessUnitConverter thc = new CI.Common.UnitConverters.ThicknessUnitConverter();

        private readonly IConnectionChecksResourceProvider connectionChecksResourceProvider;
        private readonly IConnectionDataModel connectionDataModel;
        private readonly IConnectionModel connectionModel;
        private readonly CultureInfo cultureInfo;
        private readonly IImageStorageService imageStorageService;
        /// <summary>
        /// Each list is filled once in the constructor and read back through the private properties
        /// below.
        /// </summary>
        private readonly Lazy<IList<AnchorData>> lazyAnchorItems;
        private readonly Lazy<IList<BoltData>> lazyBoltItems;
        private readonly Lazy<IList<BomData>> lazyBomItems;
        private readonly Lazy<IList<WeldData>> lazyWeldItems;
        private readonly IScene2DRenderer scene2DRenderer;
        private readonly ISteelSettingsProvider steelSettingsProvider;
        /// <summary>
        /// The two settings differ only in the name prefix: the small one is for table thumbnails
        /// and the big one for full drawings. Each Format is passed to the storage service when an
        /// image is saved.
        /// </summary>
        private readonly Image2DSettings imageSettings = new Image2DSettings(CultureInfo.InvariantCulture, "bom-plate-shape");
        private readonly Image2DSettings imageSettingsBig = new Image2DSettings(CultureInfo.InvariantCulture, "bom-plate-shape-big");

        protected BillOfMaterialBase(IImageStorageService imageStorageService, CultureInfo cultureInfo,
            IScene2DRenderer scene2DRenderer, IConnectionModel connectionModel, IConnectionDataModel connectionDataModel,
            ISteelSettingsProvider steelSettingsProvider, IConnectionChecksResourceProvider connectionChecksResourceProvider)
        {
            // The services and models must be assigned before the four list builders at the end
            // run, because those builders read connectionModel, connectionDataModel and the
            // settings provider.
            this.connectionChecksResourceProvider = connectionChecksResourceProvider;
            this.connectionModel = connectionModel;
            this.connectionDataModel = connectionDataModel;
            this.imageStorageService = imageStorageService;
            this.cultureInfo = cultureInfo;
            this.scene2DRenderer = scene2DRenderer;
            this.steelSettingsProvider = steelSettingsProvider;
            // The Lazy<T>(T value) overload is used here, so every list is built eagerly in the
            // constructor; the Lazy wrappers only hand back the values already computed, and any
            // exception from the model is thrown during construction.
            this.lazyBomItems = new Lazy<IList<BomData>>(this.GetBomItemsForLazyInitialization());
            this.lazyWeldItems = new Lazy<IList<WeldData>>(this.GetBomWeldsForLazyInitialization());
            this.lazyAnchorItems = new Lazy<IList<AnchorData>>(this.GetBomAnchorsForLazyInitialization());
            this.lazyBoltItems = new Lazy<IList<BoltData>>(this.GetBomBoltsForLazyInitialization());
        }

        /// <summary>
        /// These only return the lists built in the constructor, so reading them repeatedly does no
        /// extra model work.
        /// </summary>
        private IList<AnchorData> BomAnchors => this.lazyAnchorItems.Value;
        private IList<BoltData> BomBolts => this.lazyBoltItems.Value;
        private IList<BomData> BomItems => this.lazyBomItems.Value;
        private IList<WeldData> BomWelds => this.lazyWeldItems.Value;

        /// <summary>
        /// Writes the sections in a fixed order: operations, welds, anchors, bolts. An empty list
        /// skips its section, so a model with no data gives an empty string.
        /// </summary>
        protected string BuildInternal()
        {
            StringBuilder builder = new StringBuilder();
            IList<BomData> bomItems = this.BomItems;
            if (bomItems.Count > 0)
            {
                // Passing true adds the shape column, so one thumbnail image is rendered and saved
                // for each plate row.
                this.AppendManufacturingOperationsBom(builder, bomItems, true);
            }

            IList<WeldData> bomWelds = this.BomWelds;
            if (bomWelds.Count > 0)
            {
                this.AppendWeldsBom(builder, bomWelds);
            }

            IList<AnchorData> bomAnchors = this.BomAnchors;
            if (bomAnchors.Count > 0)
            {
                this.AppendAnchorsBom(builder, bomAnchors);
            }

            IList<BoltData> bomBolts = this.BomBolts;
            if (bomBolts.Count > 0)
            {
                this.AppendBoltsBom(builder, bomBolts);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Draws plates in two passes. The first covers plates of the operation records, each with
        /// a name header and a plate-info subheader. The second covers member plates that carry
        /// fastener grids, skipping any plate the first pass already drew.
        /// </summary>
        protected string BuildBomLargeDrawing()
        {
            StringBuilder builder = new StringBuilder();
            IList<BomData> bomItems = this.BomItems;
            // Unlike the operation records, this list is rebuilt from the model on every call.
            IList<BomData> bomItemsForLargeDrawings = this.GetBomItemsForLargeDrawings();

            // The Drawing header is written only when at least one plate will be drawn.
            if (bomItemsForLargeDrawings.Any(rec => rec.Plates.Count != 0) || bomItems.Any(rec2 => rec2.Plates.Count != 0))
            {
                string tableName = "BomDrawingsBig";

                builder.Append(ProtocolHelpers.WriteChapterHeader(3, this.connectionChecksResourceProvider.GetString("Drawing"), tableName));
            }


            List<int> createdShapesIds = new List<int>();
            foreach (BomData item in bomItems)
            {

                // plateOrder names unnamed plates by their position within the record, starting at
                // 1. For example, a record with two unnamed plates gets headers "Name - 1" and
                // "Name - 2". A record with only one plate shows just the record name.
                int plateOrder = 1;
                foreach (IPlate plate in item.Plates.Select(p => p.Source))
                {
                    // The copy takes the plate-info text and the orientation change, so the model
                    // plate itself is not rotated.
                    IPlate newPlate = new SyneLin.Connections.Model.Plate(plate);
                    string plateInfo = DrawingHelper.GetPlateInfo(newPlate);
                    string plateName = string.IsNullOrEmpty(plate.Name) ? plateOrder.ToString() : plate.Name;

                    // Every plate header uses the same id, and the plate-info subheader appends
                    // "_PI" to it.
                    string headerId = "DrawingHeader";
                    if (item.Plates.Count > 1)
                    {
                        builder.AppendLine(ProtocolHelpers.WriteChapterHeader(3, string.Format("{0} - {1}", ProtocolHelpers.HtmlEncode(item.Name), ProtocolHelpers.HtmlEncode(plateName)), headerId));
                        builder.AppendLine(ProtocolHelpers.WriteChapterHeader(4, ProtocolHelpers.HtmlEncode(plateInfo), headerId + "_PI"));
                    }
                    else
                    {
                        builder.AppendLine(ProtocolHelpers.WriteChapterHeader(3, string.Format("{0}", ProtocolHelpers.HtmlEncode(item.Name)), headerId));
                        builder.AppendLine(ProtocolHelpers.WriteChapterHeader(4, ProtocolHelpers.HtmlEncode(plateInfo), headerId + "_PI"));

                    }


                    bool rotatedModel = false;
                    Rect2D plateBoundary = newPlate.GetShape().MakeBoundary();
                    // This rotation test uses the same 1.3 ratio as
                    // PreparePlateDrawingForDocument; the result changes only the copy, and the
                    // original plate is what gets drawn.
                    if (plateBoundary.Width * 1.3 < plateBoundary.Height)
                    {
                        rotatedModel = true;
                    }

                    DrawingHelper.SetBestPlateOrientation(rotatedModel, newPlate);

                    // Dimension lines and contact silhouettes are both drawn. The returned value
                    // is what the storage service gave back for the saved image.
                    string img = ProtocolHelpers.WriteImg(this.PreparePlateDrawingForDocument(plate, true, true), "", "", "", "");
                    builder.AppendLine(img);
                    plateOrder++;
                    // Recording the id here is what lets the second loop skip this plate.
                    createdShapesIds.Add(plate.UniqueId);
                }
            }

            // Each record in this list holds exactly one plate, and no plate-info subheader is
            // written for these drawings.
            foreach (BomData item in bomItemsForLargeDrawings)
            {
                int plateOrder = 1;
                foreach (IPlate plate in item.Plates.Select(p => p.Source))
                {
                    // Plates already drawn from the operation list are not drawn again here.
                    if (createdShapesIds.Contains(plate.UniqueId))
                    {
                        continue;
                    }
                    string plateName = string.IsNullOrEmpty(plate.Name) ? plateOrder.ToString() : plate.Name;

                    string headerId = "DrawingHeader";
                    if (item.Plates.Count > 1)
                    {
                        builder.AppendLine(ProtocolHelpers.WriteChapterHeader(3, string.Format("{0} - {1}", ProtocolHelpers.HtmlEncode(item.Name), ProtocolHelpers.HtmlEncode(plateName)), headerId));
                    }
                    else
                    {
                        builder.AppendLine(ProtocolHelpers.WriteChapterHeader(3, string.Format("{0}", ProtocolHelpers.HtmlEncode(item.Name)), headerId));
                    }

                    string img = ProtocolHelpers.WriteImg(this.PreparePlateDrawingForDocument(plate, true, true), "", "", "", "");
                    builder.AppendLine(img);
                    plateOrder++;
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Adds one plate of an operation to the record. The plate becomes a plate row when its
        /// part type is in the list below or when addWall is set, and a repeat of a stored plate
        /// only raises that row's count. The plate's welds from this operation are grouped by type
        /// and size. Bolts of its grids are counted once per grid. For example, two identical end
        /// plates from one operation give a single row with count 2.
        /// </summary>
        private static void AddPlateToBomData(IPlate plate, BomData record, IConnectionModel connectionModel, int operationID, bool addWall = false, bool addWelds = true)
        {
            bool plateAddedByName = false;
            // The grids are looked up once, then used both for the repeat check and for the bolt
            // counting further down.
            List<IFastenerGrid> connectionGridsByPlate = GetConnectionGridsByPlate(plate, connectionModel);

            if (plate.PartType == ConnectionPartType.EndPlate || plate.PartType == ConnectionPartType.ColumnVerticalStiffener ||
                plate.PartType == ConnectionPartType.ColumnTransverseStiffener || plate.PartType == ConnectionPartType.ColumnEndPlate ||
                plate.PartType == ConnectionPartType.ColumnWebPanel || plate.PartType == ConnectionPartType.BasePlate ||
                plate.PartType == ConnectionPartType.StiffeningPlate || plate.PartType == ConnectionPartType.Gusset ||
                plate.PartType == ConnectionPartType.SpliceBeamFlangeCover || plate.PartType == ConnectionPartType.SpliceBeamWebCover ||
                plate.PartType == ConnectionPartType.WebStiffener || plate.PartType == ConnectionPartType.HaunchPlate ||
                plate.PartType == ConnectionPartType.BaseFrictionPlate || plate.PartType == ConnectionPartType.CleatPlate || addWall)
            {

                BoundingBox3D lOCSBoundary = LCSBoundary(plate);
                int plateHashCode = GetPlateHashCode(plate);

                // calculatedMass becomes true only when the plate has been merged into a stored
                // row. If it stays false, a new row is added below.
                bool calculatedMass = false;
                bool gridCheckPassed = false;
                foreach (PlateData storedPlate in record.Plates)
                {
                    // A hash match alone is not enough, so the shapes are also compared before a
                    // plate is counted as a repeat of one already stored.
                    if (storedPlate.Hashcode == plateHashCode && CompareShapes(plate, storedPlate.Source)) // skutečně se jedná o stejně vypadající plát, který má stejně vypadající a jednoznačně stejné futro jako ten před tím
                    {
                        gridCheckPassed = true;

                        // If the incoming plate is itself listed as a connected part of one of its
                        // own fastener grids, it is not merged with the stored plate and gets its
                        // own row instead.
                        foreach (IFastenerGrid fastenerGrid in connectionGridsByPlate) // pokud mají nějaké grids tak zkontrolovat grids, jestli nepatři do grids connector part, pokud je jeho, tak se nemá započítávat
                        {
                            if (fastenerGrid.ConnectedParts.FirstOrDefault(x => x.Plate.UniqueId == plate.UniqueId) != null)
                            {
                                gridCheckPassed = false;
                                break;
                            }
                        }
                        // The same grid test is applied to the stored plate, so two matching
                        // plates merge only when neither is a connected part of its own grids.
                        var connection = GetConnectionGridsByPlate(storedPlate.Source, connectionModel);
                        foreach (IFastenerGrid fastenerGrid in connection) // stejně tak zde pro ten kompatibilní plát, který byl již dříve spočítán
                        {
                            if (fastenerGrid.ConnectedParts.FirstOrDefault(x => x.Plate.UniqueId == storedPlate.Source.UniqueId) != null)
                            {
                                gridCheckPassed = false;
                                break;
                            }
                        }

                        if (gridCheckPassed) // pokud jsou splněny předchozí podmínky tak započítat plát
                        {
                            // The stored row keeps the first plate as its Source, so the table
                            // shows that plate's size and material. Three matching plates end with
                            // Count 3.
                            storedPlate.Count++;
                            calculatedMass = true;

                            break;
                        }
                    }
                }

                if (!calculatedMass)
                {
                    // A new row starts with a count of one; its height and width come from the
                    // local bounding box length and width.
                    record.Plates.Add(new PlateData(1, plateHashCode, lOCSBoundary.Length, plate, plate.Thickness, lOCSBoundary.Width));
                }

                // Plate openings pass addWelds as false, so their welds stay out of the operation
                // row.
                if (addWelds)
                {
                    foreach (IWeld weld in plate.MyWelds)
                    {
                        if (weld.OperationId == operationID)
                        {
                            // Welds are grouped on type and size only, not material, and the first
                            // matching record takes the length.
                            var find = record.Welds.FirstOrDefault(wd => HaveWeldsSameTypeAndSize(wd, weld));
                            if (find == null)
                            {
                                // A new group starts with an OverallLength of 0. Its
                                // ThroatThickness is NaN for PJP and butt welds, and its
                                // EffectiveThroat is NaN for fillets.
                                find = new WeldData()
                                {
                                    ThroatThickness = GetWeldThroatThickness(weld),
                                    EffectiveThroat = GetWeldEffectiveThroat(weld),
                                    WeldType = weld.WeldType
                                };
                                record.Welds.Add(find);
                            }
                            // WeldIDs keeps one weld from adding its length twice when the same
                            // weld turns up through more than one plate of the operation.
                            if (!find.WeldIDs.Contains(weld.UniqueId))
                            {
                                find.WeldIDs.Add(weld.UniqueId);
                                find.OverallLength += SyneLin.Connections.Commands.WeldTools.WeldLength(weld);
                            }
                        }
                    }
                }


                // Setting this lets the grid loop below count bolts whatever operation created the
                // grid, because the plate is listed in the table by name.
                plateAddedByName = true; // aby se do BoM BoltData nepřidávalo futro podruhé

            }
            else if (addWelds)
            {
                // WeldIDs keeps one weld from adding its length twice when the same weld turns
                // up through more than one plate of the operation.
                foreach (IWeld weld in plate.MyWelds)
                {
                    if (weld.OperationId == operationID)
                    {
                        var find = record.Welds.FirstOrDefault(wd => HaveWeldsSameTypeAndSize(wd, weld));
                        if (find == null)
                        {
                            find = new WeldData()
                            {
                                ThroatThickness = GetWeldThroatThickness(weld),
                                EffectiveThroat = GetWeldEffectiveThroat(weld),
                                WeldType = weld.WeldType
                            };
                            record.Welds.Add(find);
                        }
                        if (!find.WeldIDs.Contains(weld.UniqueId))
                        {
                            find.WeldIDs.Add(weld.UniqueId);
                            find.OverallLength += SyneLin.Connections.Commands.WeldTools.WeldLength(weld);
                        }
                    }
                }

            }
            // A null grid list skips bolt counting entirely.
            if (connectionGridsByPlate != null) // pokud má připojen futro
            {
                foreach (IFastenerGrid fastenerGrid in connectionGridsByPlate)
                {
                    // Bolts are counted only for grids from this operation, unless the plate was
                    // added to the table above.
                    if (fastenerGrid.OperationId == operationID || plateAddedByName)
                    {
                        if (fastenerGrid.ConnectedParts.FirstOrDefault(x => x.Plate.UniqueId == plate.UniqueId) != null) // pokud se dané futro neliší od zpracovávaného (shoduje se s připojeným místem), tak se může započítat
                        {
                            // gridCheckPassed is reused here with a different meaning: true means
                            // the grid's bolts were already counted for this record.
                            bool gridCheckPassed = false;
                            foreach (IConnectorGridPart connectorGridPart in fastenerGrid.ConnectedParts)
                            {
                                // When a grid joins two plates of the same record, its fasteners
                                // are counted only once, for the first of those plates to be
                                // processed.
                                if (record.PlateIDs.Contains(connectorGridPart.Plate.UniqueId)) // kontrola, aby se do BOM futro nedal vícekrát pokud je grid dvousmerný
                                {
                                    gridCheckPassed = true;
                                    break;
                                }
                            }

                            // Bolts are grouped by assembly name only, and each fastener adds one.
                            // For example, a grid of four fasteners with the same assembly name
                            // gives one row with Count 4.
                            foreach (IConnector connector in fastenerGrid.Fasteners)
                            {
                                if (!gridCheckPassed)
                                {

                                    BoltData record2 = record.Bolts.FirstOrDefault(x => x.Type == connector.Properties.BoltAssemblyName);
                                    if (record2 == null)
                                    {
                                        record2 = new BoltData()
                                        {
                                            Count = 1,
                                            Type = connector.Properties.BoltAssemblyName
                                        };
                                        record.Bolts.Add(record2);
                                    }
                                    else
                                    {
                                        record2.Count++;
                                    }
                                }
                            }

                        }
                    }
                }
            }

            // This must come after the grid loop, because that loop checks PlateIDs to detect
            // plates of this record that have already been processed.
            record.PlateIDs.Add(plate.UniqueId);
        }

        private static bool CompareShapes(IPlate plate1, IPlate plate2) 
            => BillOfMaterialHelper.CompareShapes(plate1, plate2);

        /// <summary>
        /// Returns the converter output as an object. The null parameter and culture are passed
        /// straight through to plc.
        /// </summary>
        private static object ConvertLengthCrossSection(double value) 
            => plc.Convert(value, typeof(string), null, null);

        private static object ConvertThickness(double value) 
            => thc.Convert(value, typeof(string), null,  null);

        private static List<IFastenerGrid> GetConnectionGridsByPlate(IPlate plate, IConnectionModel connectionModel) 
            => BillOfMaterialHelper.GetConnectionGridsByPlate(plate, connectionModel);

        private static int GetPlateHashCode(IPlate plate) 
            => BillOfMaterialHelper.GetPlateHashCode(plate);

        /// <summary>
        /// Builds the plate label as P, then thickness, "x", height, "-", width, then the
        /// HTML-encoded material name in parentheses, with each size taken from its converter. A
        /// null plate gives an empty string.
        /// </summary>
        private static string GetPlateName(PlateData plate)
        {
            if (plate == null)
            {
                return string.Empty;
            }

            return $"P{ConvertThickness(plate.Thickness)}x{ConvertLengthCrossSection(plate.Height)}-{ConvertLengthCrossSection(plate.Width)} ({ProtocolHelpers.HtmlEncode(plate.Source.Material.Name)})";
        }

        /// <summary>
        /// A null plate gives an empty string, so the count column is left blank.
        /// </summary>
        private static string GetPlatesCount(PlateData firstPlate) 
            => firstPlate?.Count.ToString() ?? string.Empty;

        private static double GetWeldEffectiveThroat(IWeld weld)
        {
            if (weld.WeldType.IsPJP())
            {
                // For a PJP weld the effective throat is Size times √2, for example 5 gives about
                // 7.07; a butt weld uses Size as it is, and any other type gets NaN.
                return weld.Size * Math.Sqrt(2);
            }
            if (weld.WeldType.IsButtWeld())
            {
                return weld.Size;
            }
            return double.NaN;
        }

        /// <summary>
        /// The value for the manufacturing table. For fillet welds it depends on the chosen
        /// indication method; PJP and butt welds use the stored effective throat, and any other
        /// type gives NaN.
        /// </summary>
        private static double GetWeldSize(WeldData weld, bool showThroatThicknessForFilletWelds)
        {
            if (weld.WeldType.IsWeldTypeOneOfFilletWelds())
            {
                // The settings choose whether fillet welds show the throat or the leg, which is
                // throat times √2.
                return showThroatThicknessForFilletWelds ? weld.ThroatThickness : weld.LegSize;
            }
            if (weld.WeldType.IsPJP() || weld.WeldType.IsButtWeld())
            {
                return weld.EffectiveThroat;
            }
            return double.NaN;
        }

        private static double GetWeldThroatThickness(IWeld weld)
        {
            // Only non-PJP, non-butt welds keep a throat thickness; the others store NaN, so they
            // never match in HaveSameThroatThickness.
            if (!weld.WeldType.IsPJP() && !weld.WeldType.IsButtWeld())
            {
                return weld.Size;
            }
            return double.NaN;
        }

        /// <summary>
        /// A stored NaN never matches. Otherwise the incoming weld's effective throat is computed
        /// the same way as when the row was created, so a PJP row of effective throat 7.07 matches
        /// a PJP weld of size 5.
        /// </summary>
        private static bool HaveSameEffectiveThroat(WeldData weldData, IWeld weld) 
            => !double.IsNaN(weldData.EffectiveThroat) && weldData.EffectiveThroat.IsEqual(GetWeldEffectiveThroat(weld));

        /// <summary>
        /// A record with no material compares a null name, so it matches only a weld whose material
        /// name is null.
        /// </summary>
        private static bool HaveSameMaterialName(WeldData weldData, IWeld weld) => 
            weldData.Material?.Name == weld.Material.Name;

        /// <summary>
        /// A NaN stored value never matches, which keeps fillet, PJP and butt records apart on this
        /// size check.
        /// </summary>
        private static bool HaveSameThroatThickness(WeldData weldData, IWeld weld) 
            => !double.IsNaN(weldData.ThroatThickness) && weldData.ThroatThickness.IsEqual((double)weld.Size);

        /// <summary>
        /// Either size test is enough. A fillet row matches on throat thickness, while PJP and butt
        /// rows match on effective throat, because their throat thickness is NaN.
        /// </summary>
        private static bool HaveSameWeldSize(WeldData weldData, IWeld weld) 
            => HaveSameThroatThickness(weldData, weld) || HaveSameEffectiveThroat(weldData, weld);

        /// <summary>
        /// All one-side fillets count as one type, and all one-side PJPs count as one type; any
        /// other pair must have exactly the same type code.
        /// </summary>
        private static bool HaveSameWeldType(WeldData weldData, IWeld weld)
        {
            if (!weldData.WeldType.IsOneSideFillet() || !weld.WeldType.IsOneSideFillet())
            {
                if (!weldData.WeldType.IsOneSidePJP() || !weld.WeldType.IsOneSidePJP())
                {
                    return weldData.WeldType == weld.WeldType;
                }
            }
            
            return true;
        }

        /// <summary>
        /// Used for the per-operation rows, where material does not split groups.
        /// </summary>
        private static bool HaveWeldsSameTypeAndSize(WeldData weldData, IWeld weld) 
            => HaveSameWeldType(weldData, weld) && HaveSameWeldSize(weldData, weld);

        /// <summary>
        /// Used for the overall welds table, where the material name also has to match.
        /// </summary>
        private static bool HaveWeldsSameTypeAndSizeAndMaterial(WeldData weldData, IWeld weld) 
            => HaveSameWeldType(weldData, weld) && HaveSameMaterialName(weldData, weld) &&
               HaveSameWeldSize(weldData, weld);

        /// <summary>
        /// Weld studs are left out of the overall welds table only; the per-operation welds in
        /// AddPlateToBomData are not filtered.
        /// </summary>
        private static bool IncludeWeldInBOM(IWeld weld) => weld.WeldType != WeldTypeCode.WeldStud;

        private static BoundingBox3D LCSBoundary(IPlate plate) 
            => BillOfMaterialHelper.LCSBoundary(plate);

        /// <summary>
        /// Writes the anchor chapter header and table. Columns bind to AnchorData properties
        /// through nameof, so renaming a property also renames the binding. Both lengths go through
        /// plc.
        /// </summary>
        private void AppendAnchorsBom(StringBuilder builder, IList<AnchorData> bomAnchors)
        {
            builder.Append(ProtocolHelpers.WriteChapterHeader(3, this.connectionChecksResourceProvider.GetString("AnchorsCaption"), "Table_BillOfMaterial_Anchors"));

            SimpleTable simpleTable = new SimpleTable(bomAnchors, new List<TableColumnDefinition>(4)
            {
                new TableColumnDefinition(nameof(AnchorData.Type), this.connectionChecksResourceProvider.GetString("Name"), scc)
                {
                    Width = ProtocolHelpers.FirstColumnWidth
                },
                new TableColumnDefinition(nameof(AnchorData.Length), this.connectionChecksResourceProvider.GetString("Length"), plc)
                {
                    HorizontalAlignment = HorizontalAlignment.Center
                },
                new TableColumnDefinition(nameof(AnchorData.DrillLength), this.connectionChecksResourceProvider.GetString("DrillLength"), plc)
                {
                    HorizontalAlignment = HorizontalAlignment.Center
                },
                new TableColumnDefinition(nameof(AnchorData.Count), this.connectionChecksResourceProvider.GetString("Count"), null)
                {
                    HorizontalAlignment = HorizontalAlignment.Center
                }
            });

            builder.Append(ProtocolHelpers.WriteSimpleTable(simpleTable, this.cultureInfo));
        }

        /// <summary>
        /// The bolt table shows the rounded inner shank length under the grip-length caption.
        /// </summary>
        private void AppendBoltsBom(StringBuilder builder, IList<BoltData> bomBolts)
        {
            builder.Append(ProtocolHelpers.WriteChapterHeader(3, this.connectionChecksResourceProvider.GetString("Bolts"), "Table_BillOfMaterial_Bolts"));

            SimpleTable simpleTable = new SimpleTable(bomBolts, new List<TableColumnDefinition>(3)
            {
                new TableColumnDefinition(nameof(BoltData.Type), this.connectionChecksResourceProvider.GetString("Name"), scc),
                new TableColumnDefinition(nameof(BoltData.Length), this.connectionChecksResourceProvider.GetString("GripLength"), plc)
                {
                    HorizontalAlignment = HorizontalAlignment.Center
                },
                new TableColumnDefinition(nameof(BoltData.Count), this.connectionChecksResourceProvider.GetString("Count"), null)
                {
                    HorizontalAlignment = HorizontalAlignment.Center
                }
            });

            builder.Append(ProtocolHelpers.WriteSimpleTable(simpleTable, this.cultureInfo));
        }


        /// <summary>
        /// The explanations are written after the table and describe the weld sizes shown in its
        /// weld column.
        /// </summary>
        private void AppendManufacturingOperationsBom(StringBuilder builder, IList<BomData> bomItems, bool showDrawing)
        {
            this.AppendManufacturingOperationsBomTable(builder, bomItems, showDrawing);
            this.AppendManufacturingOperationsBomExplanations(builder, bomItems);
        }

        /// <summary>
        /// Lists one line for each weld kind present in any operation: fillet, PJP and butt. The
        /// table has no headers and uses the "nogrid" style.
        /// </summary>
        private void AppendManufacturingOperationsBomExplanations(StringBuilder builder, IList<BomData> bomItems)
        {
            bool anyFilletWeld = bomItems.Any(i => i.Welds.Any(w => w.WeldType.IsWeldTypeOneOfFilletWelds()));
            bool anyPJP = bomItems.Any(i => i.Welds.Any(w => w.WeldType.IsPJP()));
            bool anyButt = bomItems.Any(i => i.Welds.Any(w => w.WeldType.IsButtWeld()));

            // if nothing notable to explain, return immediately
            if (!anyFilletWeld && !anyPJP && !anyButt)
                return;


            builder.AppendLine(ProtocolHelpers.WriteChapterHeader(4, this.connectionChecksResourceProvider.GetString("Explanation"), "Table_BillOfMaterial_ManufacturingOperationsExplanations"));
            List<Tuple<string, string>> explanations = new List<Tuple<string, string>>();
            if (anyFilletWeld)
            {
                // The fillet line follows the same setting as GetWeldSize, so the explanation
                // matches the numbers shown in the table.
                var throatOrLeg = this.ShowThroatThicknessForFilletWelds() ? this.connectionChecksResourceProvider.GetString("ThroatThicknessWeld")
                : this.connectionChecksResourceProvider.GetString("LegSizeCaptionTT");
                explanations.Add(new Tuple<string, string>(
                    this.connectionChecksResourceProvider.GetString ("FilletWeld"), throatOrLeg.ToLowerInvariant()
                ));
            }
            if (anyPJP)
            {
                explanations.Add(new Tuple<string, string>(
                    this.connectionChecksResourceProvider.GetString("PJPButtWeld"), this.connectionChecksResourceProvider.GetString("EffectiveThroat").ToLowerInvariant()
                ));
            }
            if (anyButt)
            {
                explanations.Add(new Tuple<string, string>(
                    this.connectionChecksResourceProvider.GetString("ButtWeld"), this.connectionChecksResourceProvider.GetString("PlateThickness").ToLowerInvariant()
                ));
            }

            List<TableColumnDefinition> columns = new List<TableColumnDefinition>(2)
            {
                new TableColumnDefinition(nameof(Tuple<string, string>.Item1), String.Empty, null),
                new TableColumnDefinition(nameof(Tuple<string, string>.Item2), String.Empty, null)
            };

            var simpleTable = new SimpleTable(explanations, columns) { StyleKey = "nogrid" };
            builder.AppendLine(ProtocolHelpers.WriteSimpleTable(simpleTable, this.cultureInfo));

        }

        /// <summary>
        /// The column keys are plain strings that must match ManufacturingOperation property names.
        /// The shape column is added only when showDrawing is true, and the row data is prepared
        /// before any header is written.
        /// </summary>
        private void AppendManufacturingOperationsBomTable(StringBuilder builder, IList<BomData> bomItems, bool showDrawing)
        {
            var bomTableData = this.PrepareManufacturingOperationsBomTableSource(bomItems, showDrawing);

            builder.Append(ProtocolHelpers.WriteChapterHeader(3, this.connectionChecksResourceProvider.GetString("ManOperationsTitle"), "Table_BillOfMaterial_ManufacturingOperations"));

            var columns = new List<TableColumnDefinition>(2)
            {
                new TableColumnDefinition("Name", this.connectionChecksResourceProvider.GetString("Name"), scc),
                new TableColumnDefinition("PlateName", this.connectionChecksResourceProvider.GetString("Plates"), null, plc, string.Empty)
            };

            if (showDrawing)
            {
                columns.Add(new TableColumnDefinition("Shape", this.connectionChecksResourceProvider.GetString("ShapeCaption"), null));
            }

            columns.Add(new TableColumnDefinition("PlatesCount", this.connectionChecksResourceProvider.GetString("Amount"), scc));
            columns.Add(new TableColumnDefinition("WeldsNames", this.connectionChecksResourceProvider.GetString("Welds"), null, thc, string.Empty)
            {
                Tooltip = this.GetTooltipForWeldsNamesHeader(bomItems)
            });
            columns.Add(new TableColumnDefinition("WeldsLengths", this.connectionChecksResourceProvider.GetString("Length"), null, plc, string.Empty));
            columns.Add(new TableColumnDefinition("BoltsNames", this.connectionChecksResourceProvider.GetString("Bolts"), null));
            columns.Add(new TableColumnDefinition("BoltsCount", this.connectionChecksResourceProvider.GetString("Amount"), null));

            SimpleTable simpleTable = new SimpleTable(bomTableData, columns);
            builder.AppendLine(ProtocolHelpers.WriteSimpleTable(simpleTable, this.cultureInfo));
        }

        /// <summary>
        /// The size columns depend on which weld kinds are present. ConvertValueNaN2Hyphen turns
        /// the NaN sizes of other weld kinds into hyphens instead of numbers.
        /// </summary>
        private void AppendWeldsBom(StringBuilder builder, IList<WeldData> weldItems)
        {
            builder.Append(ProtocolHelpers.WriteChapterHeader(3, this.connectionChecksResourceProvider.GetString("Welds"), "Table_BillOfMaterial_Welds"));

            IList<TableColumnDefinition> columns = new List<TableColumnDefinition>(2)
            {
                new TableColumnDefinition(nameof(WeldData.WeldTypeName), this.connectionChecksResourceProvider.GetString("WeldTypeCaption"), scc),
                new TableColumnDefinition(nameof(WeldData.MaterialName), this.connectionChecksResourceProvider.GetString("MaterialCaption"), scc)
            };

            if (weldItems.Any(x => x.WeldType.IsWeldTypeOneOfFilletWelds()))
            {
                columns.Add(new TableColumnDefinition(nameof(WeldData.ThroatThickness), this.connectionChecksResourceProvider.GetString("ThroadThickness"), thc)
                {
                    HorizontalAlignment = HorizontalAlignment.Center,
                    ConvertValueNaN2Hyphen = true,
                    Tooltip = this.connectionChecksResourceProvider.GetString("ThroatThicknessWeld")
                });

                columns.Add(
                    new TableColumnDefinition(nameof(WeldData.LegSize), this.connectionChecksResourceProvider.GetString("LegSize"),
                        thc)
                    {
                        HorizontalAlignment = HorizontalAlignment.Center,
                        ConvertValueNaN2Hyphen = true,
                        Tooltip = this.connectionChecksResourceProvider.GetString("LegSizeCaptionTT")
                    });
            }

            // One effective-throat column serves both PJP and butt welds, and its tooltip lists
            // only the kinds that are present.
            var a_pjp = weldItems.Any(x => x.WeldType.IsPJP());
            var a_butt = weldItems.Any(x => x.WeldType.IsButtWeld());
            if (a_pjp || a_butt)
            {
                string tooltip = GetTooltipForEffectiveThroatHeader(isAnyPJP: a_pjp, isAnyButt: a_butt);
                columns.Add(new TableColumnDefinition(nameof(WeldData.EffectiveThroat), this.connectionChecksResourceProvider.GetString("EffectiveThroat"), thc)
                {
                    HorizontalAlignment = HorizontalAlignment.Center,
                    ConvertValueNaN2Hyphen = true,
                    Tooltip = tooltip
                });
            }

            columns.Add(new TableColumnDefinition(nameof(WeldData.OverallLength), this.connectionChecksResourceProvider.GetString("Length"), plc)
            {
                HorizontalAlignment = HorizontalAlignment.Center
            });

            SimpleTable simpleTable = new SimpleTable(weldItems, columns);
            builder.Append(ProtocolHelpers.WriteSimpleTable(simpleTable, this.cultureInfo));
        }

        /// <summary>
        /// Anchors are grouped by assembly name, overall length and drill length; overall length is
        /// the inner shank length plus the anchor length, rounded to 3 decimals so values that
        /// differ only by tiny amounts group together.
        /// </summary>
        private IList<AnchorData> GetBomAnchorsForLazyInitialization() =>
            this.connectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>()
                .SelectMany(ag => ag.Fasteners.Select(f =>
                {
                    // The drill length comes from the grid parameters, so every fastener of one
                    // anchor grid gets the same drill and overall length.
                    var drilllenght = (ag.Parameters as IFastening).AnchorLength;
                    return new AnchorData
                    {
                        Type = f.Properties.BoltAssemblyName,
                        DrillLength = drilllenght,
                        Length = Math.Round(ag.InnerLengthOfShank + drilllenght, 3)
                    };
                }))
                .GroupBy(b => new { b.Type, b.Length, b.DrillLength })
                .Select(g => new AnchorData { Type = g.Key.Type, Length = g.Key.Length, DrillLength = g.Key.DrillLength, Count = g.Count() })
                .ToArray();

        /// <summary>
        /// Bolts are grouped by assembly name and the inner shank length rounded to 3 decimals,
        /// which the table shows as grip length.
        /// </summary>
        private IList<BoltData> GetBomBoltsForLazyInitialization() =>
            this.connectionModel.ConnectorGrids.Values.OfType<IBoltGrid>()
                .SelectMany(bg => bg.Fasteners.Select(f => new BoltData
                {
                    Type = f.Properties.BoltAssemblyName,
                    Length = Math.Round(bg.InnerLengthOfShank, 3)
                }))
                .GroupBy(b => new { b.Type, b.Length })
                .Select(g => new BoltData { Type = g.Key.Type, Length = g.Key.Length, Count = g.Count() })
                .ToArray();

        /// <summary>
        /// Member plates that carry fastener grids get their own drawing entries; timber plates are
        /// skipped.
        /// </summary>
        private IList<BomData> GetBomItemsForLargeDrawings()
        {
            // Each member plate that qualifies becomes its own record with one plate. The record
            // is named from its beam and cross-section, or from the part type and plate name when
            // no beam holds the plate.
            var result = new List<BomData> { };
            foreach (var plate in this.connectionModel.AllPlates.Values)
            {
                if (plate.Material is IMatTimber)
                {
                    continue;
                }
                // Only member web and flange plates are considered here; connection plates are
                // drawn through the operation records.
                if (plate.PartType == ConnectionPartType.BeamWeb || plate.PartType == ConnectionPartType.BeamFlange ||
                    plate.PartType == ConnectionPartType.PartOfVirtualBeam || plate.PartType == ConnectionPartType.ColumnFlange ||
                    plate.PartType == ConnectionPartType.ColumnWeb)
                {
                    var connectionGridsByPlate = GetConnectionGridsByPlate(plate, this.connectionModel);
                    if (connectionGridsByPlate != null && connectionGridsByPlate.Count > 0)
                    {
                        // The beam is found by checking which beam's plate collection contains
                        // this plate. If none does, both names stay empty and the fallback name is
                        // used.
                        var beam = this.connectionModel.Beams.Values.FirstOrDefault(x => x.Plates.Values.Contains(plate));
                        string beamName = "";
                        string beamCsName = "";
                        if (beam != null)
                        {
                            beamName = beam.Name;
                            beamCsName = beam.CrossSection.Name;

                        }


                        var bom = new BomData();
                        if (string.IsNullOrEmpty(beamName))
                            bom.Name = $"{plate.GetPartTypeNameWithSequence()} ({plate.Name}): ";
                        else
                            bom.Name = $"{beamName}, {beamCsName} - {plate.GetPartTypeNameWithSequence()}: ";

                        // Only Source is used from these records, so the hash, size and thickness
                        // are left as zero.
                        bom.Plates.Add(new PlateData(1, 0, 0, plate, 0, 0));
                        result.Add(bom);
                    }

                }
            }
            return result;
        }

        private IList<BomData> GetBomItemsForLazyInitialization()
        {
            // Builds one record per operation. What gets added depends on whether the operation
            // created parts and on the kind of its parameters: plate openings, column wideners,
            // beam cuts, base plates, gussets and added members each take their own branch.
            IList<BomData> bomItems = new List<BomData>();
            // Operations are handled in key order, and that order sets the row order of the
            // manufacturing table.
            foreach (OpCommandData openCmd in this.connectionDataModel.DataContract.OpCommands.OrderBy(x => x.Key).Select(x => x.Value))
            {
                BomData bom = new BomData();
                bom.Name = openCmd.Name;

                int operationId = openCmd.Id;
                // The parts created by this operation are what normally supply its plates, welds
                // and grids.
                IEnumerable<IConnectionPart> partsWithOperationId = this.connectionModel.PartsByOperationId(openCmd.Id);
                object param = null;
                if (this.connectionModel.Parameters.ContainsKey(operationId))
                {
                    param = this.connectionModel.Parameters[operationId];
                }

                if (partsWithOperationId.Any())
                {
                    if (param != null)
                    {
                        // For plate openings only the opened plate is listed, and its welds are
                        // not counted.
                        if (param is IPlateOpeningParam plateOpeningParam)
                        {
                            AddPlateToBomData(plateOpeningParam.Plate, bom, connectionModel, operationId, true, false);
                            bomItems.Add(bom);
                            continue;
                        }
                        else if (param is IColumnWidenerParam)
                        {
                            // addWall is set, so every plate of a column widener gets a row
                            // whatever its part type.
                            foreach (IPlate plate in partsWithOperationId.OfType<IPlate>())
                            {
                                AddPlateToBomData(plate, bom, connectionModel, operationId, true);
                            }
                            bomItems.Add(bom);
                            continue;
                        }
                    }
                    // For ordinary operations, plates outside the listed part types still
                    // contribute their welds and bolts, but they add no plate row.
                    foreach (IPlate plate in partsWithOperationId.OfType<IPlate>())
                    {
                        AddPlateToBomData(plate, bom, connectionModel, operationId);
                    }
                }
                else if (param == null)
                {
                    // An operation with no parts and no parameters adds no row.
                    continue;
                }
                else
                {
                    // Reached when the operation made no parts of its own, so the plates are taken
                    // from the parameters instead.
                    if (param is IPlateOpeningParam)
                    {
                        IPlateOpeningParam plateOpeningParam2 = param as IPlateOpeningParam;
                        AddPlateToBomData(plateOpeningParam2.Plate, bom, connectionModel, operationId, true, false);
                    }
                    else
                    {
                        IConnectedBeam connectedBeam;
                        // Every plate of the cut beam is passed in. Beam webs and flanges are not
                        // in the plate-row list, so they usually add only welds and bolts.
                        if (param is ICutBeamByBeamParam cutBeamByBeamParam)
                        {
                            connectedBeam = cutBeamByBeamParam.ModifiedObject;
                            if (connectedBeam != null)
                            {
                                foreach (KeyValuePair<int, IPlate> modifiedPlate in connectedBeam.Plates)
                                {
                                    AddPlateToBomData(modifiedPlate.Value, bom, connectionModel, operationId);
                                }
                            }
                        }
                        else if (param is IBasePlateParam basePlateParam)
                        {
                            connectedBeam = basePlateParam.Column;
                            if (connectedBeam != null)
                            {
                                foreach (KeyValuePair<int, IPlate> notModifiedPlate in connectedBeam.Plates)
                                {
                                    AddPlateToBomData(notModifiedPlate.Value, bom, connectionModel, operationId);
                                }
                            }
                        }
                        else if (param is IGussetParam gussetParam)
                        {
                            IPlate connectedToPlate;
                            // Only a gusset that connects to a member flange or web, rather than
                            // to no end plate, contributes that member plate.
                            if (gussetParam.ConnectedTo != ConnectedToType.NoEndPlate)
                            {
                                connectedToPlate = gussetParam.ConnectedToPlate as IPlate;
                                if (connectedToPlate != null && (connectedToPlate.PartType == ConnectionPartType.BeamFlange ||
                                    connectedToPlate.PartType == ConnectionPartType.PartOfVirtualBeam || connectedToPlate.PartType == ConnectionPartType.ColumnFlange ||
                                    connectedToPlate.PartType == ConnectionPartType.ColumnWeb))
                                {
                                    AddPlateToBomData(connectedToPlate, bom, connectionModel, operationId);
                                }
                            }
                        }
                        else
                        {
                            IAddedMemberParam addedBeamParam = param as IAddedMemberParam;
                            if (addedBeamParam == null)
                            {
                                continue;
                            }

                            if (addedBeamParam != null)
                            {
                                // The added member is looked up by operation ID plus this offset;
                                // composite added members are skipped.
                                var beam = connectionModel.BeamByOperationId(operationId + 1073741824);
                                if (beam.BeamType == BeamType.AddedCompositeMember)
                                {
                                    continue;
                                }

                                // The first plate's LCS becomes the common plane for all of the
                                // beam's outlines.
                                IMatrix44 lcsOfPlate = null;
                                // The beam length is taken as the width of the union of all its
                                // plate outlines, each projected into the LCS of the first plate.
                                Rect beamPlatesUnionBoundary = new();
                                foreach (IPlate plate in beam.Plates.Values)
                                {
                                    if (lcsOfPlate == null)
                                    {
                                        lcsOfPlate = plate.LCS;
                                    }
                                    beamPlatesUnionBoundary.Union(GeomOperation.ConvertTo2D(lcsOfPlate, plate.Geometry.Outline).Bounds);
                                }


                                // Only the cross-section name and the length are stored, and the
                                // table reads just the first beam of a record.
                                bom.Beams.Add(new BeamData()
                                {
                                    CrossSection = beam.CrossSection.Name,
                                    Length = beamPlatesUnionBoundary.Width
                                });
                            }
                        }
                    }
                }
                // Each operation that reaches this point adds exactly one row, even when it
                // contributes no plates, welds or bolts.
                bomItems.Add(bom);
            }
            return bomItems;
        }

        /// <summary>
        /// Builds the overall welds table from every weld in the model, so each weld adds its
        /// length exactly once. Rows are split by type, size and material.
        /// </summary>
        private IList<WeldData> GetBomWeldsForLazyInitialization()
        {
            IList<WeldData> inmemoryBomWelds = new List<WeldData>();
            foreach (IWeld weld in this.connectionModel.Welds.Values)
            {
                if (IncludeWeldInBOM(weld))
                {
                    // Unlike the per-operation rows, this overall table also keeps welds with
                    // different materials in separate rows.
                    var find = inmemoryBomWelds.FirstOrDefault(wd => HaveWeldsSameTypeAndSizeAndMaterial(wd, weld));
                    if (find == null)
                    {
                        find = new WeldData()
                        {
                            ThroatThickness = GetWeldThroatThickness(weld),
                            EffectiveThroat = GetWeldEffectiveThroat(weld),
                            WeldType = weld.WeldType,
                            Material = weld.Material
                        };
                        inmemoryBomWelds.Add(find);
                    }
                    // The length is added whether the group was found or newly made.
                    double weldLength = WeldTools.WeldLength(weld);
                    find.OverallLength = find.OverallLength + weldLength;
                }
            }
            return inmemoryBomWelds;
        }

        /// <summary>
        /// Returns an embedded 100 by 100 thumbnail, named by the plate's UniqueId, or an empty
        /// string when there is no plate or drawings are off.
        /// </summary>
        private string GetPlateShape(PlateData plate, bool showDrawing)
        {
            if (plate == null || !showDrawing)
            {
                return string.Empty;
            }
            return string.Format(ProtocolHelpers.WriteImg(this.PreparePrintObjectForDocumentItem(plate.Source, 100, 100, plate.Source.UniqueId), "", "", "", ""));
        }

        /// <summary>
        /// Builds text such as "PJP = effective throat | Butt = plate thickness" from resource
        /// strings. The separator appears only when both parts are present.
        /// </summary>
        private string GetTooltipForEffectiveThroatHeader(bool isAnyPJP, bool isAnyButt)
        {
            StringBuilder sb = new StringBuilder();

            if(isAnyPJP)
                sb.Append(String.Join(" = ", this.connectionChecksResourceProvider.GetString("PJPButtWeld"), this.connectionChecksResourceProvider.GetString("EffectiveThroat").ToLowerInvariant()));

            if (isAnyButt)
            {
                if (sb.Length > 0)
                    sb.Append(" | ");
                sb.Append(String.Join(" = ", new[] {
                    this.connectionChecksResourceProvider.GetString("ButtWeld"),
                    this.connectionChecksResourceProvider.GetString("PlateThickness").ToLowerInvariant()
                    }));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Same pattern as the effective-throat tooltip, with a fillet entry in front whose wording
        /// follows the throat or leg setting.
        /// </summary>
        private string GetTooltipForWeldsNamesHeader(IList<BomData> bomItems)
        {
            bool anyFilletWeld = bomItems.Any(i => i.Welds.Any(w => w.WeldType.IsWeldTypeOneOfFilletWelds()));
            bool anyPJP = bomItems.Any(i => i.Welds.Any(w => w.WeldType.IsPJP()));
            bool anyButt = bomItems.Any(i => i.Welds.Any(w => w.WeldType.IsButtWeld()));

            StringBuilder sb = new StringBuilder();

            if (anyFilletWeld)
            {
                var throatOrLeg = this.ShowThroatThicknessForFilletWelds()
                    ? this.connectionChecksResourceProvider.GetString("ThroadThickness")
                    : this.connectionChecksResourceProvider.GetString("LegSize");
                sb.Append(String.Join(" = ", this.connectionChecksResourceProvider.GetString("FilletWeld"), throatOrLeg.ToLowerInvariant()));
            }
            if (anyPJP)
            {
                if (sb.Length > 0)
                    sb.Append(" | ");
                sb.Append(String.Join(" = ", new[] {
                    this.connectionChecksResourceProvider.GetString("PJPButtWeld"),
                    this.connectionChecksResourceProvider.GetString("EffectiveThroat").ToLowerInvariant()
                }));
            }
            if (anyButt)
            {
                if (sb.Length > 0)
                    sb.Append(" | ");
                sb.Append(String.Join(" = ", new[] {
                    this.connectionChecksResourceProvider.GetString("ButtWeld"),
                    this.connectionChecksResourceProvider.GetString("PlateThickness").ToLowerInvariant()
                    }));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Turns each operation record into table rows. Weld and bolt entries are joined with
        /// "&lt;br/&gt;", so one cell lists them line by line, aligned with the matching length or
        /// count cell.
        /// </summary>
        private List<ManufacturingOperation> PrepareManufacturingOperationsBomTableSource(IList<BomData> bomItems, bool showDrawing)
        {
            List<ManufacturingOperation> tableContent = new List<ManufacturingOperation>();
            foreach (BomData bom in bomItems)
            {
                StringBuilder weldStr = new StringBuilder();
                StringBuilder weldTypeLengthStr = new StringBuilder();
                foreach (WeldData welds in bom.Welds)
                {
                    weldStr.Append($"{WeldHelper.GetWeldTypeString(welds.WeldType)}: {ConvertThickness(GetWeldSize(welds, this.ShowThroatThicknessForFilletWelds()))}<br/>");
                    weldTypeLengthStr.Append($"{ConvertLengthCrossSection(welds.OverallLength)}<br/>");
                }
                StringBuilder boltStr = new StringBuilder();
                StringBuilder boltCountStr = new StringBuilder();
                foreach (BoltData bolts in bom.Bolts)
                {
                    boltStr.Append(bolts.Type + "<br/>");
                    boltCountStr.Append(bolts.Count + "<br/>");
                }
                // A record with plates yields one row per stored plate. A record with a beam
                // yields one row, and any other record yields one row with only the name, welds
                // and bolts.
                if (bom.Plates.Count != 0)
                {
                    PlateData firstPlate = bom.Plates.FirstOrDefault();
                    tableContent.Add(new ManufacturingOperation()
                    {
                        Name = bom.Name,
                        PlateName = GetPlateName(firstPlate),
                        Shape = GetPlateShape(firstPlate, showDrawing),
                        PlatesCount = GetPlatesCount(firstPlate),
                        WeldsNames = weldStr.ToString(),
                        WeldsLengths = weldTypeLengthStr.ToString(),
                        BoltsNames = boltStr.ToString(),
                        BoltsCount = boltCountStr.ToString()
                    });

                    // Only the first plate row carries the operation name, welds and bolts;
                    // further plates get rows of their own with only the plate columns filled.
                    for (int i = 1; i < bom.Plates.Count; i++)
                    {
                        PlateData plate = bom.Plates[i];
                        tableContent.Add(new ManufacturingOperation()
                        {
                            PlateName = GetPlateName(plate),
                            Shape = GetPlateShape(plate, showDrawing),
                            PlatesCount = GetPlatesCount(plate)
                        });
                    }
                }
                else if (bom.Beams.Count != 0)
                {
                    var beam = bom.Beams[0];

                    string length = plc.Convert(beam.Length, typeof(string), null, null).ToString();

                    // For an added member the beam length is written into the weld length column,
                    // after any weld lengths.
                    weldTypeLengthStr.Append(length);

                    tableContent.Add(new ManufacturingOperation()
                    {
                        Name = bom.Name,
                        Shape = beam.CrossSection,
                        WeldsNames = weldStr.ToString(),
                        WeldsLengths = weldTypeLengthStr.ToString(),
                        BoltsNames = boltStr.ToString(),
                        BoltsCount = boltCountStr.ToString()
                    });
                }
                else
                {
                    tableContent.Add(new ManufacturingOperation()
                    {
                        Name = bom.Name,
                        WeldsNames = weldStr.ToString(),
                        WeldsLengths = weldTypeLengthStr.ToString(),
                        BoltsNames = boltStr.ToString(),
                        BoltsCount = boltCountStr.ToString()
                    });
                }
            }
            return tableContent;
        }

        /// <summary>
        /// Builds the large drawing of one plate. It sets the orientation, optionally hatches the
        /// contact areas of connected parts, draws the plate outline on top, then renders the scene
        /// and saves it under the big-image prefix.
        /// </summary>
        private string PreparePlateDrawingForDocument(IPlate plate, bool dimensionLines, bool drawConnectedPlateSiluette = true)
        {
            IConnectionModel model = connectionModel;
            CI.SceneDrw2D.Scene2D scene = new CI.SceneDrw2D.Scene2D();
            bool rotatedModel = false;

            Rect2D plateBoundary = plate.GetShape().MakeBoundary();
            Matrix44 matrix44 = new Matrix44(plate.LCS);
            // The point one unit above the LCS origin along global Z is converted with
            // TransformToLCS, and its X and Y form the 2D vector compared with the up direction
            // (0, 1).
            var point3D = matrix44.TransformToLCS(
                new Point3D(matrix44.Origin.X, matrix44.Origin.Y, matrix44.Origin.Z + 1.0)
            );

            System.Windows.Vector global2Dpoint = new System.Windows.Vector(0.0, 1.0);
            System.Windows.Vector plateXvector = new System.Windows.Vector(point3D.X, point3D.Y);

            // Because the angle is absolute, the flip test below does not depend on the turning
            // direction.
            double vectorsAngle = Math.Abs(CI.Geometry2D.GeomTools2D.AngleBetweenVectors(global2Dpoint, plateXvector));
            // rotate model 
            if (plateBoundary.Width * 1.3 < plateBoundary.Height) 
            {
                rotatedModel = true;
                // A plate taller than 1.3 times its width is turned by 90° about its own Z axis.
                // For example, a plate 100 wide and 200 tall is turned, because 130 is less than
                // 200, while one 100 by 120 is not.
                matrix44.Rotate(Math.PI / 2, plate.LCS.AxisZ);
            }

            // If the plate's local axis points roughly opposite to global Y, within about ±27°,
            // the drawing is flipped by 180° so it is not shown upside down.
            if (vectorsAngle > 0.85 * Math.PI && vectorsAngle < 1.15 * Math.PI) 
            {
                matrix44.Rotate(-Math.PI, plate.LCS.AxisZ);
            }

            if (drawConnectedPlateSiluette)
            {
                // The contact shapes come in the plate's 2D local coordinates.
                IList<IRegion2D> plateContactsShapes = CalculatorGeneral.CreateContactShapeToPlate(model, plate, 0);
                // The contact regions are merged first, so overlapping contacts are drawn and
                // hatched once as a single silhouette.
                ClipperController clipperController = new ClipperController(5.0, 1.0E+08);
                clipperController.Add((IEnumerable<IRegion2D>)plateContactsShapes, PolyType.Subject);
                IRegion2D[] plateContactsShapesUnited = clipperController.Union().ToArray();

                CI.SceneDrw2D.Scene2D.Pen penContactedPlateSiluette = new CI.SceneDrw2D.Scene2D.Pen(Colors.Black, -0.0008);
                var uniformHatchBrush = new CI.SceneDrw2D.Scene2D.HatchingBrush(45, 5.0E-03, Color.FromArgb(1, 255, 255, 255), null);

                foreach (IRegion2D region2d in plateContactsShapesUnited)
                {
                    // Each merged region is lifted into 3D, moved into global coordinates through
                    // the plate's LCS, then flattened with the possibly rotated matrix, so the
                    // silhouettes line up with the turned plate drawing. Openings follow the same
                    // path as the outline.
                    IRegion3D shapeOnPlateGCS = GeomOperation.ConvertTo3D(region2d);
                    GeomOperation.TransformToGCS(plate.LCS, shapeOnPlateGCS);
                    Region2D lcsShapeOnPlate = new Region2D();
                    lcsShapeOnPlate.Outline = GeomOperation.ConvertTo2D(matrix44, shapeOnPlateGCS.Outline);
                    foreach (IPolyLine3D hole in shapeOnPlateGCS.Openings)
                    {
                        lcsShapeOnPlate.Openings.Add(GeomOperation.ConvertTo2D(matrix44, hole));
                    }

                    // Each region is added twice: once with the outline pen and once with the
                    // hatch brush.
                    scene.AddRegion(ConvertorGeometry2DToPath2D.Convert(lcsShapeOnPlate), penContactedPlateSiluette, null);
                    scene.AddRegion(ConvertorGeometry2DToPath2D.Convert(lcsShapeOnPlate), uniformHatchBrush, null);
                }
            }

            // The plate is drawn after the silhouettes and is given the same rotation flag.
            DrawingHelper.DrawPlateShape(scene, plate, model, dimensionLines, false, rotatedModel, false);


            // These values are cast to int before rendering, so the renderer receives 7 and 4.
            double width = 7.0866141732283465;
            double height = 4.724409448818897;
            using (Stream stream = scene2DRenderer.RenderScene2DWithAutoZoom(scene, cultureInfo, (int)width, (int)height))
            {
                // Images are named by plate UniqueId, so drawing the same plate twice gives the
                // same image name.
                string imageName = $"{this.imageSettingsBig.Name}-{plate.UniqueId}";
                return imageStorageService.SaveImage(this.imageSettingsBig.Format, stream, imageName);
            }
        }

        /// <summary>
        /// Renders a fixed-size thumbnail at 96 dpi with no dimension lines. The image name
        /// combines the small-image prefix with the given id.
        /// </summary>
        private string PreparePrintObjectForDocumentItem(IPlate plate, int pictWidth, int pictHeight, int uniqueId)
        {
            Scene2D scene = DrawingHelper.DrawPlateShape(plate, this.connectionModel, false, false, false, true);

            using (Stream stream = scene2DRenderer.RenderScene2D(scene, this.cultureInfo, pictWidth, pictHeight, 96.0, 96.0))
            {
                string imageName = $"{this.imageSettings.Name}-{uniqueId}";
                return this.imageStorageService.SaveImage(this.imageSettings.Format, stream, imageName);
            }
        }

        /// <summary>
        /// Reads the steel settings on every call. The operations table calls it once for each weld
        /// group, so a change to the setting affects the sizes, explanations and tooltips alike.
        /// </summary>
        private bool ShowThroatThicknessForFilletWelds() =>
            this.steelSettingsProvider.Get<Steel>().Design.General.General.WeldSizeIndicationMethod.IsThroatThickness();

        /// <summary>
        /// One plate row of an operation. Only Count changes after construction, as repeats are
        /// merged; the other values describe the first plate stored, with Height taken from the
        /// local bounding-box length.
        /// </summary>
        internal sealed class PlateData
        {
            public PlateData(int count, int hashcode, double height, IPlate source, double thickness, double width)
            {
                this.Count = count;
                this.Hashcode = hashcode;
                this.Height = height;
                this.Source = source;
                this.Thickness = thickness;
                this.Width = width;
            }

            public int Count { get; set; }

            public int Hashcode { get; }

            public double Height { get; }

            public IPlate Source { get; }

            public double Thickness { get; }

            public double Width { get; }
        }

        /// <summary>
        /// An added member for the operations table. Length is the width of the projected union of
        /// its plates.
        /// </summary>
        protected sealed class BeamData
        {
            public string CrossSection { get; set; }

            public double Length { get; set; }
        }

        /// <summary>
        /// A bolt row. Per-operation rows never set Length, so it stays 0 there; only the overall
        /// bolt and anchor tables group by it.
        /// </summary>
        protected class BoltData
        {
            public int Count { get; set; }

            public double Length { get; set; }

            public string Type { get; set; }
        }

        /// <summary>
        /// One operation's data. PlateIDs records every plate already processed for it, whether or
        /// not that plate got a row, so bolts in grids shared between those plates are counted only
        /// once.
        /// </summary>
        protected sealed class BomData
        {
            public List<BeamData> Beams { get; set; } = new List<BeamData>();

            public List<BoltData> Bolts { get; set; } = new List<BoltData>();

            public string Name { get; set; }

            public List<int> PlateIDs { get; set; } = new List<int>();

            public List<PlateData> Plates { get; set; } = new List<PlateData>();

            public List<WeldData> Welds { get; set; } = new List<WeldData>();
        }


        /// <summary>
        /// A weld group. WeldIDs is used only by the per-operation rows, and Material is set only
        /// by the overall table.
        /// </summary>
        protected sealed class WeldData
        {
            public List<int> WeldIDs { get; set; } = new();

            public double EffectiveThroat { get; set; }

            /// <summary>
            /// Derived from the throat. For example, a throat of 5 gives a leg of about 7.07, and a
            /// NaN throat gives NaN.
            /// </summary>
            public double LegSize =>
                this.ThroatThickness * Math.Sqrt(2.0);

            public IMaterial Material { get; set; }

            public string MaterialName => this.Material?.Name;

            public double OverallLength { get; set; }

            public double ThroatThickness { get; set; }

            public WeldTypeCode WeldType { get; set; }

            public string WeldTypeName => WeldHelper.GetWeldTypeString(this.WeldType);
        }

        /// <summary>
        /// Adds the drill length to the bolt fields; Length holds the overall anchor length.
        /// </summary>
        private sealed class AnchorData : BoltData
        {
            public double DrillLength { get; set; }
        }

        /// <summary>
        /// One row of the operations table, read by property name through the column keys.
        /// Properties that are not set stay null, which leaves those cells empty on follow-up plate
        /// rows.
        /// </summary>
        private sealed class ManufacturingOperation
        {
            public string BoltsCount { get; set; }

            public string BoltsNames { get; set; }

            public string Name { get; set; }

            public string PlateName { get; set; }

            public string PlatesCount { get; set; }

            public string Shape { get; set; }

            public string WeldsLengths { get; set; }

            public string WeldsNames { get; set; }
        }
    }
}
