/*
 * Looks up unit costs in the cost settings for plates, bolts and welds. Each lookup tries a
 * matching settings row, then a row titled DefaultValueHeader, then the default the settings
 * factory gives for the code type. Weld tables are keyed by thresholds parsed from row titles into
 * MetaData. A row applies when the weld size or plate thickness reaches its threshold, scanning
 * from the largest threshold down.
 */
using System;
using System.Linq;
using CI.ApplicationSettings.Cost;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;
using PrideZa.SettingsStore.SettingsFactory;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.Services
{
    public class UnitCostService : IUnitCostService
    {
        /// <summary>
        /// Shared by all instances and used only for the warnings written before the connector
        /// lookups throw.
        /// </summary>
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger(nameof(UnitCostService).ToLower());

        #region Properties

        private ICostSettings costSettings { get; set; }
        private CodeType codeType { get; set; }

        #endregion

        public UnitCostService(ICostSettings costSettings, CodeType codeType)
        {
            this.codeType = codeType;
            this.costSettings = costSettings;
        }
      
        public double GetSteelUnitCost(IPlate plate)
        {
            // Exact match of material name to row title; the first matching row wins.
            foreach (CostItem item in costSettings.SteelPartsCost)
            {
                if(plate.Material.Name == item.Title)
                {
                    return item.Value;
                }
            }

            return GetDefaultCostItemValue(costSettings.SteelPartsCost, PrideZa.SettingsStore.SettingsFactory.CostItemType.SteelPart);
        }

        public double GetConnectorUnitCost(IConnector connector)
        {
            // A missing connector or property set is logged and rejected with
            // ArgumentNullException rather than priced.
            if (connector?.Properties == null)
            {
                ideaLogger.LogWarning("Connector properties can't be null, connector: '{connector}', properties: '{properties}'", connector,connector?.Properties);
                throw new ArgumentNullException(nameof(connector));
            }
            string boltGrade = connector.Properties.GradeName;
            var setCost = costSettings.BoltGradesCost.Find(b => b.HeaderItem.Equals(boltGrade));
            // Grades with no row of their own use the row headed DefaultValueHeader. With neither,
            // the lookup fails with InvalidOperationException.
            setCost ??= costSettings.BoltGradesCost.Find(b => b.HeaderItem.Equals("DefaultValueHeader"));
            if (setCost == null)
            {
                ideaLogger.LogWarning("Cost settings of connector '{Name}' is null", connector.Name);
                throw new InvalidOperationException($"Cost settings of connector '{connector.Name}' is null");
            }
            // Scanning thresholds from largest down makes the first hit the largest threshold not
            // above the diameter. Example: with thresholds 16, 20 and 24, a diameter of 22 skips
            // 24 and returns the 20 row. Rows with MetaData 0 never match, so they leave pricing
            // to the fallback.
            var orderedList = setCost.CostItems.OrderByDescending(c => c.MetaData).ToList();
            double diameter = connector.Properties.Diameter;
            foreach (CostItem item in orderedList)
            {
                if (item.MetaData != 0 && diameter >= item.MetaData)
                {
                    return item.Value;
                }
            }

            return GetDefaultCostItemValue(setCost.CostItems, CostItemType.Bolt);
        }

        public double GetFilletWeldUnitCost(IWeld weld)
        {
            // Thresholds are compared in the code type's measure of weld size. The size is used
            // unchanged when the code uses throat thickness, otherwise it becomes Size × √2, so 5
            // becomes about 7.07.
            var size = GetWeldSizeAccordingToCodeType(weld.Size);

            // Titles are parsed into MetaData on the settings rows before scanning, and the rows
            // keep those values for every later lookup.
            SetWeldCostItemsMetaData(costSettings.FilletWeldsCost);

            foreach (CostItem item in costSettings.FilletWeldsCost.ToList().OrderByDescending(c => c.MetaData))
            {
                // Unlike the bolt lookup, there is no nonzero check here, so a row whose MetaData
                // is 0 matches any size of 0 or more.
                if (size >= item.MetaData)
                {
                    return item.Value;
                }
            }

            return GetDefaultCostItemValue(costSettings.FilletWeldsCost, CostItemType.FilletWeld);
        }

        public double GetButtWeldUnitCost(IWeld weld)
        {
            // Butt weld rates are keyed by the connected part thickness from CostEstimationUtil,
            // not by weld size.
            double plateThickness = CostEstimationUtil.GetWeldConnectedPartThickness(weld);
            SetWeldCostItemsMetaData(costSettings.ButtWeldsCost);

            foreach (CostItem item in costSettings.ButtWeldsCost.ToList().OrderByDescending(c => c.MetaData))
            {
                if (plateThickness >= item.MetaData)
                {
                    return item.Value;
                }
            }

            return GetDefaultCostItemValue(costSettings.ButtWeldsCost, CostItemType.ButtWeld);
        }

        private void SetWeldCostItemsMetaData(System.Collections.Generic.IList<CostItem> costItems)
        {
            foreach (var costItem in costItems)
            {
                // Commas become dots so that a title like 12,5 parses as 12.5 under the invariant
                // culture. A title that fails to parse keeps its previous MetaData.
                string costItemText = costItem.Title.Replace(',', '.');
                bool succ = double.TryParse(costItemText, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out double costItemValue);

                if (succ)
                {
                    costItem.MetaData = costItemValue;
                }
            }
        }


        private double GetDefaultCostItemValue(System.Collections.Generic.IList<CostItem> costItems, PrideZa.SettingsStore.SettingsFactory.CostItemType costItemType)
        {
            // The first row titled DefaultValueHeader wins, and its Value is returned as is.
            var defaultValue = costItems.Where(b => b.Title == "DefaultValueHeader").FirstOrDefault();
            if (defaultValue != null)
            {
                return defaultValue.Value;
            }

            // Reached only when the table has no default row; the factory built for the code type
            // supplies its own default for the item type.
            var factory = new SettingsFactoryCreator(codeType).CreateSettingsFactory();
            return factory.GetDefaultCost(costItemType);
        }

        private double GetWeldSizeAccordingToCodeType(double weldSize)
        {
            bool isAsCode = codeType.UsesThroatThicknessOfFilletWeld();
            return isAsCode ? weldSize : weldSize * Math.Sqrt(2);
        }
    }
}
