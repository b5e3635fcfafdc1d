// Stand-in for Spine's runtime (spine-csharp and spine-unity): a small working replacement that
// plays named animations of a given length on tracks and fires their timeline events. It draws
// nothing; its SkeletonData is the placeholder art that the scene hands in.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine {

	public class Event {

		public string Name;
		//where on its animation's timeline the event stands, in seconds
		public float Time;

		public Event( string name, float time ){
			Name = name;
			Time = time;
		}
	}

	public class Animation {

		public string Name;
		public float Duration;
		public List<Event> Events;

		public Animation( string name, float duration, params Event[] events ){
			Name = name;
			Duration = duration;
			Events = new List<Event>( events );
		}
	}

	public class SkeletonData {

		public List<Animation> Animations = new List<Animation>();

		public Animation FindAnimation( string name ){
			return Animations.Find( a => a.Name == name );
		}
	}

	public class Skeleton {
		public SkeletonData Data;
	}

	public class TrackEntry {
		public Animation Animation;
		public bool Loop;
		public float Delay;
		public float Time;
	}

	public class AnimationState {

		public delegate void EventDelegate( AnimationState state, int trackIndex, Event e );
		public event EventDelegate Event;

		Skeleton skeleton;
		//per track: what plays now, then what is queued behind it
		Dictionary<int, List<TrackEntry>> tracks = new Dictionary<int, List<TrackEntry>>();

		public AnimationState( Skeleton skeleton ){
			this.skeleton = skeleton;
		}

		public TrackEntry SetAnimation( int trackIndex, string animationName, bool loop ){
			Queue( trackIndex ).Clear();
			return AddAnimation( trackIndex, animationName, loop, 0 );
		}

		//the entry starts once the one before it has ended and, with a delay, that many seconds after it began
		public TrackEntry AddAnimation( int trackIndex, string animationName, bool loop, float delay ){
			TrackEntry entry = new TrackEntry();
			entry.Animation = skeleton.Data.FindAnimation( animationName );
			if( entry.Animation == null ){
				throw new ArgumentException( "Animation not found: " + animationName );
			}
			entry.Loop = loop;
			entry.Delay = delay;
			Queue( trackIndex ).Add( entry );
			return entry;
		}

		public TrackEntry GetCurrent( int trackIndex ){
			List<TrackEntry> queue = Queue( trackIndex );
			return queue.Count > 0 ? queue[0] : null;
		}

		internal void ClearTracks(){
			tracks.Clear();
		}

		internal void Update( float delta ){
			foreach( KeyValuePair<int, List<TrackEntry>> track in tracks ){
				List<TrackEntry> queue = track.Value;
				if( queue.Count == 0 ){
					continue;
				}
				TrackEntry current = queue[0];
				float from = current.Time;
				current.Time += delta;
				float d = current.Animation.Duration;
				foreach( Event e in current.Animation.Events ){
					//how often the time passed e, over loops for a looping entry
					int passes = current.Loop && d > 0
						? (int)Math.Floor( ( current.Time - e.Time ) / d ) - (int)Math.Floor( ( from - e.Time ) / d )
						: ( from < e.Time && e.Time <= current.Time ? 1 : 0 );
					for( ; passes > 0 && Event != null; passes-- ){
						Event( this, track.Key, e );
					}
				}
				if( !current.Loop && queue.Count > 1 && current.Time >= Math.Max( d, queue[1].Delay ) ){
					queue.RemoveAt( 0 );
				}
			}
		}

		List<TrackEntry> Queue( int trackIndex ){
			List<TrackEntry> queue;
			if( !tracks.TryGetValue( trackIndex, out queue ) ){
				queue = tracks[trackIndex] = new List<TrackEntry>();
			}
			return queue;
		}
	}
}

/// <summary>
/// Stand-in for spine-unity's SkeletonAnimation: plays its skeleton's animations on its
/// AnimationState as frames pass.
/// </summary>
public class SkeletonAnimation : MonoBehaviour {

	public float timeScale = 1;
	public bool loop;
	public Spine.Skeleton skeleton = new Spine.Skeleton();
	public Spine.AnimationState state;
	string animationName;

	public string AnimationName{
		get{ return animationName; }
		set{
			animationName = value;
			state.SetAnimation( 0, value, loop );
		}
	}

	//the state afresh, its listeners kept, then AnimationName played again
	public void Reset(){
		state.ClearTracks();
		if( !string.IsNullOrEmpty( animationName ) ){
			state.SetAnimation( 0, animationName, loop );
		}
	}

	void Awake(){
		state = new Spine.AnimationState( skeleton );
	}

	void Update(){
		state.Update( Time.deltaTime * timeScale );
	}
}
