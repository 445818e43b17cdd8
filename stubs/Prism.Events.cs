// Stand-in for Prism.Events, the event aggregator library: one event object per type, publish calls every subscriber.
namespace Prism.Events
{
	public interface IEventAggregator
	{
		TEvent GetEvent<TEvent>() where TEvent : new();
	}

	public class EventAggregator : IEventAggregator
	{
		private readonly Dictionary<Type, object> _events = new();

		public TEvent GetEvent<TEvent>() where TEvent : new()
			=> (TEvent)(_events.TryGetValue(typeof(TEvent), out object e) ? e : _events[typeof(TEvent)] = new TEvent());
	}

	public class PubSubEvent<TPayload>
	{
		private readonly List<Action<TPayload>> _subscribers = new();

		public void Subscribe(Action<TPayload> action) => _subscribers.Add(action);

		public void Publish(TPayload payload) => _subscribers.ForEach(s => s(payload));
	}
}
