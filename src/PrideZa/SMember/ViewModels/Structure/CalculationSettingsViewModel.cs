/*
 * Builds a property grid over a copy of calculation settings. It takes the settings items for the
 * current user mode and fire-design flag and groups them into categories. Each item gets a boolean
 * or numeric editor, chosen from the type of the property it points at.
 */
using System;
using System.Linq;
using SyneLin;
using SyneLin.Common;
using SyneLin.Controls.PropertyGrid;
using PrideZa.Structure.Presentation.CalculationSettings;
using PrideZa.Structure.Services.CalculationSettings;
using Prism.Events;

namespace PrideZa.SMember.ViewModels.Structure;

internal class CalculationSettingsViewModel : ReduxPropertyGridViewModelBase
{
    private bool? isFireDesign;

    public CalculationSettingsViewModel(CalculationSettings calculationSettings, IUnitsProvider units, IEventAggregator eventAggregator, bool? isFireDesign)
        : base(null, units, eventAggregator, null, null)
    {
        // Edits are made on this clone, exposed as Model, rather than on the instance passed in.
        Model = calculationSettings.Clone() as CalculationSettings;
        this.isFireDesign = isFireDesign;
    }

    public CalculationSettings Model { get; }

    protected override void BuildProperties()
    {
        bool isXs = UserModeHelper.IsMode(AppUserModeType.XS);
        // Items are grouped by Discriminator, and each group becomes one category named by the
        // key's text. The category's GroupType comes from the group's first item.
        foreach (var category in Model.GetSettingItems(isXs, isFireDesign)
            .GroupBy(v => v.Discriminator))
        {
            var categoryText = category.Key.ToString();
            var catItem = new PGCategory(this, categoryText, category.First().GroupType, null);
            foreach (var item in category)
            {
                // The item's named property on its Source decides the editor by type code. Types
                // that fall to the default branch, such as strings, get no entry.
                switch (Type.GetTypeCode(item.Source.GetType().GetProperty(item.PropertyName).PropertyType))
                {
                    case TypeCode.Boolean:
                        this.AddBoolProperty(categoryText, item.PropertyName, item.DisplayName, item.Description, item.Source, false, null);
                        break;
                    case TypeCode.Int16:
                    case TypeCode.Int32:
                    case TypeCode.Int64:
                    case TypeCode.Double:
                    case TypeCode.Decimal:
                        IUnitData unitData = null;
                        // Without a unit the numeric editor gets null unit data. With one, the
                        // unit is looked up in the provider's Units table.
                        if (item.Unit.HasValue)
                        {
                            unitData = UnitsProvider.Units[item.Unit.Value];
                        }

                        var propItem = this.AddNumericProperty(categoryText, item.PropertyName, item.DisplayName, item.Description, unitData, item.Source, false, null);
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
