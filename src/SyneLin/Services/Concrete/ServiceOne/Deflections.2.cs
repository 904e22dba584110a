/*
 * Builds scaled copies of point loads and logs a load case's loads to a text file. The two Get
 * methods each create a new load bound to the input line, multiply its three forces and three
 * moments by a reduction coefficient, and copy its position and direction, so the source load is
 * left unchanged. LogLoads appends one block per call, with point loads, loads at points and line
 * loads.
 */
using System.IO;
using GALVENO.StructModel.Loading;
using CI.ServicesCommon;
using CI.ServiceTypes;

namespace SyneLin.Services.Concrete.ServiceOne
{
  public partial class Deflections : IDeflections
  {
    private static IPointLoadOnLine GetPointLoadOnLine(
      IInputParamDeflections inputParam,
      double reductionCoeff,
      IPointLoadOnLine load)
    {
      IPointLoadOnLine pointLoadOnLine1 = PointLoadOnLine.Create(inputParam.Line);
      // Only forces and moments are scaled, e.g. Fz of -10 with reductionCoeff 0.5 gives -5; X and
      // Direction are copied unchanged.
      pointLoadOnLine1.Fx = load.Fx * reductionCoeff;
      pointLoadOnLine1.Fy = load.Fy * reductionCoeff;
      pointLoadOnLine1.Fz = load.Fz * reductionCoeff;
      pointLoadOnLine1.Mx = load.Mx * reductionCoeff;
      pointLoadOnLine1.My = load.My * reductionCoeff;
      pointLoadOnLine1.Mz = load.Mz * reductionCoeff;
      pointLoadOnLine1.Line = load.Line;
      pointLoadOnLine1.X = load.X;
      pointLoadOnLine1.Direction = load.Direction;
      return pointLoadOnLine1;
    }

    private static ILoadInPoint GetLoadInPoint(
      IInputParamDeflections inputParam,
      double reductionCoeff,
      ILoadInPoint load)
    {
      ILoadInPoint loadInPoint1 = LoadInPoint.Create(inputParam.Line);
      loadInPoint1.Fx = load.Fx * reductionCoeff;
      loadInPoint1.Fy = load.Fy * reductionCoeff;
      loadInPoint1.Fz = load.Fz * reductionCoeff;
      loadInPoint1.Mx = load.Mx * reductionCoeff;
      loadInPoint1.My = load.My * reductionCoeff;
      loadInPoint1.Mz = load.Mz * reductionCoeff;
      loadInPoint1.Point = load.Point;
      loadInPoint1.Direction = load.Direction;
      return loadInPoint1;
    }

    private void LogLoads(ILoadCase loadCase, ILoadCase loadCaseWithLoad)
    {
      // Opens the log with a relative path, so it resolves against the process working directory
      // and appends, creating the file if absent.
      using (StreamWriter streamWriter = File.AppendText("SyneLin.Services.Concrete.log"))
      {
        // The heading uses loadCase's name while the listed loads come from loadCaseWithLoad.
        streamWriter.WriteLine("Loads from " + loadCase.Name);
        foreach (ILoadInPoint loadInPoint in loadCaseWithLoad.GetLoadsInPoint())
          streamWriter.WriteLine("LoadInPoint: " + (object) loadInPoint.Point.X + "\t" + (object) loadInPoint.Fx + "\t" + (object) loadInPoint.Fy + "\t" + (object) loadInPoint.Fz + "\t" + (object) loadInPoint.Mx + "\t" + (object) loadInPoint.My + "\t" + (object) loadInPoint.Mz);
        // X times the line length gives a distance, e.g. X 0.25 on a line of length 8 logs 2.
        foreach (IPointLoadOnLine pointLoadOnLine in loadCaseWithLoad.GetPointLoadsOnLine())
          streamWriter.WriteLine("PointLoadOnLine: " + (object) (pointLoadOnLine.X * pointLoadOnLine.Line.Length) + "\t" + (object) pointLoadOnLine.Fx + "\t" + (object) pointLoadOnLine.Fy + "\t" + (object) pointLoadOnLine.Fz + "\t" + (object) pointLoadOnLine.Mx + "\t" + (object) pointLoadOnLine.My + "\t" + (object) pointLoadOnLine.Mz);
        foreach (ILoadOnLine loadOnLine in loadCaseWithLoad.LoadsOnLine)
        {
          LoadImpulse importedValue = loadOnLine.ImportedValue;
          streamWriter.WriteLine("TransferedLoad: " + (object) (loadOnLine.Q * loadOnLine.Geometry.Length) + "\t" + (object) (loadOnLine.R * loadOnLine.Geometry.Length) + "\t" + loadOnLine.DistanceTransferedLoadsA.ToString() + "\tImportedLoad: " + (object) importedValue.X + "\t" + (object) importedValue.Y + "\t" + (object) importedValue.Z);
        }
        // The empty line separates successive blocks.
        streamWriter.WriteLine("");
      }
    }
  }
}
