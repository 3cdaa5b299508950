// Stand-in for the game engine's built-in components and assets (sound, sprites, canvas, textures,
// coroutine waits and script attributes): they keep their state and draw or play nothing.
using System;
using System.IO;

namespace UnityEngine {
	/// <summary>Silent: it only remembers whether it plays.</summary>
	public class AudioSource : Behaviour {
		public bool mute;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	/// <summary>A blank placeholder image with a name.</summary>
	public class Sprite : Object {
		public Sprite(string name) {
			this.name = name;
		}
	}

	public class SpriteRenderer : Behaviour {
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public class Canvas : Behaviour {
	}

	public class CanvasGroup : Behaviour {
		public bool blocksRaycasts = true;
	}

	public class Mesh : Object {
	}

	public class Material : Object {
	}

	public enum TextureFormat {
		RGB24
	}

	/// <summary>Nothing is drawn here, so pixels read from the screen are black.</summary>
	public class Texture2D : Object {
		int width;
		int height;

		public Texture2D(int width, int height, TextureFormat format, bool mipChain) {
			this.width = width;
			this.height = height;
		}

		public void ReadPixels(Rect source, int destX, int destY) {
		}

		public void Apply() {
		}

		public byte[] EncodeToPNG() {
			BigGustave.PngBuilder png = BigGustave.PngBuilder.Create(width, height, false);
			using (MemoryStream stream = new MemoryStream()) {
				png.Save(stream);
				return stream.ToArray();
			}
		}
	}

	public class Coroutine {
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame {
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute {
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class DisallowMultipleComponent : Attribute {
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public RequireComponent(Type type) {
		}
	}
}

namespace UnityEngine.SceneManagement {
	/// <summary>The game names this namespace; one scene is all there is.</summary>
	public static class SceneManager {
	}
}

namespace UnityEngine.Rendering {
	/// <summary>The game names this namespace; nothing is rendered.</summary>
	public enum ShadowCastingMode {
	}
}
