/*
 * Compares and reorients sets of 2D polylines. TransformPolyLines builds one transformation from a
 * plane name or an angle and applies it to every polyline, and ArePolyLineSetsEqual checks that
 * two sets match within a tolerance, in either direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using CI.CrossSection;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GraphicModel.HelperClasses;
using PrideZa.Diagnostics;
using Matrix4x4 = CI.Geometry3D.Matrix44;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry2D;
using PolyLine2D = CI.Geometry2D.PolyLine2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Connection;

namespace SyneLin.Connections.Topology
{
  public partial class ConTypologyFactory : IConTypologyFactory
  {
    /// <summary>
    /// The strings XY or XZ, in any letter case, pick a plane rotation, a double gives a rotation
    /// angle, and any other value throws NotSupportedException.
    /// </summary>
    private IPolyLine2D[] TransformPolyLines(IPolyLine2D[] firstArray, object matching)
    {
      var transformation = Matrix.Identity;

      int length = firstArray.Length;
      IPolyLine2D[] result = new IPolyLine2D[length];

      if (matching is string matched)
      {
          if (matched.Equals("XY", StringComparison.InvariantCultureIgnoreCase))
          {
              transformation = transformation.RotateByXtoY();
          }
          else if (matched.Equals("XZ", StringComparison.InvariantCultureIgnoreCase))
          {
              transformation = transformation.RotateByXtoZ();
          }
          else
          {
              throw new NotSupportedException();
          }
      }
      else if (matching is double alfa)
      {            
          // Matrix is a struct whose Rotate changes transformation in place, taking the angle in
          // degrees.
          transformation.Rotate(alfa);
      }
      else 
          { throw new NotSupportedException(); }            

      for (int i = 0; i < length; i++)
      {            
          var temp = new PolyLine2D(firstArray[i] as PolyLine2D);
          temp = temp.Transform(ref transformation);
            result[i] = temp;
      }
      return result;
    }

    private bool ArePolyLineSetsEqual(IPolyLine2D[] cs1, IPolyLine2D[] cs2)
    {
      // Sets of different sizes, or two empty sets, are logged and count as unequal.
      if (cs1.Length != cs2.Length || cs1.Length == 0)
      {
          logger.LogError("Invalid cross sections", null);
          return false;
      }
      var used2DCrosssections = new List<IPolyLine2D>();      

      for (var i = 0; i < cs1.Length; i++)
      {
        var d2PolylineInFd = cs1[i];       
        var SimpleMatch = cs2.FirstOrDefault(x=> x.Equals(d2PolylineInFd, 0.004)); 
        // Comparing both sides after ReverseIfNeeded lets a polyline drawn in the opposite
        // direction still match.
        var SimpleMatchReversed = cs2.FirstOrDefault(x=> x.ReverseIfNeeded().Equals(d2PolylineInFd.ReverseIfNeeded(), 0.004)); 

        if (SimpleMatch != null || SimpleMatchReversed != null)
        {
            used2DCrosssections.Add(SimpleMatch ?? SimpleMatchReversed);            
        }
      }
      // True only when every cs2 polyline was matched by some cs1 polyline.
      return !cs2.Except(used2DCrosssections).Any();
    }
    
  }
}
