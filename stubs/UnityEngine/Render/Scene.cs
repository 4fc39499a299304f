// Part of the engine stand-in: cameras, lights, effects, terrain, animation and quality settings; plain values kept as set.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2 }
	public enum LightShadows { None, Hard, Soft }
	public enum AnisotropicFiltering { Disable, Enable, ForceEnable }

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float farClipPlane = 1000f;
		public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (var o in FindObjectsOfType(typeof(Camera))) if (((Camera)o).CompareTag("MainCamera")) return (Camera)o;
				return null;
			}
		}
	}

	public class Light : Behaviour { public LightShadows shadows = LightShadows.None; }
	public class LensFlare : Behaviour { public float brightness = 1f; }
	public class TextMesh : Component { public string text = ""; }
	public class ParticleSystem : Component { public bool enableEmission = true; }
	public class ParticleEmitter : Component { public bool emit = true; public float minEmission, maxEmission; }

	public class TerrainData : Object { public Vector3 size = new Vector3(2000f, 600f, 2000f); }
	public class Terrain : Behaviour
	{
		public TerrainData terrainData = new TerrainData();
		public float heightmapPixelError = 5f, basemapDistance = 1000f, treeDistance = 5000f, treeBillboardDistance = 50f, treeCrossFadeLength = 5f;
		public float detailObjectDensity = 1f, detailObjectDistance = 80f;
	}

	public static class RenderSettings { public static bool fog; }

	public static class QualitySettings
	{
		static int level;
		public static int pixelLightCount = 1;
		public static AnisotropicFiltering anisotropicFiltering = AnisotropicFiltering.Enable;
		/// <summary>
		/// Unlike Unity, which applies the chosen level's settings, this stub only stores the
		/// index, so pixelLightCount and anisotropicFiltering keep whatever was last set and
		/// applyExpensiveChanges is ignored.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public class AnimationState { public string name; public float time, speed = 1f; }

	// Play and CrossFade name the clip that now plays; there are no clips to run. A state is made on first use of its name.
	public class Animation : Behaviour
	{
		string playing;
		Dictionary<string, AnimationState> states;
		Animation statesOwner;
		public AnimationState this[string name]
		{
			get
			{
				if (!ReferenceEquals(statesOwner, this)) { states = new Dictionary<string, AnimationState>(); statesOwner = this; }
				if (!states.TryGetValue(name, out var st)) states[name] = st = new AnimationState { name = name };
				return st;
			}
		}
		public bool isPlaying { get { return playing != null; } }
		public bool IsPlaying(string name) { return playing == name; }
		/// <summary>
		/// This stub always returns true, even for a name with no clip, where Unity returns false.
		/// </summary>
		public bool Play(string animation) { playing = animation; return true; }
		public void CrossFade(string animation) { playing = animation; }
	}
}
