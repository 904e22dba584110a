namespace PrideZa.DataModel.Materials.Steel;

/// <summary>
/// A steel grade by the European code.
/// </summary>
public record MaterialSteelEN : MaterialSteel;
