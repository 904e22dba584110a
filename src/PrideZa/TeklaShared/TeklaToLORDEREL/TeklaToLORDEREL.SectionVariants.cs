/*
 * Builds parametric cross-section objects for the analysis model from catalog profiles, one
 * builder per profile layout. Each builder creates a CrossSectionParameter with the next id from
 * the shared componentCounter, the given material and the library profile name. It then reads the
 * profile's parameters by position, converts millimetres to metres by multiplying by 0.001, and
 * hands the dimensions to a GetShapePoints overload that fills in the section geometry. The
 * overall height and width are also returned through the ref arguments Hcom and Wcom, so callers
 * get the section's extents along with the section itself.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using System;
using System.Collections;
using Tekla.Structures.Catalogs;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
  public partial class TeklaToLORDEREL
  {
    #region crossSectionImport

    /// <summary>
    /// Reads nine positional parameters in the order B, S, T, H, E, F, G, K, TILT. Only B, H, S and
    /// T shape the section: B becomes Wcom and H becomes Hcom, both in metres. The parameter list
    /// must hold at least nine entries, each a ProfileItemParameter; otherwise the indexer throws,
    /// or the failed "as" cast leaves null and the .Value read throws.
    /// </summary>
    private CrossSection CreateSectionBasic(LibraryProfileItem libraryItem, Hashtable steelNames, Material Mat, ParametricProfileItem profile, ProfileItem.ProfileItemSubTypeEnum subType, ref double Hcom, ref double Wcom)
    {
      CrossSectionParameter section = new CrossSectionParameter() {
        Id = componentCounter++,
        Material = new ReferenceElement(Mat),
        Name = libraryItem.ProfileName,
      };

      // Positions are fixed: a profile whose parameters come in another order is read wrongly
      // without any error being raised.
      ArrayList Params = profile.ParameterValues;
      var ParamB = Params[0] as ProfileItemParameter;
      var ParamS = Params[1] as ProfileItemParameter;
      var ParamT = Params[2] as ProfileItemParameter;
      var ParamH = Params[3] as ProfileItemParameter;
      var ParamE = Params[4] as ProfileItemParameter;
      var ParamF = Params[5] as ProfileItemParameter;
      var ParamG = Params[6] as ProfileItemParameter;
      var ParamK = Params[7] as ProfileItemParameter;
      var ParamTILT = Params[8] as ProfileItemParameter;

      // Each 0.001 factor turns the catalog's millimetre values into metres; for example, B = 200
      // gives Wcom = 0.2.
      Wcom = Convert.ToDouble(ParamB.Value) * 0.001;
      var S = Convert.ToDouble(ParamS.Value) * 0.001;
      var T = Convert.ToDouble(ParamT.Value) * 0.001;
      Hcom = Convert.ToDouble(ParamH.Value) * 0.001;

      _ = Convert.ToDouble(ParamE.Value);
      _ = Convert.ToDouble(ParamF.Value);
      _ = Convert.ToDouble(ParamG.Value);
      _ = Convert.ToDouble(ParamK.Value);

      _ = Convert.ToDouble(ParamTILT.Value) * Math.PI / 180;

      GetShapePoints(section, Wcom, Hcom, S, T);
      return section;
    }

    /// <summary>
    /// Same layout as CreateSectionBasic, except that positions 3 and 4 hold two heights, H1 and
    /// H2, in place of a single H.
    /// </summary>
    private CrossSection CreateSectionWithWebScaling(LibraryProfileItem libraryItem, Hashtable steelNames, Material Mat, ParametricProfileItem profile, ProfileItem.ProfileItemSubTypeEnum subType, ref double Hcom, ref double Wcom)
    {
      CrossSectionParameter section = new CrossSectionParameter() {
        Id = componentCounter++,
        Material = new ReferenceElement(Mat),
        Name = libraryItem.ProfileName,
      };

      ArrayList Params = profile.ParameterValues;
      var ParamB = Params[0] as ProfileItemParameter;
      var ParamS = Params[1] as ProfileItemParameter;
      var ParamT = Params[2] as ProfileItemParameter;
      var ParamH1 = Params[3] as ProfileItemParameter;
      var ParamH2 = Params[4] as ProfileItemParameter;
      var ParamE = Params[5] as ProfileItemParameter;
      var ParamF = Params[6] as ProfileItemParameter;
      var ParamG = Params[7] as ProfileItemParameter;
      var ParamTILT = Params[8] as ProfileItemParameter;

      Wcom = Convert.ToDouble(ParamB.Value) * 0.001;
      var S = Convert.ToDouble(ParamS.Value) * 0.001;
      var T = Convert.ToDouble(ParamT.Value) * 0.001;
      var H1 = Convert.ToDouble(ParamH1.Value) * 0.001;
      var H2 = Convert.ToDouble(ParamH2.Value) * 0.001;

      _ = Convert.ToDouble(ParamE.Value);
      _ = Convert.ToDouble(ParamF.Value);
      _ = Convert.ToDouble(ParamG.Value);

      _ = Convert.ToDouble(ParamTILT.Value) * Math.PI / 180;

      // The larger of the two heights becomes the section height, so H1 = 300 mm and H2 = 450 mm
      // give Hcom = 0.45.
      Hcom = Math.Max(H2, H1);
      GetShapePoints(section, Wcom, Hcom, S, T);
      return section;
    }

    /// <summary>
    /// Reads the same nine parameters as CreateSectionBasic but calls a different GetShapePoints
    /// overload.
    /// </summary>
    private CrossSection CreateSectionWithExtraOffset(LibraryProfileItem libraryItem, Hashtable steelNames, Material Mat, ParametricProfileItem profile, ProfileItem.ProfileItemSubTypeEnum subType, ref double Hcom, ref double Wcom)
    {
      CrossSectionParameter section = new CrossSectionParameter() {
        Id = componentCounter++,
        Material = new ReferenceElement(Mat),
        Name = libraryItem.ProfileName,
      };

      ArrayList Params = profile.ParameterValues;
      var ParamB = Params[0] as ProfileItemParameter;
      var ParamS = Params[1] as ProfileItemParameter;
      var ParamT = Params[2] as ProfileItemParameter;
      var ParamH = Params[3] as ProfileItemParameter;
      var ParamE = Params[4] as ProfileItemParameter;
      var ParamF = Params[5] as ProfileItemParameter;
      var ParamG = Params[6] as ProfileItemParameter;
      var ParamK = Params[7] as ProfileItemParameter;
      var ParamTILT = Params[8] as ProfileItemParameter;

      Wcom = Convert.ToDouble(ParamB.Value) * 0.001;
      var S = Convert.ToDouble(ParamS.Value) * 0.001;
      var T = Convert.ToDouble(ParamT.Value) * 0.001;
      Hcom = Convert.ToDouble(ParamH.Value) * 0.001;

      _ = Convert.ToDouble(ParamE.Value);
      _ = Convert.ToDouble(ParamF.Value);
      _ = Convert.ToDouble(ParamG.Value);
      _ = Convert.ToDouble(ParamK.Value);

      _ = Convert.ToDouble(ParamTILT.Value) * Math.PI / 180;

      // Height is passed before width here, the reverse of CreateSectionBasic, followed by S, a
      // fixed 0.001, T and false.
      GetShapePoints(section, Hcom, Wcom, S, 0.001, T, false);
      return section;
    }

    /// <summary>
    /// Expects only three positional parameters: B, T and H.
    /// </summary>
    private CrossSection CreateSectionSingleFlange(LibraryProfileItem libraryItem, Hashtable steelNames, Material Mat, ParametricProfileItem profile, ProfileItem.ProfileItemSubTypeEnum subType, ref double Hcom, ref double Wcom)
    {
      CrossSectionParameter section = new CrossSectionParameter() {
        Id = componentCounter++,
        Material = new ReferenceElement(Mat),
        Name = libraryItem.ProfileName,
      };

      ArrayList Params = profile.ParameterValues;
      var ParamB = Params[0] as ProfileItemParameter;
      var ParamT = Params[1] as ProfileItemParameter;
      var ParamH = Params[2] as ProfileItemParameter;

      Wcom = Convert.ToDouble(ParamB.Value) * 0.001;
      var thick = Convert.ToDouble(ParamT.Value) * 0.001;
      Hcom = Convert.ToDouble(ParamH.Value) * 0.001;

      // The thickness comes from the second parameter, and the fixed 0.001 and false are passed as
      // in CreateSectionWithExtraOffset.
      GetShapePoints(section, Hcom, Wcom, thick, 0.001, false);
      return section;
    }

    /// <summary>
    /// Parameter order here differs from the other builders: H, W, F, E.
    /// </summary>
    private CrossSection CreateHollowSection(LibraryProfileItem libraryItem, Hashtable steelNames, Material Mat, ParametricProfileItem profile, ProfileItem.ProfileItemSubTypeEnum subType, ref double Hcom, ref double Wcom)
    {
      CrossSectionParameter section = new CrossSectionParameter() {
        Id = componentCounter++,
        Material = new ReferenceElement(Mat),
        Name = libraryItem.ProfileName,
      };

      ArrayList Params = profile.ParameterValues;
      var ParamH = Params[0] as ProfileItemParameter;
      var ParamW = Params[1] as ProfileItemParameter;
      var ParamF = Params[2] as ProfileItemParameter;
      var ParamE = Params[3] as ProfileItemParameter;

      Hcom = Convert.ToDouble(ParamH.Value) * 0.001;
      var f = Convert.ToDouble(ParamF.Value) * 0.001;
      Wcom = Convert.ToDouble(ParamW.Value) * 0.001;
      var e = Convert.ToDouble(ParamE.Value) * 0.001;

      // Twice e is taken off the width before it is used, and this reduced value is what the
      // caller receives in Wcom; for example, W = 200 mm and e = 10 mm give 0.2 - 0.02 = 0.18.
      Wcom = Wcom - (e * 2);

      // Hcom is passed twice, followed by the reduced width, f, and e twice.
      GetShapePoints(section, Hcom, Hcom, Wcom, f, e, e);
      return section;
    }
    #endregion
  }
}
