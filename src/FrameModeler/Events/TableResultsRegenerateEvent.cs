/*
 * Prism pub-sub event whose subscribers receive a FramePictureStatusData payload each time it is
 * published.
 */
using FrameModeler.DataProviderService.Data;
using Prism.Events;

namespace FrameModeler.Events
{
	public class TableResultsRegenerateEvent : PubSubEvent<FramePictureStatusData>
	{
	}
}
