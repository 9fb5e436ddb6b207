// Stand-in for the Spine runtime's AnimationState: no skeleton art, so every animation lasts Duration, fires "attack" halfway and Complete at its end.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        public const float Duration = 1f;

        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        public event EventDelegate Event;
        public event CompleteDelegate Complete;

        private readonly List<TrackEntry> tracks = new List<TrackEntry>();

        /// <summary>
        /// The name is not looked up here; Spine's SetAnimation throws ArgumentException for a name
        /// its skeleton data lacks.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, string name, bool loop)
        {
            while (tracks.Count <= trackIndex)
            {
                tracks.Add(null);
            }
            TrackEntry entry = new TrackEntry();
            entry.animation = new Animation(name);
            entry.loop = loop;
            tracks[trackIndex] = entry;
            return entry;
        }

        public void ClearTracks()
        {
            tracks.Clear();
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks[i];
                if (entry == null || entry.finished)
                {
                    continue;
                }
                entry.time += delta;
                // Handlers may set or clear animations: stop as soon as this entry is no longer current.
                while (!entry.finished && GetCurrent(i) == entry)
                {
                    if (!entry.eventFired && entry.time >= Duration / 2)
                    {
                        entry.eventFired = true;
                        Event?.Invoke(this, i, new Spine.Event("attack"));
                    }
                    else if (entry.time >= Duration)
                    {
                        entry.loopCount++;
                        if (entry.loop)
                        {
                            entry.time -= Duration;
                            entry.eventFired = false;
                        }
                        else
                        {
                            entry.finished = true;
                        }
                        Complete?.Invoke(this, i, entry.loopCount);
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        // The name of the current track-0 animation, as the scripts compare it.
        public override string ToString()
        {
            TrackEntry current = GetCurrent(0);
            return current == null ? string.Empty : current.animation.name;
        }
    }

    public class TrackEntry
    {
        public Animation animation;
        internal bool loop;
        internal float time;
        internal int loopCount;
        internal bool eventFired;
        internal bool finished;
    }

    public class Animation
    {
        public string name;

        public Animation(string name)
        {
            this.name = name;
        }
    }

    public class Event
    {
        private readonly string name;

        public Event(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
