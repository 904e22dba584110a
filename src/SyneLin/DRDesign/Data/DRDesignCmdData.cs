namespace SyneLin.DRDesign.Data
{
	/// <summary>Base of the design-model command data that library items make from their library data.</summary>
	public abstract class DRDesignCmdData : IDRDesignCmdData
	{
	}
}
