/*
 * Exposes the Advance Steel section and material libraries as lists of LibraryItem for a given
 * country code. Both lists are built the same way: each library tuple becomes one item, with its
 * first field as the name, its second as the grade standard and its third as the description.
 */
namespace PrideZa.AdvanceSteel
{
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows.Threading;
  using SyneLin.OpenModel;
  using PrideZa.Plugin;

  public class AdvanceSteelPrideZaDirect : AdvanceSteelPrideZa
  {

    /// <summary>
    /// Initializes a new instance of the <see cref="AdvanceSteelPrideZaDirect"/> class.
    /// </summary>
    public AdvanceSteelPrideZaDirect(Dispatcher dispatcher) : base(dispatcher, false)
    {

    }

    /// <summary>
    /// Get profile list from library.
    /// </summary>
    /// <param name="countryCode">Desired country code.</param>
    /// <returns>Cross-section list.</returns>
    public override List<LibraryItem> GetCrossectionList (CountryCode countryCode) 
    {
      // Converts the whole sequence into a new list, so an empty library yields an empty list
      // rather than null.
      return AdvanceSteelSections.GetAllSections(countryCode).Select(e =>
      {
        LibraryItem libraryItem = new LibraryItem();
        libraryItem.Name = e.Item1;
        libraryItem.GradeStd = e.Item2;
        libraryItem.Description = e.Item3;
        return libraryItem;
      }
        ).ToList ();
    }

    public override List<LibraryItem> GetMaterialList (CountryCode countryCode) 
    {
      // Same tuple-to-item mapping as the section list, applied to the material library.
      return AdvanceSteelMaterials.GetAllMaterials(countryCode).Select(e => {
        LibraryItem libraryItem = new LibraryItem();
        libraryItem.Name = e.Item1;
        libraryItem.GradeStd = e.Item2;
        libraryItem.Description = e.Item3;
        return libraryItem;
        }
        ).ToList();
    }

  }
}
