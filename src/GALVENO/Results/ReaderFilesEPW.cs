/*
 * Reads per-section result values for one-dimensional elements from three binary files of doubles
 * and turns them into a float array of six values per section and load case, plus a list of
 * section positions. OnOpen picks the file names from the calculation type and opens the three
 * readers. It then takes the load-case count from the third file. ReadNumberOfSection must run
 * next for the chosen item, because it stores the section count that ReadAllResults uses to size
 * and fill its output. ReadAllResults reads each section's record through ReadDataObj and
 * GetPosForItem, which locate it using the first file and the header of the second. It may also
 * rotate pairs of components or transform them into global axes before storing them.
 */
using System;
using System.Collections.Generic;
using CI;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.PrivateObject;
using GALVENO.StructModel.Structure;

namespace GALVENO.Results
{
  internal class ReaderFilesEPW
  {
    private const int m_StepInfo = 2;
    private const string RES_NX0 = ".NX0";
    private const string RES_H0L = ".s0L";
    private const string RES_H0N = ".H0N";
    private const string RES_H0M = ".H0M";
    private const string RES_H0R = ".H0R";
    private const string RES_H0I = ".H0I";
    private const string RES_NX1 = ".NX1";
    private const string RES_H1L = ".r1L";
    private const string RES_H1N = ".H1N";
    private const string RES_H1M = ".H1M";
    private const string RES_H1R = ".H1R";
    private const string RES_H1I = ".H1I";
    private const string RES_NX2 = ".NX2";
    private const string RES_H2L = ".k2L";
    private const string RES_H2N = ".H2N";
    private const string RES_H2M = ".H2M";
    private const string RES_H2R = ".H2R";
    private const string RES_H2I = ".H2I";
    private const string RES_NX6 = ".NX6";
    private const string RES_NX6A = ".N6A";
    private const string RES_NX6B = ".N6B";
    private const string RES_NX6C = ".N6C";
    private const string RES_NX6D = ".N6D";
    private const string RES_NX6E = ".N6E";
    private const string RES_NX6F = ".N6F";
    private const string RES_NX6G = ".N6G";
    private const string RES_NX6H = ".N6H";
    private const string RES_NX6I = ".N6I";
    /// <summary>
    /// Holds pairs of doubles per solver element: the first is a record start and the second is a
    /// section count.
    /// </summary>
    private DoubleBlockReader m_FileH0X;
    /// <summary>
    /// Starts with a 20-double header read by ReadInfoSeek; the section records that the other
    /// methods locate follow it.
    /// </summary>
    private DoubleBlockReader m_FileH1X;
    /// <summary>
    /// Only its first double is read, as the load-case count.
    /// </summary>
    private DoubleBlockReader m_FileH2X;
    private long m_TypeCalc;
    private int m_NumLC;
    private bool m_IsOpen;
    /// <summary>
    /// Set by ReadNumberOfSection and read by ReadAllResults; stays at its last value until
    /// ReadNumberOfSection runs again.
    /// </summary>
    private int m_NumSection;

    internal int NumLC
    {
      get
      {
        return this.m_NumLC;
      }
      set
      {
        this.m_NumLC = value;
      }
    }

    internal bool IsOpen
    {
      get
      {
        return this.m_IsOpen;
      }
      set
      {
        this.m_IsOpen = value;
      }
    }

    private DoubleBlockReader FileH0X
    {
      get
      {
        return this.m_FileH0X;
      }
      set
      {
        this.m_FileH0X = value;
      }
    }

    private DoubleBlockReader FileH1X
    {
      get
      {
        return this.m_FileH1X;
      }
      set
      {
        this.m_FileH1X = value;
      }
    }

    private DoubleBlockReader FileH2X
    {
      get
      {
        return this.m_FileH2X;
      }
      set
      {
        this.m_FileH2X = value;
      }
    }

    /// <summary>
    /// Only calculation type 1001 names all three files. For 1002, 1003, 1013, 1014 and 1016 only
    /// the first name is set, and the other two stay as empty strings. The readers are opened in
    /// sequence. On the first failure that reader is set to null and the method returns without
    /// changing IsOpen. Only when all three open is the load-case count read and IsOpen set.
    /// </summary>
    internal void OnOpen(long typeCalc, string nameFileBezExt, bool write)
    {
      string fileName1 = "";
      string nameFileBezExt1 = "";
      string fileName2 = "";
      this.m_TypeCalc = typeCalc;
      switch (this.m_TypeCalc)
      {
        case 1001:
          fileName1 = nameFileBezExt + "\\Index.s0L";
          nameFileBezExt1 = nameFileBezExt + "\\Results.r1L";
          fileName2 = nameFileBezExt + "\\Combi.k2L";
          break;
        case 1002:
          fileName1 = nameFileBezExt + ReaderFilesEPW.RES_H0N;
          break;
        case 1003:
          fileName1 = nameFileBezExt + ReaderFilesEPW.RES_H0N;
          break;
        default:
          // Subtracting 1013 maps 1013, 1014 and 1016 to cases 0, 1 and 3; any other type clears
          // IsOpen and opens nothing.
          switch (this.m_TypeCalc - 1013L)
          {
            case 0:
              fileName1 = nameFileBezExt + ReaderFilesEPW.RES_H0I;
              break;
            case 1:
              fileName1 = nameFileBezExt + ReaderFilesEPW.RES_H0M;
              break;
            case 3:
              fileName1 = nameFileBezExt + ReaderFilesEPW.RES_H0R;
              break;
            default:
              this.IsOpen = false;
              return;
          }
          break;
      }
      this.m_FileH0X = new DoubleBlockReader();
      if (!this.m_FileH0X.OpenFile(fileName1))
      {
        this.m_FileH0X = (DoubleBlockReader) null;
      }
      else
      {
        this.m_FileH1X = new DoubleBlockReader();
        if (!this.m_FileH1X.OpenFile(nameFileBezExt1))
        {
          this.m_FileH1X = (DoubleBlockReader) null;
        }
        else
        {
          this.m_FileH2X = new DoubleBlockReader();
          if (!this.m_FileH2X.OpenFile(fileName2))
          {
            this.m_FileH2X = (DoubleBlockReader) null;
          }
          else
          {
            this.m_NumLC = this.ReadNumberOfLC();
            this.IsOpen = true;
          }
        }
      }
    }

    /// <summary>
    /// Closes each reader that is not null but keeps the references, so IsOpen is the only sign
    /// that the files are closed.
    /// </summary>
    internal void OnClose()
    {
      if (this.m_FileH0X != null)
        this.m_FileH0X.CloseFile();
      if (this.m_FileH1X != null)
        this.m_FileH1X.CloseFile();
      if (this.m_FileH2X != null)
        this.m_FileH2X.CloseFile();
      this.IsOpen = false;
    }

    /// <summary>
    /// Reads the 20-double header from the start of the results file again on every call;
    /// GetPosForItem takes its base offsets from it.
    /// </summary>
    private void ReadInfoSeek(ref double[] ret)
    {
      ret = new double[20];
      this.FileH1X.Read(ret, 0, 20);
    }

    private int ReadNumberOfLC()
    {
      double[] numArray = new double[1];
      this.FileH2X.Read(numArray, 0, 1);
      this.m_NumLC = (int) numArray[0];
      return this.m_NumLC;
    }

    /// <summary>
    /// Bar and Beam read the element's pair from the index file and take the second value as the
    /// section count. Design types always give one section, and the stress and strain types leave
    /// it at zero. Offsets here and in GetPosForItem are scaled by 8 and count two doubles per
    /// element, so index 3 reads at 48.
    /// </summary>
    internal int ReadNumberOfSection(
      GALVENO.StructModel.PrivateObject.TypeResults typeRes,
      ResObjectSelectItem itemSel)
    {
      double[] ret = new double[2];
      this.m_NumSection = 0;
      switch (typeRes)
      {
        case GALVENO.StructModel.PrivateObject.TypeResults.Bar:
        case GALVENO.StructModel.PrivateObject.TypeResults.Beam:
          int num = 8 * itemSel.InxInSolver * 2;
          this.FileH0X.Read(ret, num, 2);
          this.m_NumSection = (int) ret[1];
          break;
        case GALVENO.StructModel.PrivateObject.TypeResults.DesignBar:
        case GALVENO.StructModel.PrivateObject.TypeResults.DesignBeam:
          this.m_NumSection = 1;
          break;
        case GALVENO.StructModel.PrivateObject.TypeResults.StressesTr:
          break;
        case GALVENO.StructModel.PrivateObject.TypeResults.StressesPl:
          break;
        case GALVENO.StructModel.PrivateObject.TypeResults.StressesRe:
          break;
        case GALVENO.StructModel.PrivateObject.TypeResults.Strains:
          break;
      }
      return this.m_NumSection;
    }

    /// <summary>
    /// Each section record holds NumLC*6+1 doubles: the position first, then six components per
    /// load case. The output drops the position and places component k of load case lc in section s
    /// at s*NumLC*6 + lc*6 + k. For example, with NumLC 2, section 1, case 1 and component 2, the
    /// index is 12+6+2=20.
    /// </summary>
    internal void ReadAllResults(
      IResultsSettings ResultSettings,
      ResObjectSelectItem rs,
      ref float[] pVal,
      ref IList<IIdentSection> dx)
    {
      int num1 = this.m_NumSection * this.m_NumLC * 6;
      int num2 = this.m_NumLC * 6 + 1;
      pVal = new float[num1];
      double[] pVal1 = new double[num2];
      double d1 = 0.0;
      double d2 = 0.0;
      bool flag = true;
      // When an existing list is extended, its last position p is moved to p-1E-06, and only the
      // first new section is shifted by p+1E-06. Later sections use p, so the joint keeps two
      // distinct positions. For example, p=2.0 gives 1.999999 and then 2.000001.
      if (dx == null)
      {
        dx = (IList<IIdentSection>) new List<IIdentSection>();
      }
      else
      {
        d1 = dx[dx.Count - 1].Position;
        d2 = d1;
        dx[dx.Count - 1].Position = d1 - 1E-06;
        d1 += 1E-06;
      }
      for (int index1 = 0; index1 < this.m_NumSection; ++index1)
      {
        // DesignBeam passes section index plus one, but GetPosForItem does not use the section
        // index for design types.
        if (ResultSettings.TypeResults == GALVENO.StructModel.PrivateObject.TypeResults.DesignBeam)
          this.ReadDataObj(ResultSettings.TypeResults, rs.InxInSolver, index1 + 1, num2, ref pVal1);
        else
          this.ReadDataObj(ResultSettings.TypeResults, rs.InxInSolver, index1, num2, ref pVal1);
        DxBeam dxBeam = new DxBeam();
        dxBeam.SetDx(pVal1[0] + d1);
        if (ResultSettings.TypeResults == GALVENO.StructModel.PrivateObject.TypeResults.Bar)
        {
          dxBeam.ElemId = rs.ElemId;
          dxBeam.FemElemId = rs.InxInSolver;
          // The element's position becomes relative: x 1.5 on a 3.0 element gives 0.5.
          dxBeam.FemElemPosX = (float) (pVal1[0] / rs.LengthElem);
        }
        if (flag)
        {
          d1 = d2;
          flag = false;
        }
        dx.Add((IIdentSection) dxBeam);
        // Without global settings, the defaults are LCSKappa for forces and LCS for deformations.
        InternalForceDirection forceDirection = InternalForceDirection.LCSKappa;
        if (ResultSettings.ResultsSettingsGlobal != null)
          forceDirection = ResultSettings.ResultsSettingsGlobal.InternalForcesSettings.InternalForceDirection;
        DeformationDirection deformationDirection = DeformationDirection.LCS;
        if (ResultSettings.ResultsSettingsGlobal != null)
          deformationDirection = ResultSettings.ResultsSettingsGlobal.DeformationDirection;
        // When Iy exceeds Ix, the second and third components are swapped, with the new third
        // negated when Alpha is within 1E-06 of -π/2, and the fifth and sixth components are
        // swapped unchanged. These swapped values then pass through the final plain-copy branch.
        if (ResultSettings.TypeResults == GALVENO.StructModel.PrivateObject.TypeResults.Bar && forceDirection == InternalForceDirection.LCSKappa)
        {
          if ((rs.ModelItem as IElement1D).CrossSectionBegin.CssCharact.Iy > (rs.ModelItem as IElement1D).CrossSectionBegin.CssCharact.Ix)
          {
            double num3 = 1.0;
            if ((rs.ModelItem as IElement1D).CrossSectionBegin.CssCharact.Alpha.IsEqual((double) (Math.PI / -2.0), 1E-06))
              num3 = -1.0;
            for (int index2 = 0; index2 < this.m_NumLC; ++index2)
            {
              double num4 = pVal1[2 + index2 * 6];
              pVal1[2 + index2 * 6] = pVal1[3 + index2 * 6];
              pVal1[3 + index2 * 6] = num3 * num4;
              double num5 = pVal1[5 + index2 * 6];
              pVal1[5 + index2 * 6] = pVal1[6 + index2 * 6];
              pVal1[6 + index2 * 6] = num5;
            }
          }
        }
        // The same swap is done first, then the component pairs 2-3 and 5-6 are rotated by
        // TransformToLocal: the first pair with coefficient -1 and the second with +1. Components
        // 1 and 4 are copied as they are.
        if (ResultSettings.TypeResults == GALVENO.StructModel.PrivateObject.TypeResults.Bar && forceDirection == InternalForceDirection.GCS)
        {
          if ((rs.ModelItem as IElement1D).CrossSectionBegin.CssCharact.Iy > (rs.ModelItem as IElement1D).CrossSectionBegin.CssCharact.Ix)
          {
            double num6 = 1.0;
            if ((rs.ModelItem as IElement1D).CrossSectionBegin.CssCharact.Alpha.IsEqual((double) (Math.PI / -2.0), 1E-06))
              num6 = -1.0;
            for (int index3 = 0; index3 < this.m_NumLC; ++index3)
            {
              double num7 = pVal1[2 + index3 * 6];
              pVal1[2 + index3 * 6] = pVal1[3 + index3 * 6];
              pVal1[3 + index3 * 6] = num6 * num7;
              double num8 = pVal1[5 + index3 * 6];
              pVal1[5 + index3 * 6] = pVal1[6 + index3 * 6];
              pVal1[6 + index3 * 6] = num8;
            }
          }
          for (int index4 = 0; index4 < this.m_NumLC; ++index4)
          {
            pVal[index1 * (this.m_NumLC * 6) + index4 * 6] = (float) pVal1[1 + index4 * 6];
            double valY = pVal1[2 + index4 * 6];
            double valZ = pVal1[3 + index4 * 6];
            double y;
            double z;
            this.TransformToLocal(valY, valZ, out y, out z, -1.0, rs.ModelItem as IElement1D);
            pVal[index1 * (this.m_NumLC * 6) + index4 * 6 + 1] = (float) y;
            pVal[index1 * (this.m_NumLC * 6) + index4 * 6 + 2] = (float) z;
            pVal[index1 * (this.m_NumLC * 6) + index4 * 6 + 3] = (float) pVal1[4 + index4 * 6];
            double valY1 = pVal1[5 + index4 * 6];
            valZ = pVal1[6 + index4 * 6];
            double y1;
            this.TransformToLocal(valY1, valZ, out y, out y1, 1.0, rs.ModelItem as IElement1D);
            pVal[index1 * (this.m_NumLC * 6) + index4 * 6 + 4] = (float) y;
            pVal[index1 * (this.m_NumLC * 6) + index4 * 6 + 5] = (float) y1;
          }
        }
        else if (ResultSettings.TypeResults == GALVENO.StructModel.PrivateObject.TypeResults.Beam && deformationDirection == DeformationDirection.GCS)
        {
          // The relative position handed to the LCS lookup is the section position divided by the
          // segment length. Components 1-3 and 4-6 are each treated as one 3D vector.
          double length = GeomOperation.GetLength((rs.ModelItem as IElement1D).Segment);
          for (int index5 = 0; index5 < this.m_NumLC; ++index5)
          {
            IPoint3D localPoint1 = (IPoint3D) new Point3D(pVal1[1 + index5 * 6], pVal1[2 + index5 * 6], pVal1[3 + index5 * 6]);
            IPoint3D localPoint2 = (IPoint3D) new Point3D(pVal1[4 + index5 * 6], pVal1[5 + index5 * 6], pVal1[6 + index5 * 6]);
            IPoint3D point3D1 = this.TransformRelativeToGlobal(localPoint1, rs.ModelItem as IElement1D, pVal1[0] / length);
            IPoint3D point3D2 = this.TransformRelativeToGlobal(localPoint2, rs.ModelItem as IElement1D, pVal1[0] / length);
            pVal[index1 * (this.m_NumLC * 6) + index5 * 6] = (float) point3D1.X;
            pVal[index1 * (this.m_NumLC * 6) + index5 * 6 + 1] = (float) point3D1.Y;
            pVal[index1 * (this.m_NumLC * 6) + index5 * 6 + 2] = (float) point3D1.Z;
            pVal[index1 * (this.m_NumLC * 6) + index5 * 6 + 3] = (float) point3D2.X;
            pVal[index1 * (this.m_NumLC * 6) + index5 * 6 + 4] = (float) point3D2.Y;
            pVal[index1 * (this.m_NumLC * 6) + index5 * 6 + 5] = (float) point3D2.Z;
          }
        }
        else
        {
          // Plain copy: record components 1 to 6 of each load case go to output slots 0 to 5.
          for (int index6 = 0; index6 < this.m_NumLC; ++index6)
          {
            for (int index7 = 1; index7 <= 6; ++index7)
              pVal[index1 * (this.m_NumLC * 6) + (index6 * 6 + index7 - 1)] = (float) pVal1[index7 + index6 * 6];
          }
        }
      }
    }

    /// <summary>
    /// Setting the origin to zero removes the translation, so only the rotation of the centroidal
    /// LCS at relPosX acts on the vector.
    /// </summary>
    private IPoint3D TransformRelativeToGlobal(
      IPoint3D localPoint,
      IElement1D elem,
      double relPosX)
    {
      IMatrix44 lcsOnPosition = elem.GetCentroidalLcsOnPosition(relPosX);
      lcsOnPosition.Origin = (IPoint3D) new Point3D(0.0, 0.0, 0.0);
      return lcsOnPosition.TransformToGCS(localPoint);
    }

    /// <summary>
    /// A null element returns the inputs unchanged, and the coefficient is not applied. Otherwise
    /// the rotation angle is the sum of Alpha and the cross-section rotation about X. The point (0,
    /// valY, valZ) goes into that frame's LCS, and both results are scaled by coeffAlpha.
    /// </summary>
    public void TransformToLocal(
      double valY,
      double valZ,
      out double y,
      out double z,
      double coeffAlpha,
      IElement1D element)
    {
      y = valY;
      z = valZ;
      if (element == null)
        return;
      Matrix44 matrix44 = new Matrix44();
      matrix44.SetToIdentity();
      ICrossSection crossSectionBegin = element.CrossSectionBegin;
      double angle = crossSectionBegin.CssCharact.Alpha + crossSectionBegin.CrossSectionRotation;
      matrix44.Rotate(angle, Axis.X);
      // An angle within 1E-06 of zero needs no rotation, but the coefficient is still applied.
      if (angle.IsEqual(0.0, 1E-06))
      {
        y = coeffAlpha * valY;
        z = coeffAlpha * valZ;
        return;
      }
      IPoint3D pt = (IPoint3D) new Point3D(0.0, valY, valZ);
      IPoint3D point3D = matrix44.TransformToLCS(pt);
      y = coeffAlpha * point3D.Y;
      z = coeffAlpha * point3D.Z;
    }

    /// <summary>
    /// The position from GetPosForItem counts doubles and is multiplied by 8 for Read. Every listed
    /// result type reads sizeOfVal doubles from the results file at that spot, and any other type
    /// leaves pVal unchanged.
    /// </summary>
    private void ReadDataObj(
      GALVENO.StructModel.PrivateObject.TypeResults typeRes,
      int codeNumber,
      int sec,
      int sizeOfVal,
      ref double[] pVal)
    {
      int pos = this.GetPosForItem(codeNumber, sec, typeRes) * 8;
      switch (typeRes)
      {
        case GALVENO.StructModel.PrivateObject.TypeResults.Bar:
          this.FileH1X.Read(pVal, pos, sizeOfVal);
          break;
        case GALVENO.StructModel.PrivateObject.TypeResults.Beam:
          this.FileH1X.Read(pVal, pos, sizeOfVal);
          break;
        case GALVENO.StructModel.PrivateObject.TypeResults.DesignBar:
        case GALVENO.StructModel.PrivateObject.TypeResults.DesignBeam:
          this.FileH1X.Read(pVal, pos, sizeOfVal);
          break;
        case GALVENO.StructModel.PrivateObject.TypeResults.StressesTr:
        case GALVENO.StructModel.PrivateObject.TypeResults.StressesPl:
          this.FileH1X.Read(pVal, pos, sizeOfVal);
          break;
        case GALVENO.StructModel.PrivateObject.TypeResults.StressesRe:
          this.FileH1X.Read(pVal, pos, sizeOfVal);
          break;
        case GALVENO.StructModel.PrivateObject.TypeResults.Strains:
          this.FileH1X.Read(pVal, pos, sizeOfVal);
          break;
      }
    }

    /// <summary>
    /// Gives the index, in doubles, of a section record inside the results file. Stress and strain
    /// types leave it at zero.
    /// </summary>
    private int GetPosForItem(
      int codeNumber,
      int sec,
      GALVENO.StructModel.PrivateObject.TypeResults typeRes)
    {
      double[] ret1 = new double[2];
      double[] ret2 = (double[]) null;
      int num1;
      this.ReadInfoSeek(ref ret2);
      switch (typeRes)
      {
        case GALVENO.StructModel.PrivateObject.TypeResults.Bar:
          num1 = 8 * codeNumber * 2;
          this.FileH0X.Read(ret1, num1, 2);
          // The element's start plus header[1] plus sec*(NumLC*6+1) gives the record. With NumLC 3
          // and sec 2 that is start+header[1]+38.
          return (int) ((double) ret1[0] + (double) ret2[1] + (double) sec + (double) (sec * this.m_NumLC * 6));
        case GALVENO.StructModel.PrivateObject.TypeResults.Beam:
          // For Beam, header[0] offsets the index-file read and is added without scaling, and
          // header[3] replaces header[1] as the results base.
          ret2[0] += (double) (8 * codeNumber * 2);
          this.FileH0X.Read(ret1, (int) ret2[0], 2);
          return (int) ((double) ret1[0] + (double) ret2[3] + (double) sec + (double) (sec * this.m_NumLC * 6));
        case GALVENO.StructModel.PrivateObject.TypeResults.DesignBar:
        case GALVENO.StructModel.PrivateObject.TypeResults.DesignBeam:
          // Design records are 1+2*NumLC*6 doubles long and begin with an element id. The scan
          // starts at header[7] and steps one record at a time. It stops on an id equal to
          // codeNumber or on -1.
          ret1[1] = (double) (1 + 2 * this.m_NumLC * 6);
          int num2;
          bool flag;
          do
          {
            double[] ret3 = new double[1];
            this.FileH1X.Read(ret3, (int) ((double) ret2[7] * 8.0), 1);
            num2 = (int) ret3[0];
            flag = num2 == codeNumber;
            if (!flag)
              ret2[7] += ret1[1];
          }
          while (!flag && num2 != -1);
          // Adding 1 skips the id, so the returned index points at the record's data after the one
          // where the scan stopped.
          ret1[0] = ret2[7] + 1.0;
          break;
        case GALVENO.StructModel.PrivateObject.TypeResults.StressesTr:
        case GALVENO.StructModel.PrivateObject.TypeResults.StressesPl:
          break;
        case GALVENO.StructModel.PrivateObject.TypeResults.StressesRe:
          break;
        case GALVENO.StructModel.PrivateObject.TypeResults.Strains:
          break;
      }
      return (int) ret1[0];
    }
  }
}
