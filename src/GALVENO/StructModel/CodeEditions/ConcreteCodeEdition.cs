namespace GALVENO.StructModel.CodeEditions
{
	/// <summary>
	/// Editions of the concrete design code (ACI 318); each edition is named two ways in the code.
	/// </summary>
	public enum ConcreteCodeEdition
	{
		Aci_318_14,
		Aci_318_19,
		Aci_318_25,
		ACI2014 = Aci_318_14,
		ACI2019 = Aci_318_19,
		ACI2025 = Aci_318_25,
	}
}
