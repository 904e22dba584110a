/*
 * Defines the payload and Prism pub-sub event that announce one of four ModelActionType changes,
 * with an untyped Parameter for details.
 */
using Prism.Commands;
using Prism.Events;

namespace GALVENO.UI.Common;

public class ModelerModelChangeEventArg
{
	public enum ModelActionType
	{
		ModelCreated,
		StructureModelCreated,
		AnalysisModelCreated,
		FemAnalysisFinished
	}

	public ModelActionType Action { get; set; }

	public object Parameter { get; set; }
}

public class ModelerModelChangeEvent : PubSubEvent<ModelerModelChangeEventArg>
{
}
