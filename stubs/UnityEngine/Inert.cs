// Stand-in for the Unity engine's rendering, cameras, physics colliders, particles, animation and
// uGUI widgets: they keep the values set on them and draw nothing. Camera.main plays the scene's
// main camera: when none is live it makes one tagged "MainCamera". Also the imported-only
// namespaces UnityEngine.Networking, UnityEngine.Video and UnityEngine.Assertions.
using System;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float depth { get; set; }
		public float fieldOfView { get; set; } = 60f;
		public RenderTexture targetTexture { get; set; }
		public static Camera[] allCameras { get { return Array.ConvertAll(FindObjectsOfType(typeof(Camera)), o => (Camera)o); } }
		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras) if (c.enabled && c.CompareTag("MainCamera")) return c;
				// Unity returns null when no enabled camera is tagged "MainCamera". This stub
				// instead creates and returns a new camera.
				GameObject go = new GameObject("Main Camera") { tag = "MainCamera" };
				return go.AddComponent<Camera>();
			}
		}
	}

	public class Renderer : Component
	{
		Material m_cShared;
		bool m_bOwn;
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get { return m_cShared; } set { m_cShared = value; m_bOwn = false; } }
		public Material material
		{
			get
			{
				if (!m_bOwn) { m_cShared = m_cShared == null ? new Material((Shader)null) : new Material(m_cShared); m_bOwn = true; }
				return m_cShared;
			}
			set { m_cShared = value; m_bOwn = true; }
		}
	}
	public class MeshRenderer : Renderer { }
	public sealed class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
	}

	public class Collider : Component { public bool enabled { get; set; } = true; }
	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
	}

	public sealed class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 velocity { get; set; }
		}
		public float playbackSpeed { get; set; } = 1f;
		public int maxParticles { get; set; } = 1000;
		public float startSpeed { get; set; } = 5f;
		/// <summary>
		/// Always returns 0, unlike Unity, which copies the live particles and returns how many
		/// there are.
		/// </summary>
		public int GetParticles(Particle[] particles) { return 0; }
		public void SetParticles(Particle[] particles, int size) { }
	}

	public sealed class AnimationClip : Object { }
	public sealed class AnimationState { public float time { get; set; } }

	public sealed class Animation : Behaviour
	{
		readonly System.Collections.Generic.Dictionary<string, AnimationState> m_dic = new System.Collections.Generic.Dictionary<string, AnimationState>();
		public AnimationClip clip { get; set; }
		public bool isPlaying { get; private set; }
		public AnimationState this[string name] { get { if (!m_dic.TryGetValue(name ?? "", out AnimationState s)) m_dic[name ?? ""] = s = new AnimationState(); return s; } }
		public bool Play() { isPlaying = clip != null; return isPlaying; }
		public void Stop() { isPlaying = false; }
	}

	public class Animator : Behaviour
	{
		public void Play(string stateName) { }
		public void PlayInFixedTime(string stateName, int layer, float fixedTime) { }
		public void Rebind() { }
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}
	public abstract class MaskableGraphic : Graphic { }
	public class Text : MaskableGraphic { public string text { get; set; } = ""; }
	public class Image : MaskableGraphic { public float fillAmount { get; set; } = 1f; }
	public class RawImage : MaskableGraphic { public Texture texture { get; set; } }
}

namespace UnityEngine.Networking { internal static class NetworkingMarker { } }
namespace UnityEngine.Video { internal static class VideoMarker { } }
namespace UnityEngine.Assertions { internal static class AssertionsMarker { } }
