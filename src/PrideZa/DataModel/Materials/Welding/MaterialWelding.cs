namespace PrideZa.DataModel.Materials.Welding;

/// <summary>
/// A weld (filler) material; each design code has its own kind.
/// </summary>
public abstract record MaterialWelding : MaterialBase;
