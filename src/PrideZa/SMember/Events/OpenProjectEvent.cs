/*
 * Prism pub-sub event whose payload is an OpenProjectRequest; publishing and subscribing are all
 * inherited from PubSubEvent.
 */
using PrideZa.PublicAPI;
using Prism.Events;

namespace PrideZa.SMember.Events
{
  using PrideZa.Plugin;
  using PrideZa.SMember.UI.Messages;

  internal sealed class OpenProjectEvent : PubSubEvent<OpenProjectRequest>
  {
  }

}
