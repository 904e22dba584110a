using PrideZa.CssData.Shapes;

namespace PrideZa.CssData.Data
{
	/// <summary>A material slot of a shape: the kind of material it takes and the id of the material put in it.</summary>
	public sealed record MaterialSlot(MaterialSlotType Type, int MaterialId);
}
