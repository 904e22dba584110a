namespace SyneLin.ConnectionCalculator
{
  /// <summary>Global coordinate plane a 3D item is flattened onto.</summary>
  public enum OrthoPlane
  {
    XY,
    XZ,
    YZ
  }
}
