namespace PrideZa.DataModel.Materials.Welding;

/// <summary>
/// A weld laid in pieces along its length rather than continuously.
/// </summary>
public record IntermittentWeldData : WeldData;
