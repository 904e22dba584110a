namespace GALVENO.StructModel.Sync
{
	public interface IMaterialContainerConversionTable
	{

	}
}
