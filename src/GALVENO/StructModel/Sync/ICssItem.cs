namespace GALVENO.StructModel.Sync
{
	public interface ICssItem
	{

	}
}
