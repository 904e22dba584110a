namespace PrideZa.ConnectionBasicTypes.Data
{
	/// <summary>
	/// Code setting of the service factor of friction joints under the Russian code, held in the
	/// connection setup; no code here names a particular value.
	/// </summary>
	public enum FrictionJointServiceFactorSNIP
	{
	}
}
