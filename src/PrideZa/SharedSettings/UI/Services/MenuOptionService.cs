/*
 * Holds an in-memory catalogue of design code menu entries and answers lookups against it. The
 * data field is filled when the service is constructed. Each entry carries a code, a material, the
 * applications it serves, a flag image, a view model taken from the Ioc.Default container, a list
 * of subcodes (possibly empty) and a list of tree items. GetMenuOptions hands out a copy of the
 * catalogue, while GetCodeOption and GetSubcodeOption find one entry or subcode and throw when
 * nothing matches. GetTreeSections filters the tree items of a chosen code and subcode by
 * application and material, then ConvertPairsToSections groups them into a two-level section tree.
 */
using GALVENO.UI.Common.Controls.ItemsTree.Helpers;
using CommunityToolkit.Mvvm.DependencyInjection;
using PrideZa.SharedSettings.UI.Exceptions;
using PrideZa.SharedSettings.UI.Extensions;
using PrideZa.SharedSettings.UI.Models;
using PrideZa.SharedSettings.UI.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PrideZa.SharedSettings.UI.Services;

/// <summary>
/// Service for working with menu option
/// </summary>
public class MenuOptionService : IMenuOptionService
{
    /// <summary>
    /// The catalogue that every lookup in this service searches. Entry order is the order
    /// GetMenuOptions returns and the order GetCodeOption scans, so with a duplicate Code the
    /// earlier entry wins. The initializer runs when the service is constructed and calls
    /// GetRequiredService for every entry and subcode. The Ioc.Default container must therefore
    /// already be configured with EUViewModel and LanguageViewModel, or construction fails. Whether
    /// entries share one view model instance depends on how the container registers those types.
    /// The last two entries use Materials.Concrete; all the others use Materials.Steel.
    /// </summary>
    public ObservableCollection<BaseCodeMenuOption> data = new ObservableCollection<BaseCodeMenuOption>()
    {
        new CodeMenuWFlagOption
        {
            // This is the only entry whose TreeViewItems has more than one item. Two of its items
            // share the "Calculation" argument. ConvertPairsToSections groups by Category rather
            // than by list position, so items with the same Category end up under one section
            // node.
            Code = Codes.EU,
            Material = Materials.Steel,
            Applications =
            [
                StringApplications.Connection,
                StringApplications.Member,
                StringApplications.Checkbot
            ],
            TreeViewItems = new ObservableCollection<TreeViewItem>()
                .AddTreeViewItem("Materials", "Operation defaults")
                .AddTreeViewItem("Cost", "User preferences")
                .AddTreeViewItem("Calculation", "Typology options")
                .AddTreeViewItem("Calculation", "Mesh"),
            Subcodes = [],
            FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_Europe.png"),
            ViewModel = Ioc.Default.GetRequiredService<EUViewModel>()
        },
        new CodeMenuWFlagOption
        {
            Code = Codes.US,
            Material = Materials.Steel,
            Applications =
            [
                StringApplications.Connection,
                StringApplications.Member,
                StringApplications.Checkbot
            ],
            TreeViewItems = new ObservableCollection<TreeViewItem>()
                .AddTreeViewItem("Materials", "Operation defaults"),
            Subcodes =
            [
                new SubcodeOptionWFlag()
                {
                    // Each Caption is matched by GetSubcodeOption against Subcodes.ToStringValue()
                    // with string Equals. A subcode can only be found if its enum value converts
                    // to exactly this StringSubcodes text. Every subcode in this list uses the
                    // same flag image as its parent entry. Each has an empty TreeViewItems
                    // collection, so adds nothing to GetTreeSections.
                    Caption = StringSubcodes.AISC_360_22_LRFD,
                    Applications =
                    [
                        StringApplications.Connection,
                        StringApplications.Checkbot
                    ],
                    TreeViewItems = new ObservableCollection<TreeViewItem>(),
                    FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_the_United_States.png"),
                    ViewModel = Ioc.Default.GetRequiredService<LanguageViewModel>()
                },
                new SubcodeOptionWFlag()
                {
                    Caption = StringSubcodes.AISC_360_16_LRFD,
                    Applications =
                    [
                        StringApplications.Connection,
                        StringApplications.Checkbot
                    ],
                    TreeViewItems = new ObservableCollection<TreeViewItem>(),
                    FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_the_United_States.png"),
                    ViewModel = Ioc.Default.GetRequiredService<LanguageViewModel>()
                },
                new SubcodeOptionWFlag()
                {
                    Caption = StringSubcodes.AISC_360_10_LRFD,
                    Applications =
                    [
                        StringApplications.Connection,
                        StringApplications.Checkbot
                    ],
                    TreeViewItems = new ObservableCollection<TreeViewItem>(),
                    FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_the_United_States.png"),
                    ViewModel = Ioc.Default.GetRequiredService<LanguageViewModel>()
                },
                new SubcodeOptionWFlag()
                {
                    Caption = StringSubcodes.AISC_360_22_ASD,
                    Applications =
                    [
                        StringApplications.Connection,
                        StringApplications.Checkbot
                    ],
                    TreeViewItems = new ObservableCollection<TreeViewItem>(),
                    FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_the_United_States.png"),
                    ViewModel = Ioc.Default.GetRequiredService<LanguageViewModel>()
                },
                new SubcodeOptionWFlag()
                {
                    Caption = StringSubcodes.AISC_360_16_ASD,
                    Applications =
                    [
                        StringApplications.Connection,
                        StringApplications.Checkbot
                    ],
                    TreeViewItems = new ObservableCollection<TreeViewItem>(),
                    FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_the_United_States.png"),
                    ViewModel = Ioc.Default.GetRequiredService<LanguageViewModel>()
                },
                new SubcodeOptionWFlag()
                {
                    Caption = StringSubcodes.AISC_360_10_ASD,
                    Applications =
                    [
                        StringApplications.Connection,
                        StringApplications.Checkbot
                    ],
                    TreeViewItems = new ObservableCollection<TreeViewItem>(),
                    FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_the_United_States.png"),
                    ViewModel = Ioc.Default.GetRequiredService<LanguageViewModel>()
                }
            ],
            FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_the_United_States.png"),
            ViewModel = Ioc.Default.GetRequiredService<EUViewModel>()
        },
        new CodeMenuWFlagOption
        {
            Code = Codes.Canada,
            Material = Materials.Steel,
            Applications =
            [
                StringApplications.Connection,
                StringApplications.Member,
                StringApplications.Checkbot
            ],
            TreeViewItems = new ObservableCollection<TreeViewItem>()
                .AddTreeViewItem("Materials", "Operation defaults"),
            Subcodes =
            [
                new SubcodeOptionWFlag()
                {
                    // These two subcodes follow the same pattern as the ones above. Their
                    // Applications list is narrower than the parent's, and their TreeViewItems is
                    // empty. GetSubcodeOption finds them only when the enum's ToStringValue text
                    // equals these Caption constants.
                    Caption = StringSubcodes.CSA_S16_19,
                    Applications =
                    [
                        StringApplications.Connection,
                        StringApplications.Checkbot
                    ],
                    TreeViewItems = new ObservableCollection<TreeViewItem>(),
                    FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_Canada.png"),
                    ViewModel = Ioc.Default.GetRequiredService<LanguageViewModel>()
                },
                new SubcodeOptionWFlag()
                {
                    Caption = StringSubcodes.CSA_S16_14,
                    Applications =
                    [
                        StringApplications.Connection,
                        StringApplications.Checkbot
                    ],
                    TreeViewItems = new ObservableCollection<TreeViewItem>(),
                    FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_Canada.png"),
                    ViewModel = Ioc.Default.GetRequiredService<LanguageViewModel>()
                }
            ],
            FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_Canada.png"),
            ViewModel = Ioc.Default.GetRequiredService<EUViewModel>()
        },
        new CodeMenuWFlagOption
        {
            Code = Codes.Australia,
            Material = Materials.Steel,
            Applications =
            [
                StringApplications.Connection,
                StringApplications.Member,
                StringApplications.Checkbot
            ],
            TreeViewItems = new ObservableCollection<TreeViewItem>()
                .AddTreeViewItem("Materials", "Operation defaults"),
            Subcodes = [],
            FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_Australia.png"),
            ViewModel = Ioc.Default.GetRequiredService<EUViewModel>()
        },
        new CodeMenuWFlagOption
        {
            Code = Codes.Russia,
            Material = Materials.Steel,
            Applications =
            [
                StringApplications.Connection,
                StringApplications.Member,
                StringApplications.Checkbot
            ],
            TreeViewItems = new ObservableCollection<TreeViewItem>()
                .AddTreeViewItem("Materials", "Operation defaults"),
            Subcodes = [],
            FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_Russia.png"),
            ViewModel = Ioc.Default.GetRequiredService<EUViewModel>()
        },
        new CodeMenuWFlagOption
        {
            Code = Codes.China,
            Material = Materials.Steel,
            Applications =
            [
                StringApplications.Connection,
                StringApplications.Member,
                StringApplications.Checkbot
            ],
            TreeViewItems = new ObservableCollection<TreeViewItem>()
                .AddTreeViewItem("Materials", "Operation defaults"),
            Subcodes = [],
            FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_the_People's_Republic_of_China.png"),
            ViewModel = Ioc.Default.GetRequiredService<EUViewModel>()
        },
        new CodeMenuWFlagOption
        {
            Code = Codes.India,
            Material = Materials.Steel,
            Applications =
            [
                StringApplications.Connection,
                StringApplications.Member,
                StringApplications.Checkbot
            ],
            TreeViewItems = new ObservableCollection<TreeViewItem>()
                .AddTreeViewItem("Materials", "Operation defaults"),
            Subcodes = [],
            FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_India.png"),
            ViewModel = Ioc.Default.GetRequiredService<EUViewModel>()
        },
        new CodeMenuWFlagOption
        {
            Code = Codes.HongKong,
            Material = Materials.Steel,
            Applications =
            [
                StringApplications.Connection,
                StringApplications.Member,
                StringApplications.Checkbot
            ],
            TreeViewItems = new ObservableCollection<TreeViewItem>()
                .AddTreeViewItem("Materials", "Operation defaults"),
            Subcodes = [],
            FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_Hong_Kong.png"),
            ViewModel = Ioc.Default.GetRequiredService<EUViewModel>()
        },
        new CodeMenuWFlagOption
        {
            Code = Codes.EU_Concrete,
            Material = Materials.Concrete,
            Applications =
            [
                StringApplications.Member,
                StringApplications.Checkbot,
                StringApplications.Detail,
                StringApplications.RCS
            ],
            TreeViewItems = new ObservableCollection<TreeViewItem>()
                .AddTreeViewItem("Materials", "Operation defaults"),
            Subcodes =
            [
                new SubcodeOptionWFlag()
                {
                    // Unlike the steel subcodes, each concrete subcode here points to its own flag
                    // image rather than the parent's. Every one lists Member, Checkbot and RCS but
                    // not Detail, which the parent entry does list. All of them have empty
                    // TreeViewItems, so choosing one leaves the tree built from the parent entry's
                    // items alone.
                    Caption = StringSubcodes.EU,
                    Applications =
                    [
                        StringApplications.Member,
                        StringApplications.Checkbot,
                        StringApplications.RCS
                    ],
                    TreeViewItems = new ObservableCollection<TreeViewItem>(),
                    FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_Europe.png"),
                    ViewModel = Ioc.Default.GetRequiredService<LanguageViewModel>()
                },
                new SubcodeOptionWFlag()
                {
                    Caption = StringSubcodes.Czechia,
                    Applications =
                    [
                        StringApplications.Member,
                        StringApplications.Checkbot,
                        StringApplications.RCS
                    ],
                    TreeViewItems = new ObservableCollection<TreeViewItem>(),
                    FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_the_Czech_Republic.png"),
                    ViewModel = Ioc.Default.GetRequiredService<LanguageViewModel>()
                },
                new SubcodeOptionWFlag()
                {
                    Caption = StringSubcodes.Slovak,
                    Applications =
                    [
                        StringApplications.Member,
                        StringApplications.Checkbot,
                        StringApplications.RCS
                    ],
                    TreeViewItems = new ObservableCollection<TreeViewItem>(),
                    FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_Slovakia.png"),
                    ViewModel = Ioc.Default.GetRequiredService<LanguageViewModel>()
                },
                new SubcodeOptionWFlag()
                {
                    Caption = StringSubcodes.Austria,
                    Applications =
                    [
                        StringApplications.Member,
                        StringApplications.Checkbot,
                        StringApplications.RCS
                    ],
                    TreeViewItems = new ObservableCollection<TreeViewItem>(),
                    FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_Austria.png"),
                    ViewModel = Ioc.Default.GetRequiredService<LanguageViewModel>()
                },
                new SubcodeOptionWFlag()
                {
                    Caption = StringSubcodes.German,
                    Applications =
                    [
                        StringApplications.Member,
                        StringApplications.Checkbot,
                        StringApplications.RCS
                    ],
                    TreeViewItems = new ObservableCollection<TreeViewItem>(),
                    FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_Germany.png"),
                    ViewModel = Ioc.Default.GetRequiredService<LanguageViewModel>()
                },
                new SubcodeOptionWFlag()
                {
                    Caption = StringSubcodes.Dutch,
                    Applications =
                    [
                        StringApplications.Member,
                        StringApplications.Checkbot,
                        StringApplications.RCS
                    ],
                    TreeViewItems = new ObservableCollection<TreeViewItem>(),
                    FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_the_Netherlands.png"),
                    ViewModel = Ioc.Default.GetRequiredService<LanguageViewModel>()
                },
                new SubcodeOptionWFlag()
                {
                    Caption = StringSubcodes.Belgium,
                    Applications =
                    [
                        StringApplications.Member,
                        StringApplications.Checkbot,
                        StringApplications.RCS
                    ],
                    TreeViewItems = new ObservableCollection<TreeViewItem>(),
                    FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_Belgium.png"),
                    ViewModel = Ioc.Default.GetRequiredService<LanguageViewModel>()
                },
                new SubcodeOptionWFlag()
                {
                    Caption = StringSubcodes.UnitedKingdom,
                    Applications =
                    [
                        StringApplications.Member,
                        StringApplications.Checkbot,
                        StringApplications.RCS
                    ],
                    TreeViewItems = new ObservableCollection<TreeViewItem>(),
                    FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_the_United_Kingdom.png"),
                    ViewModel = Ioc.Default.GetRequiredService<LanguageViewModel>()
                },
                new SubcodeOptionWFlag()
                {
                    Caption = StringSubcodes.Singapore,
                    Applications =
                    [
                        StringApplications.Member,
                        StringApplications.Checkbot,
                        StringApplications.RCS
                    ],
                    TreeViewItems = new ObservableCollection<TreeViewItem>(),
                    FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_Singapore.png"),
                    ViewModel = Ioc.Default.GetRequiredService<LanguageViewModel>()
                },
                new SubcodeOptionWFlag()
                {
                    Caption = StringSubcodes.Poland,
                    Applications =
                    [
                        StringApplications.Member,
                        StringApplications.Checkbot,
                        StringApplications.RCS
                    ],
                    TreeViewItems = new ObservableCollection<TreeViewItem>(),
                    FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_Poland.png"),
                    ViewModel = Ioc.Default.GetRequiredService<LanguageViewModel>()
                }
            ],
            FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_Europe.png"),
            ViewModel = Ioc.Default.GetRequiredService<EUViewModel>()
        },
        new CodeMenuWFlagOption
        {
            Code = Codes.US_Concrete,
            Material = Materials.Concrete,
            Applications =
            [
                StringApplications.Checkbot,
                StringApplications.Detail
            ],
            TreeViewItems = new ObservableCollection<TreeViewItem>()
                .AddTreeViewItem("Materials", "Operation defaults"),
            Subcodes = [],
            FlagResource = ImageSourceHelper.GetImageSourceFromURI("/CI.MainAppResources;component/Images/UI/PNG/Flags/C_Flag_of_the_United_States.png"),
            ViewModel = Ioc.Default.GetRequiredService<EUViewModel>()
        }
    };

    /// <summary>
    /// Returns the catalogue for display without exposing the data collection itself to additions
    /// or removals by the caller.
    /// </summary>
    public ObservableCollection<BaseCodeMenuOption> GetMenuOptions()
    {
        // The ObservableCollection constructor copies the item references into a new collection.
        // Adding or removing items in the result leaves data unchanged. The entries themselves are
        // the same objects, though, so changing a property on a returned entry also changes it in
        // data.
        return new ObservableCollection<BaseCodeMenuOption>(data);
    }

    /// <summary>
    /// Looks up a top-level entry by its Codes value. For example, passing Codes.Canada returns the
    /// third entry in data. A value with no entry throws CodeNotFoundException instead of returning
    /// null, so callers never have to check for null.
    /// </summary>
    public BaseCodeMenuOption GetCodeOption(Codes code)
    {
        // FirstOrDefault stops at the first matching entry. If data held two entries with the same
        // Code, the second could never be returned. The null-coalescing throw runs only when no
        // entry matched.
        return data.FirstOrDefault(menuOption => menuOption.Code.Equals(code)) ?? throw new CodeNotFoundException();
    }

    /// <summary>
    /// Finds a subcode of an already chosen entry by comparing the Caption strings with the text
    /// form of the Subcodes value. Entries built with Subcodes = [] cannot match any value. Asking
    /// the Codes.EU entry for any subcode therefore always throws SubcodeNotFoundException. A null
    /// menuOption fails on the member access before any search.
    /// </summary>
    public BaseSubcodeOption GetSubcodeOption(BaseCodeMenuOption menuOption, Subcodes subcode)
    {
        // This is a plain string Equals, which is ordinal and case-sensitive. The text from
        // ToStringValue must equal the StringSubcodes constant character for character. If several
        // subcodes share a Caption, the first in list order is returned.
        return menuOption.Subcodes.FirstOrDefault(subcodeOption => subcodeOption.Caption.Equals(subcode.ToStringValue())) ?? throw new SubcodeNotFoundException();
    }

    /// <summary>
    /// Builds the section tree for the chosen code and the optional subcode. It keeps only the tree
    /// items that list the given application and fit the given material. A null selectedSubcode
    /// means only the code's own items are used. Every call produces new TreeSectionViewModel
    /// objects, so the result can be bound without touching earlier results.
    /// </summary>
    public ObservableCollection<TreeSectionViewModel> GetTreeSections(BaseSubcodeOption? selectedSubcode, BaseCodeMenuOption selectedCode, string application, string selectedMaterial)
    {
        // An item passes only if its Applications contains the application string. It must also
        // pass the material check. When selectedMaterial is Materials.All, the check is skipped.
        // Otherwise the item must list selectedMaterial itself or Materials.All. For example, with
        // selectedMaterial set to Materials.Steel, an item listing only Materials.All passes, and
        // an item listing only Materials.Concrete is dropped. The query is deferred and runs only
        // when ConvertPairsToSections enumerates it.
        var selectedCodePairs = selectedCode.TreeViewItems
            .Where(x => x.Applications.Contains(application)
            && (selectedMaterial.Equals(Materials.All) || x.Materials.Any(m => m == selectedMaterial || m == Materials.All)));

        // This uses the same filter as the code items. The null-conditional operator makes the
        // whole expression null when no subcode is selected. An empty collection, rather than
        // null, signals a subcode that simply has no matching items.
        var selectedSubcodePairs = selectedSubcode?.TreeViewItems
            .Where(x => x.Applications.Contains(application)
            && (selectedMaterial.Equals(Materials.All) || x.Materials.Any(m => m == selectedMaterial || m == Materials.All)));

        // Null here means no subcode was passed. A selected subcode whose items are all filtered
        // out still takes this branch and adds nothing.
        if (selectedSubcodePairs != null)
        {
            // Concat puts the code's items before the subcode's items. GroupBy keeps the order in
            // which categories first appear, so the code's categories come first. Subcode items in
            // an existing category join that group after the code's own items. Matching items are
            // not de-duplicated, so a section present in both lists appears twice. For example,
            // code items (Materials, Operation defaults) and subcode items (Cost, User
            // preferences), (Materials, X) give Materials [Operation defaults, X] then Cost [User
            // preferences].
            return ConvertPairsToSections(selectedCodePairs.Concat(selectedSubcodePairs));
        }

        // Without a subcode the tree comes only from the chosen code's filtered items.
        return ConvertPairsToSections(selectedCodePairs);
    }

    /// <summary>
    /// Turns a flat sequence of tree items into a two-level tree. Each distinct Category becomes a
    /// top node whose children are the Section values of that category's items, in input order.
    /// Child nodes get only a Caption and have no Items of their own. An empty input gives an empty
    /// collection.
    /// </summary>
    private ObservableCollection<TreeSectionViewModel> ConvertPairsToSections(IEnumerable<TreeViewItem> pairs)
    {
        // GroupBy is evaluated lazily inside the ObservableCollection constructor. This is also
        // the point where the deferred filters in GetTreeSections actually run against the
        // TreeViewItems collections.
        return new ObservableCollection<TreeSectionViewModel>(pairs
            .GroupBy(p => p.Category)
            .Select(group => new TreeSectionViewModel
            {
                Caption = group.Key,
                Items = new ObservableCollection<TreeSectionViewModel>(group
                    .Select(p => new TreeSectionViewModel
                    {
                        Caption = p.Section
                    }))
            }));
    }
}
