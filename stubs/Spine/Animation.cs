// Plain stand-in for Spine's Animation: a name, a duration and the timeline events, read from the
// text that SkeletonAnimation.animations holds.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Spine
{
	internal class Animation
	{
		// An animation the data does not name plays for this long, without events.
		internal const float DEFAULT_DURATION = 1f;

		internal Animation(string name, float duration, List<Event> events)
		{
			Name = name;
			Duration = duration;
			Events = events;
		}

		internal string Name { get; private set; }
		internal float Duration { get; private set; }
		internal List<Event> Events { get; private set; }

		// Reads "name=duration[:event@time,event@time...]" entries separated by ';', for example
		// "enchant=1.5:kwang@0.5,kwang@1;success=1:success@0.2".
		internal static Dictionary<string, Animation> Parse(string text)
		{
			Dictionary<string, Animation> animations = new Dictionary<string, Animation>();
			if (string.IsNullOrEmpty(text))
				return animations;

			foreach (string entry in text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] nameRest = entry.Split('=');
				string name = nameRest[0].Trim();
				string[] durationEvents = nameRest[1].Split(':');
				float duration = float.Parse(durationEvents[0].Trim(), CultureInfo.InvariantCulture);

				List<Event> events = new List<Event>();
				if (durationEvents.Length > 1)
				{
					foreach (string ev in durationEvents[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
					{
						string[] nameTime = ev.Split('@');
						events.Add(new Event(new EventData(nameTime[0].Trim()), float.Parse(nameTime[1].Trim(), CultureInfo.InvariantCulture)));
					}
				}
				events.Sort((a, b) => a.Time.CompareTo(b.Time));
				animations[name] = new Animation(name, duration, events);
			}
			return animations;
		}
	}
}
