/*
 * Describes a library item for a T cross-section with five dimensions, adding a flange height
 * (FlangeHeight) to height, width, web thickness and flange thickness, plus a material whose
 * default type is concrete. Define declares the entries, GetCrossSection passes them to the
 * factory's T1 builder, and UpdateCrossSection copies the values of a ShapeT1 back into the data.
 * Because of the extra entry, the material group and object take ids 6 and 7, so stored data is
 * not interchangeable with the four-dimension T item. Validate, called from UpdateCrossSection,
 * rebuilds data.Name before the name is handled.
 */
namespace SyneLin.WsLibCssService.Lib.Geometry
{
  using CI.ApplicationSettings.PreDesign;
  using CI.Geometry2D;
  using CI.GraphicModel.Common;
  using CI.Presentation2D.WinWpfFramework.Brushes;
  using CI.ReinforcedSection.Geometry2D;
  using GALVENO.StructModel.Libraries;
  using GALVENO.StructModel.Libraries.CrossSection;
  using GALVENO.StructModel.Libraries.Material;
  using GALVENO.StructModel.Sync;
  using SyneLin.Common;
  using SyneLin.WebCom.Common;
  using SyneLin.WsBasicTypes;
  using SyneLin.WsLib;
  using RCS = CI.ReinforcedSection.CrossSection;
  using System;
  using System.ServiceModel;
  using System.Windows.Media.Imaging;
  
  /// <summary>
  /// T Shape.
  /// </summary>
  internal class TShape1 : CssItemBase, ICssItem
  {
    /// <summary>
    /// ID.
    /// </summary>
    public static Guid ID = CssItem_GUID.TShape1;

    /// <summary>
    /// Parameters.
    /// </summary>
    private enum Param
    {
      /// <summary>
      /// Parameter gGeom.
      /// </summary>
      gGeom = 0,
      /// <summary>
      /// Parameter Height.
      /// </summary>
      Height = 1,
      /// <summary>
      /// Parameter Width.
      /// </summary>
      Width = 2,
      /// <summary>
      /// Parameter WebThickness.
      /// </summary>
      WebThickness = 3,
      /// <summary>
      /// Parameter FlangeThickness.
      /// </summary>
      FlangeThickness = 4,
      /// <summary>
      /// Parameter FlangeHeight.
      /// </summary>
      FlangeHeight = 5,
      /// <summary>
      /// Parameter gMater.
      /// </summary>
      gMater = 6,
      /// <summary>
      /// Parameter Mater.
      /// </summary>
      Mater = 7,
    }

    LibItemDefine ICssItem.Define(PreferredRounding preferredRounding)
    {
      // The caption is the same localized T-shape text as in the four-dimension item; only the
      // entries and the help image differ.
      LibItemDefine define = new LibItemDefine(this, Langue.ic_tshape, string.Empty);
      define.AddGroup((int)Param.gGeom, Langue.ic_geometry, string.Empty);

      LibItemDefine item = define;
      int id = (int)Param.Height;
      string title = Langue.ic_height;
      string definition = Langue.ttic_height;
      // The mm setting gives a default height of 0.6; any other setting gives 25 multiples of IN.
      double d = preferredRounding != PreferredRounding.mm
        ? 25 * IN
        : 0.6;
      item.AddEntry<DecimalNumber>(id, title, definition, d, unit: TypeUnit.Shorter);

      // Under mm the defaults are width 0.45, web 0.2, flange thickness 0.16 and flange height
      // 0.03. Otherwise they are 18, 8, 6 and 1 multiples of IN.
      define.AddEntry<DecimalNumber>((int)Param.Width, Langue.ic_width, Langue.ttic_width, preferredRounding == PreferredRounding.mm ? 0.45 : 18 * IN, unit: TypeUnit.Shorter);
      define.AddEntry<DecimalNumber>((int)Param.WebThickness, Langue.ic_as, Langue.ttic_as, preferredRounding == PreferredRounding.mm ? 0.2 : 8 * IN, unit: TypeUnit.Shorter);
      define.AddEntry<DecimalNumber>((int)Param.FlangeThickness, Langue.ic_tw, Langue.ttic_tw, preferredRounding == PreferredRounding.mm ? 0.16 : 6 * IN, unit: TypeUnit.Shorter);
      define.AddEntry<DecimalNumber>((int)Param.FlangeHeight, Langue.ic_tf, Langue.ttic_tf, preferredRounding == PreferredRounding.mm ? 0.03 : 1 * IN, unit: TypeUnit.Shorter);
      define.AddGroup((int)Param.gMater, Langue.ic_material, string.Empty);
      // The material entry starts as concrete, which matches the type that GetCrossSection
      // requests.
      define.AddObject((int)Param.Mater, Langue.mc_material, string.Empty, new MaterialMprlData { MaterialType = MaterialType.Concrete }, shouldClone: true);
      return define;
    }

    /// <summary>
    /// Updates cross section.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="iCrossSection">The cross section.</param>
    /// <param name="materialId">The material identifier.</param>
    public override void UpdateCrossSection(LibItemData data, ICrossSection iCrossSection, int materialId)
    {
      UpdateCrossSectionInList(data, iCrossSection, materialId);

      // This expects the first component's shape to be a ShapeT1. Any other type makes the cast
      // return null, and the reads below then throw.
      ShapeT1 rectangleShape = iCrossSection.Components.Items[0].Shape as ShapeT1;

      // The shape's H, W, As, Th and TfH map in that order to height, width, web thickness, flange
      // thickness and flange height.
      data.UpdateDecimalNumber((int)Param.Height, rectangleShape.H);
      data.UpdateDecimalNumber((int)Param.Width, rectangleShape.W);      
      data.UpdateDecimalNumber((int)Param.WebThickness, rectangleShape.As);
      data.UpdateDecimalNumber((int)Param.FlangeThickness, rectangleShape.Th);
      data.UpdateDecimalNumber((int)Param.FlangeHeight, rectangleShape.TfH);

      ((ICssItem)this).Validate(data);

      // v is the name Validate just generated. If the section's name differs, its description is
      // written to slot -1 as a StringParam, but only when the description is not already v.
      string v = data.Name;
      if (iCrossSection.Name == v)
        data.Name = v;
      else
      {
        string description = iCrossSection.Description;
        if (v != description)
        {
          var block = new StringParam();
          block.Update(description);
          data.WriteObject(-1, block);
        }

        data.Name = v;
      }

      // The material is updated last, from the first component's material.
      UpdateMatterial((int)Param.Mater, data, materialId, iCrossSection.Components.Items[0].Material);
    }

    /// <summary>
    /// Gets the cross section.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="cssFactory">The factory.</param>
    /// <param name="convTable">The conversion table.</param>
    /// <param name="id">The identifier.</param>
    /// <returns>The cross section.</returns>
    public override ICrossSection GetCrossSection(LibItemData data, ICssFactory cssFactory, IMaterialContainerConversionTable convTable, int id = 0)
    {
      // The material is resolved first because its RotationMassDensity is needed by CorrectWeight
      // after the section is built.
      IMaterial m = GetMaterial(data, convTable, (int)Param.Mater, MaterialType.Concrete);

      var H = data.GetDecimalNumber((int)Param.Height);
      var W = data.GetDecimalNumber((int)Param.Width);      
      var sh = data.GetDecimalNumber((int)Param.WebThickness);
      var th = data.GetDecimalNumber((int)Param.FlangeThickness);
      var tfh = data.GetDecimalNumber((int)Param.FlangeHeight);

      // The factory receives width, height, web thickness, flange thickness and flange height in
      // that order, with width ahead of height.
      ICrossSection css = cssFactory.CreateT1CrossSection(W, H, sh, th, tfh, m, id);

      CorrectWeight(data, css, m.RotationMassDensity);
      return css;
    }

    ValidateResult ICssItem.Validate(LibItemData data)
    {
      // The common entry checks run before the dimension checks below.
      ValidateResult validateResult = GetValidateResult();

      // common validation
      ValidateAllEntries(data, ref validateResult);

      double H = data.GetDecimalNumber((int)Param.Height);
      double W = data.GetDecimalNumber((int)Param.Width);      
      double sh = data.GetDecimalNumber((int)Param.WebThickness);
      double th = data.GetDecimalNumber((int)Param.FlangeThickness);
      // The flange height is read but never passed to IsAllowableBar below; only the four other
      // dimensions go through the bar check.
      double tfh = data.GetDecimalNumber((int)Param.FlangeHeight);
      
      // The name is rebuilt on every validation from height and width, each divided by
      // myUnitLength; the flange height does not appear in it.
      data.Name = string.Format(Langue.val_longer_max, Langue.ic_tshape, H / myUnitLength, W / myUnitLength);

      var validateAllowed = "";
      // Each check runs only if the previous one passed, so the message holds the first rejection.
      // Failure is detected only through validateAllowed becoming non-empty.
      if (IsAllowableBar(H, ref validateAllowed))
        if (IsAllowableBar(W, ref validateAllowed))
          if (IsAllowableBar(sh, ref validateAllowed))
            IsAllowableBar(th, ref validateAllowed);

      // A rejected dimension returns early, with IsOK false, and skips AddInvalidEntry.
      if (validateAllowed != string.Empty)
      {
        validateResult.IsOK = false;
        validateResult.Message = validateAllowed;
        return validateResult;
      }

      validateResult.IsOK = true;
      ValidateUtil.AddInvalidEntry(validateResult, data);

      return validateResult;
    }

    /// <summary>
    /// Help picture.
    /// </summary>
    /// <returns>Help picture.</returns>
    public BitmapImage HelpPicture()
    {
      // The image path is the host's physical path joined to the localized T1 image name and
      // parsed as an absolute URI.
      return new BitmapImage(new Uri(System.Web.Hosting.HostingEnvironment.ApplicationHost.GetPhysicalPath() + Langue.img_tshape1, UriKind.Absolute));
    }
  }
}
