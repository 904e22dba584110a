using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using PrideZa.CheckbotPlugin.Models;
using PrideZa.PluginSystem.Common;
using PrideZa.PluginSystem.In.ServerServices;

namespace PrideZa.PluginSystem.Managers;

internal partial class EventManager
{
    /// <summary>
    /// Holds the events of a polling plugin until it asks for them.
    /// </summary>
    private sealed class EventQueue : IServerEventObserver
    {
        public Channel<Event> Channel { get; } = System.Threading.Channels.Channel.CreateUnbounded<Event>();

        public Task OnNext(Event evt) => Channel.Writer.WriteAsync(evt).AsTask();
    }

    private readonly ConcurrentDictionary<string, EventQueue> _queues = new();

    /// <summary>
    /// Waits for the next event of the session's plugin; the first call subscribes the session.
    /// Null when the wait is cancelled.
    /// </summary>
    internal async Task<NextEvent?> GetPluginEvent(string sessionId, CancellationToken cancellationToken)
    {
        EventQueue queue = _queues.GetOrAdd(sessionId, id =>
        {
            var q = new EventQueue();
            Subscribe(id, q);
            return q;
        });

        try
        {
            return new NextEvent(await queue.Channel.Reader.ReadAsync(cancellationToken));
        }
        catch (OperationCanceledException)
        {
            return null;
        }
    }
}
