/*
 * Describes a library item for a T cross-section with four dimensions (height, width, web
 * thickness, flange thickness) and a material whose default type is concrete. Define declares the
 * editable entries, GetCrossSection reads them back and asks the factory for the section, and
 * UpdateCrossSection copies an existing section's dimensions into the data. All three methods, and
 * Validate, address entries through the Param ids, so those ids must stay in step across them.
 * UpdateCrossSection calls Validate, which also rebuilds data.Name, before it deals with the name.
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
  /// TShape.
  /// </summary>
  internal class TShape : CssItemBase, ICssItem
  {
    /// <summary>
    /// ID.
    /// </summary>
    public static Guid ID = CssItem_GUID.TShape;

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
      /// Parameter gMater.
      /// </summary>
      gMater = 5,
      /// <summary>
      /// Parameter Mater.
      /// </summary>
      Mater = 6,
    }

    LibItemDefine ICssItem.Define(PreferredRounding preferredRounding)
    {
      // Entries are added in Param order: a geometry group, the four dimensions, then a material
      // group and its material object.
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

      // These defaults test == mm while the height tests != mm, but the result is the same: the
      // metric literal applies only under mm.
      define.AddEntry<DecimalNumber>((int)Param.Width, Langue.ic_width, Langue.ttic_width, preferredRounding == PreferredRounding.mm ? 0.45 : 17 * IN, unit: TypeUnit.Shorter);
      define.AddEntry<DecimalNumber>((int)Param.WebThickness, Langue.ic_as, Langue.ttic_as, preferredRounding == PreferredRounding.mm ? 0.2 : 8 * IN, unit: TypeUnit.Shorter);
      define.AddEntry<DecimalNumber>((int)Param.FlangeThickness, Langue.ic_tw, Langue.ttic_tw, preferredRounding == PreferredRounding.mm ? 0.16 : 7 * IN, unit: TypeUnit.Shorter);
      define.AddGroup((int)Param.gMater, Langue.ic_material, string.Empty);
      // The material entry starts as concrete, which matches the type that GetCrossSection passes
      // to GetMaterial.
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
      // This runs before the shape is read, so the list step sees the section before any dimension
      // is copied.
      UpdateCrossSectionInList(data, iCrossSection, materialId);

      // This expects the first component's shape to be a ShapeT. Any other type makes the cast
      // return null, and the reads below then throw.
      ShapeT rectangleShape = iCrossSection.Components.Items[0].Shape as ShapeT;

      // These four values overwrite the stored entries. Validate below then builds its name from
      // the new height and width.
      data.UpdateDecimalNumber((int)Param.Height, rectangleShape.Height);
      data.UpdateDecimalNumber((int)Param.Width, rectangleShape.Width);      
      data.UpdateDecimalNumber((int)Param.WebThickness, rectangleShape.WebThickness);
      data.UpdateDecimalNumber((int)Param.FlangeThickness, rectangleShape.FlangeThickness);

      ((ICssItem)this).Validate(data);

      // v is the name that Validate just generated. If the section's own name differs, its
      // description is written to slot -1 as a StringParam, but only when the description is not
      // already that name.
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

      // The factory takes width before height, which is the reverse of the order the values are
      // read in.
      ICrossSection css = cssFactory.CreateTCrossSection(W, H, sh, th, m, id);

      CorrectWeight(data, css, m.RotationMassDensity);
      return css;
    }

    ValidateResult ICssItem.Validate(LibItemData data)
    {
      // The common entry checks run before the T-specific checks below.
      ValidateResult validateResult = GetValidateResult();

      // common validation
      ValidateAllEntries(data, ref validateResult);

      double H = data.GetDecimalNumber((int)Param.Height);
      double W = data.GetDecimalNumber((int)Param.Width);      
      double sh = data.GetDecimalNumber((int)Param.WebThickness);
      double th = data.GetDecimalNumber((int)Param.FlangeThickness);
      
      // The name is rebuilt on every validation from height and width, each divided by
      // myUnitLength.
      data.Name = string.Format(Langue.val_longer_max, Langue.ic_tshape, H / myUnitLength, W / myUnitLength);

      var validateAllowed = "";
      // Each dimension is checked only if the previous one passed, so only the first rejection
      // reaches the message. The last result is ignored, and failure shows only as a non-empty
      // validateAllowed.
      if (IsAllowableBar(H, ref validateAllowed))
        if (IsAllowableBar(W, ref validateAllowed))
          if (IsAllowableBar(sh, ref validateAllowed))
            IsAllowableBar(th, ref validateAllowed);

      // When a dimension is rejected, the method returns early and AddInvalidEntry is skipped.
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
      // The image path is the host's physical path joined to the localized image name and parsed
      // as an absolute URI.
      return new BitmapImage(new Uri(System.Web.Hosting.HostingEnvironment.ApplicationHost.GetPhysicalPath() + Langue.img_tshape, UriKind.Absolute));
    }
  }
}
