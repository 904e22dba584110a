namespace PrideZa.ConnectionBasicTypes.Data
{
	/// <summary>
	/// Code setting of the weld loading under the Chinese code, shown in the report through an enum
	/// converter and handed on as its value; no code here names a particular value.
	/// </summary>
	public enum WeldLoadTypeCHN
	{
	}
}
