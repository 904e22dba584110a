/*
 * Holds an offset command's value as NumberGroups, either default-constructed or created from one
 * number.
 */
namespace ConModeler.ConnectionPlugIn
{
	public class OffsetCmdProp
	{
		public OffsetCmdProp()
		{
			Value = new SyneLin.OpenModel.Parameters.NumberGroups();
		}
		public OffsetCmdProp(double value)
		{
			Value = SyneLin.OpenModel.Parameters.NumberGroups.Create(value);
		}

		public SyneLin.OpenModel.Parameters.NumberGroups Value
		{
			get; set;
		}
	}
}
