namespace SyneLin.DRDesign.Data
{
	/// <summary>Data of a design-model command, as library items read it from and write it to the model.</summary>
	public interface IDRDesignCmdData
	{
	}
}
