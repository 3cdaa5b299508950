// Stand-in for the internals of the GAF animation player plug-in (a renderer, not rebuilt): the base
// clip that src/GAF derives from plays frames at its asset's frame rate, fires the triggers of each
// frame it reaches, and at the last frame loops or stops and raises on_stop_play. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;
using GAFInternal.Assets;
using GAFInternal.Data;
using GAFInternal.Objects;

namespace GAFInternal.Assets {
	/// <summary>A blank placeholder: no art, only the clip's length and speed.</summary>
	public class GAFAnimationAssetInternal : UnityEngine.Object {
		public uint frameCount = 1;
		public float frameRate = 25;
	}

	public class GAFTexturesResourceInternal : UnityEngine.Object {
	}
}

namespace GAFInternal.Data {
	public class GAFObjectStateData {
		public uint id;
		public float a = 1;
		public float b;
		public float c;
		public float d = 1;
		public Vector2 localPosition;
		public Vector3[] vertices;
	}
}

namespace GAFInternal.Objects {
	public class GAFObjectProperties {
		public Vector2 offset;
	}

	public class GAFObjectImpl {
		public GAFObjectProperties serializedProperties = new GAFObjectProperties();
		public Vector3[] initialVertices = new Vector3[4];
	}

	public interface IGAFObject {
		GAFObjectImpl impl { get; }
	}

	public class GAFObjectsManager : MonoBehaviour {
	}

	public class GAFBakedObjectsManager : MonoBehaviour {
	}
}

namespace GAFInternal.Core {
	public class GAFBakedObject {
	}

	public interface IGAFMovieClip {
	}

	public class GAFBaseClip : MonoBehaviour {
	}

	public class GAFMovieClipSettings {
		public int spriteLayerValue;
		public bool cacheStates;
		public float pixelsPerUnit = 100;
		public float scale = 1;
		public Vector2 pivotOffset;
		public bool looped = true;
	}

	public abstract class GAFMovieClipInternal<TManager> : GAFBaseClip, IGAFMovieClip {
		public GAFMovieClipSettings settings = new GAFMovieClipSettings();
		public GAFAnimationAssetInternal asset;
		public event Action<IGAFMovieClip> on_stop_play;
		Dictionary<uint, List<Action<GAFBaseClip>>> triggers = new Dictionary<uint, List<Action<GAFBaseClip>>>();
		uint frame;
		float frames;
		bool playing;

		public void play() {
			playing = true;
		}

		public void stop() {
			playing = false;
		}

		public void gotoAndPlay(uint frameNumber) {
			frame = frameNumber;
			frames = 0;
			playing = true;
			Reached(frame);
		}

		/// <summary>Back to the first frame, keeping the triggers.</summary>
		public void reload() {
			frame = 0;
			frames = 0;
		}

		public void addTrigger(Action<GAFBaseClip> callback, uint frameNumber) {
			if (!triggers.ContainsKey(frameNumber)) {
				triggers[frameNumber] = new List<Action<GAFBaseClip>>();
			}
			triggers[frameNumber].Add(callback);
		}

		protected abstract void setState(ref GAFObjectStateData _State, Dictionary<uint, IGAFObject> _Objects);

		void Reached(uint frameNumber) {
			if (triggers.TryGetValue(frameNumber, out List<Action<GAFBaseClip>> calls)) {
				foreach (Action<GAFBaseClip> call in calls.ToArray()) {
					call(this);
				}
			}
		}

		void Update() {
			if (!playing || asset == null) {
				return;
			}
			frames += Time.deltaTime * asset.frameRate;
			while (playing && frames >= 1) {
				frames -= 1;
				if (frame + 1 < asset.frameCount) {
					frame++;
				} else if (settings.looped) {
					frame = 0;
				} else {
					playing = false;
					if (on_stop_play != null) {
						on_stop_play(this);
					}
					return;
				}
				Reached(frame);
			}
		}
	}
}
