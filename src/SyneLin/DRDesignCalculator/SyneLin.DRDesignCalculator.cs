/*
 * Declares two enums; Prepared and First are each zero, so they are the default values.
 */
namespace SyneLin.DRDesignCalculator
{
	public enum QueueItemStatusType
	{
		Prepared,
		InProcess,
		Finished
	}

	public enum ControlQueueItemType
	{
		First,
		Last
	}
}
