namespace PrideZa.BimApi.Path
{
  /// <summary>Side of a plate its outline path is taken from.</summary>
  public enum FromSide
  {
    Left,
    Right
  }
}
