/*
 * Builds library cross-section objects from parametric OpenModel cross-section descriptions, one
 * private static converter per shape family. Each converter reads named values from a
 * CrossSectionParameter with GetParamDouble, GetParamBool or GetParamStringEnum, then hands them
 * by position to one static CssFactory creation method together with the caller's factory instance
 * and material. The rolled and hollow converters then tag the result with a CrossSectionType,
 * while the box and cold-formed converters return the factory result without calling SetType. The
 * converters share no state, so they can be called in any order.
 */
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using CrossSectionType = GALVENO.StructModel.Libraries.CrossSection.CrossSectionType;
using StructuralModelTools.Enums;

namespace StructuralModelTools.Creator
{
  using System;
  using CI.StructuralElements;
  using GALVENO.StructModel;

  /// <summary>
  /// Convert OpenModel objects to StructuralModel objects
  /// </summary>
  public partial class ObjectsFactory
  {
    /// <summary>
    /// Fabrication type defaults to Rolled and is applied to every RHS section, but the RHS type
    /// tag is set only for Rolled. For example, passing any other FabricationType leaves the type
    /// as the factory created it.
    /// </summary>
    private static ICrossSection ConvertSteelRHS(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material, FabricationType fabricationType = FabricationType.Rolled)
    {
      double h = openObj1.GetParamDouble(ParamEnum.DIM_B);
      double b = openObj1.GetParamDouble(ParamEnum.DIM_H);
      double t = openObj1.GetParamDouble(ParamEnum.DIM_T1);
      double r1 = openObj1.GetParamDouble(ParamEnum.RADIUS_R1);
      double r2 = openObj1.GetParamDouble(ParamEnum.RADIUS_R2);
      double r3 = openObj1.GetParamDouble(ParamEnum.RADIUS_R3);

      // The three corner radii reach the factory in the order they were read (r1, r2, r3), after
      // height, width and the single wall thickness.
      var cs = CssFactory.Create_HC_RHS(myCssFactory, h, b, t, r1, r2, r3, material);
      // The fabrication type is set before the Rolled check, so non-rolled sections still carry
      // their fabrication type even though they get no RHS type tag.
      cs.SetCrossSectionFabricationType(fabricationType);
      if (fabricationType == FabricationType.Rolled)
      {
        cs.SetType(CrossSectionType.RHS);
      }

      return cs;
    }

    /// <summary>
    /// The circular hollow converter needs only a diameter and one wall thickness. Unlike the RHS
    /// converter it has no fabrication type parameter, and it always tags the result as CHS.
    /// </summary>
    private static ICrossSection ConvertSteelCHS(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
    {
      double D = openObj1.GetParamDouble(ParamEnum.DIAMETER_DS);
      double t = openObj1.GetParamDouble(ParamEnum.DIM_T1);
      var cs = CssFactory.Create_HC_CHS(myCssFactory, D, t, material);
      cs.SetType(CrossSectionType.CHS);

      return cs;
    }

    /// <summary>
    /// The T converter reads six dimensions, three further values and one flag, and it does not
    /// pass the parameter Id to the factory.
    /// </summary>
    private static ICrossSection ConvertRolledT(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
    {
      double h = openObj1.GetParamDouble(ParamEnum.DIM_H);
      double b = openObj1.GetParamDouble(ParamEnum.DIM_B1);
      double tw = openObj1.GetParamDouble(ParamEnum.DIM_T);
      double tf = openObj1.GetParamDouble(ParamEnum.DIM_R);
      double r1 = openObj1.GetParamDouble(ParamEnum.DIAMETER_DS);
      double r2 = openObj1.GetParamDouble(ParamEnum.RADIUS_R4);

      double a1 = openObj1.GetParamDouble(ParamEnum.LENGHT_L4);

      double a2 = openObj1.GetParamDouble(ParamEnum.DIMANGLE_1);
      double a3 = openObj1.GetParamDouble(ParamEnum.DIMANGLE_2);

      bool keyMarTE = openObj1.GetParamBool(ParamEnum.KeyMarTU);

      // The eighth and ninth factory arguments are a3 then a2, so they come from DIMANGLE_2 and
      // then DIMANGLE_1. Keep this order when changing either read.
      var cs = CssFactory.Create_HC_T(myCssFactory, h, b, tw, tf, r1, r2, a1, a3, a2, keyMarTE, material);
      cs.SetType(CrossSectionType.TType);

      return cs;
    }

    private static ICrossSection ConvertRolledI(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
    {
      double h = openObj1.GetParamDouble(ParamEnum.DIM_H);
      double b = openObj1.GetParamDouble(ParamEnum.DIM_B1);
      double tw = openObj1.GetParamDouble(ParamEnum.LENGHT_L);
      double tf = openObj1.GetParamDouble(ParamEnum.DIM_T1);
      double u = openObj1.GetParamDouble(ParamEnum.RADIUS_R2);
      double r = openObj1.GetParamDouble(ParamEnum.DIMANGLE_2);
      double Dl = openObj1.GetParamDouble(ParamEnum.RADIUS_R1);

      var cs = CssFactory.Create_HC_I(myCssFactory, h, b, tw, tf, u, r, Dl, material, openObj1.Id);
      cs.SetType(CrossSectionType.IType);
      return cs;
    }

    /// <summary>
    /// The boolean read from LENGTHLOCAL_LZ1 is passed just before the material. The parameter Id
    /// is again forwarded last.
    /// </summary>
    private static ICrossSection ConvertRolledU(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
    {
      double h = openObj1.GetParamDouble(ParamEnum.DIM_H);
      double b = openObj1.GetParamDouble(ParamEnum.DIM_B);
      double tw = openObj1.GetParamDouble(ParamEnum.DIM_T2);
      double tf = openObj1.GetParamDouble(ParamEnum.LENGHT_L1);
      double r1 = openObj1.GetParamDouble(ParamEnum.DIM_T3);
      double r2 = openObj1.GetParamDouble(ParamEnum.DIM_B2);
      double r = openObj1.GetParamDouble(ParamEnum.DIMANGLE_2);

      var isL = openObj1.GetParamBool(ParamEnum.LENGTHLOCAL_LZ1);

      var cs = CssFactory.Create_HC_U(myCssFactory, h, b, tw, tf, r1, r2, r, isL, material, openObj1.Id);
      cs.SetType(CrossSectionType.UType);
      return cs;
    }

    /// <summary>
    /// The angle converter creates the section through Create_HC_R and tags it as LType. It passes
    /// two flags, read from KeyMarTU and LENGTHLOCAL_LZ1, in that order.
    /// </summary>
    private static ICrossSection ConvertRolledAngle(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
    {
      double h = openObj1.GetParamDouble(ParamEnum.DIM_H);
      double b = openObj1.GetParamDouble(ParamEnum.DIM_B);
      double tw = openObj1.GetParamDouble(ParamEnum.DIM_T1);
      double tf = openObj1.GetParamDouble(ParamEnum.DIM_T3);
      double r = openObj1.GetParamDouble(ParamEnum.RADIUS_R2);

      bool isLt = openObj1.GetParamBool(ParamEnum.KeyMarTU);
      bool isL = openObj1.GetParamBool(ParamEnum.LENGTHLOCAL_LZ1);

      var cs = CssFactory.Create_HC_R(myCssFactory, h, b, tw, tf, r, isLt, isL, material);
      cs.SetType(CrossSectionType.LType);
      return cs;
    }

    /// <summary>
    /// This converter returns the section without calling SetType, so the type stays as
    /// Create_HC_FTr left it.
    /// </summary>
    private static ICrossSection ConvertBoxTriangle(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
    {
      double sc = openObj1.GetParamDouble(ParamEnum.SIZE_C);
      double sh = openObj1.GetParamDouble(ParamEnum.DMS_H);
      double tHor = openObj1.GetParamDouble(ParamEnum.TABMINDATA1);
      double tSkw = openObj1.GetParamDouble(ParamEnum.TABMINDATA2);
      double tn2 = openObj1.GetParamDouble(ParamEnum.TABMINDATA3);
      bool isL = openObj1.GetParamBool(ParamEnum.KeyMarTU);

      // The material comes second here, and the doubles are passed as sh, tn2, sc, tSkw, tHor.
      // That order differs from the order they were read in, so match arguments by name when
      // editing.
      var cs = CssFactory.Create_HC_FTr(myCssFactory, material, sh, tn2, sc, tSkw, tHor, isL, openObj1.Id);
      return cs;
    }

    private static ICrossSection ConvertBoxDelta(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
    {
      double dz = openObj1.GetParamDouble(ParamEnum.TVAR1);
      double dxo = openObj1.GetParamDouble(ParamEnum.TVAR4);
      double ssh = openObj1.GetParamDouble(ParamEnum.DMS_H);
      double tn2 = openObj1.GetParamDouble(ParamEnum.TVAR6);
      double dxk = openObj1.GetParamDouble(ParamEnum.TVAR7);
      double sh = openObj1.GetParamDouble(ParamEnum.TVAR5);
      double hy = openObj1.GetParamDouble(ParamEnum.TABMINDATA1);
      double hp = openObj1.GetParamDouble(ParamEnum.TABMINDATA2);
      // The alignment is stored as a string parameter and converted to the CssAlignment enum by
      // GetParamStringEnum.
      CssAlignment iosy = openObj1.GetParamStringEnum<CssAlignment>(ParamEnum.IZ_OS_YP);
      bool isL = openObj1.GetParamBool(ParamEnum.KeyMarTU);

      // The eight doubles are passed as sh, dxk, dxo, dz, ssh, hp, hy, tn2, followed by the
      // alignment, the flag and the Id. This differs from the read order.
      var cs = CssFactory.Create_HC_FDt(myCssFactory, material, sh, dxk, dxo, dz, ssh, hp, hy, tn2, iosy, isL, openObj1.Id);
      return cs;
    }

    /// <summary>
    /// The four converters from here through ConvertCFC read the same five leading values
    /// (TABMINDATA3, DMS_H, SIZE_A, PRESUN_P1, PRESUN_P2). This one adds three angles from ANG_B,
    /// ANG_A and ANG_C and takes no flag.
    /// </summary>
    private static ICrossSection ConvertCF2Cpo(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
    {
      double a4 = openObj1.GetParamDouble(ParamEnum.TABMINDATA3);
      double shk = openObj1.GetParamDouble(ParamEnum.DMS_H);
      double yof = openObj1.GetParamDouble(ParamEnum.SIZE_A);
      double sof = openObj1.GetParamDouble(ParamEnum.PRESUN_P1);
      double dn = openObj1.GetParamDouble(ParamEnum.PRESUN_P2);
      double zd = openObj1.GetParamDouble(ParamEnum.ANG_B);
      double zk = openObj1.GetParamDouble(ParamEnum.ANG_A);
      double zo = openObj1.GetParamDouble(ParamEnum.ANG_C);

      var cs = CssFactory.Create_HC_F2po(myCssFactory, a4, shk, yof, sof, dn, zd, zk, zo, material, openObj1.Id);
      return cs;
    }

    /// <summary>
    /// This converter reads the same five leading values plus the ANG_B and ANG_A angles, and it
    /// adds the LENGTHLOCAL_LZ1 flag before the material.
    /// </summary>
    private static ICrossSection ConvertCFCp(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
    {
      double a4 = openObj1.GetParamDouble(ParamEnum.TABMINDATA3);
      double shk = openObj1.GetParamDouble(ParamEnum.DMS_H);
      double yof = openObj1.GetParamDouble(ParamEnum.SIZE_A);
      double sof = openObj1.GetParamDouble(ParamEnum.PRESUN_P1);
      double dn = openObj1.GetParamDouble(ParamEnum.PRESUN_P2);
      double zd = openObj1.GetParamDouble(ParamEnum.ANG_B);
      double zk = openObj1.GetParamDouble(ParamEnum.ANG_A);
      bool isL = openObj1.GetParamBool(ParamEnum.LENGTHLOCAL_LZ1);

      var cs = CssFactory.Create_HC_COFp(myCssFactory, a4, shk, yof, sof, dn, zd, zk, isL, material, openObj1.Id);
      return cs;
    }

    /// <summary>
    /// Only the ANG_C angle is read here, and it is stored in the variable named zd.
    /// </summary>
    private static ICrossSection ConvertCF2Co(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
    {
      double a4 = openObj1.GetParamDouble(ParamEnum.TABMINDATA3);
      double shk = openObj1.GetParamDouble(ParamEnum.DMS_H);
      double yof = openObj1.GetParamDouble(ParamEnum.SIZE_A);
      double sof = openObj1.GetParamDouble(ParamEnum.PRESUN_P1);
      double dn = openObj1.GetParamDouble(ParamEnum.PRESUN_P2);
      double zd = openObj1.GetParamDouble(ParamEnum.ANG_C);

      var cs = CssFactory.Create_HC_F2o(myCssFactory, a4, shk, yof, sof, dn, zd, material, openObj1.Id);
      return cs;
    }

    /// <summary>
    /// This converter reads only the five shared values and the LENGTHLOCAL_LZ1 flag, with no
    /// angles.
    /// </summary>
    private static ICrossSection ConvertCFC(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
    {
      double a4 = openObj1.GetParamDouble(ParamEnum.TABMINDATA3);
      double shk = openObj1.GetParamDouble(ParamEnum.DMS_H);
      double yof = openObj1.GetParamDouble(ParamEnum.SIZE_A);
      double sof = openObj1.GetParamDouble(ParamEnum.PRESUN_P1);
      double dn = openObj1.GetParamDouble(ParamEnum.PRESUN_P2);
      bool isL = openObj1.GetParamBool(ParamEnum.LENGTHLOCAL_LZ1);

      var cs = CssFactory.Create_HC_FC(myCssFactory, a4, shk, yof, sof, dn, isL, material, openObj1.Id);
      return cs;
    }

    /// <summary>
    /// The value read from DIMANGLE_3 goes into sof. The factory receives a2 before h, the reverse
    /// of the read order.
    /// </summary>
    private static ICrossSection ConvertCFU(CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
    {
      double h = openObj1.GetParamDouble(ParamEnum.DMS_H);
      double a2 = openObj1.GetParamDouble(ParamEnum.TABMINDATA3);
      double yof = openObj1.GetParamDouble(ParamEnum.SIZE_A);
      double sof = openObj1.GetParamDouble(ParamEnum.DIMANGLE_3);
      bool isL = openObj1.GetParamBool(ParamEnum.LENGTHLOCAL_LZ1);

      var cs = CssFactory.Create_HC_CFu(myCssFactory, a2, h, yof, sof, isL, material, openObj1.Id);
      return cs;
    }
  }
}
