namespace PrideZa.DataModel.Materials.Steel;

/// <summary>
/// A steel grade; each design code has its own kind.
/// </summary>
public abstract record MaterialSteel : MaterialBase;
