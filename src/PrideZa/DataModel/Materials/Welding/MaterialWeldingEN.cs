namespace PrideZa.DataModel.Materials.Welding;

/// <summary>
/// A weld material by the European code.
/// </summary>
public record MaterialWeldingEN : MaterialWelding;
