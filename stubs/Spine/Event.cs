// Plain stand-in for Spine's Event and EventData: a named event keyed on an animation's timeline.
namespace Spine
{
	public class EventData
	{
		internal EventData(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
	}

	public class Event
	{
		internal Event(EventData data, float time)
		{
			Data = data;
			Time = time;
		}

		public EventData Data { get; private set; }

		internal float Time { get; private set; }
	}
}
