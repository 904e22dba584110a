namespace GALVENO.StructModel.Sync
{
	public abstract class CssItemBase
	{

	}
}
