namespace PrideZa.DataModel.CrossSections.Shapes;

/// <summary>
/// The outline of a cross-section component; a cross-section refers to it by reference.
/// </summary>
public abstract record Shape : Entity;
