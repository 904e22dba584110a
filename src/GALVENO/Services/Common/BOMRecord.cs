namespace GALVENO.Services.Common
{
	public class BOMRecord
	{

	}
}
