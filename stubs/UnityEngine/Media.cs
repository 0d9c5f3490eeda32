// Stands in for Unity's rendering, animation, sound, asset and navigation components. Nothing is drawn or
// heard: each keeps the state the game sets (colour, parameters, what played) so a run or a test can read it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		// A copied renderer gets its own material, as Unity makes one per renderer.
		internal override void Copied() { material = new Material { name = material.name, color = material.color }; }
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	// Keeps its parameters; plays nothing and moves nothing (no root motion).
	public class Animator : Behaviour
	{
		Dictionary<string, object> values = new Dictionary<string, object>();
		float[] weights = new float[8];
		public float speed = 1f;
		public int layerCount = 1;
		public Vector3 deltaPosition { get { return Vector3.zero; } }
		public Quaternion rootRotation { get { return transform.rotation; } }
		public void SetInteger(string name, int value) { values[name] = value; }
		public void SetFloat(string name, float value) { values[name] = value; }
		public float GetFloat(string name) { object v; return values.TryGetValue(name, out v) ? (float)v : 0f; }
		public void SetLayerWeight(int layer, float weight) { weights[layer] = weight; }
		internal override void Copied() { values = new Dictionary<string, object>(values); weights = (float[])weights.Clone(); }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	// Records the clip that last played.
	public class AudioSource : Behaviour
	{
		public AudioClip clip, lastplayed;
		public void Play() { lastplayed = clip; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { lastplayed = clip; }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class TextAsset : Object
	{
		public readonly string text;
		public TextAsset(string text) { this.text = text; }
	}

	// Walks its object in a straight line toward destination at speed (Host moves it each frame) until it is
	// within stoppingDistance.
	public class NavMeshAgent : Behaviour
	{
		Vector3 target;
		bool haspath;
		public float speed = 3.5f, stoppingDistance;
		public bool updateRotation = true;
		public Vector3 velocity;
		public bool pathPending { get { return false; } }
		public Vector3 destination { set { target = value; haspath = true; } }
		// float rounding can leave a walk a hair outside its stop, where the step no longer moves it: that counts as there
		public float remainingDistance
		{
			get
			{
				float d = haspath ? Vector3.Distance(transform.position, target) : 0f;
				return Math.Abs(d - stoppingDistance) < 1e-4f ? stoppingDistance : d;
			}
		}
		public Vector3 desiredVelocity
		{
			get { return haspath && remainingDistance > stoppingDistance ? (target - transform.position).normalized * speed : Vector3.zero; }
		}
		public void ResetPath() { haspath = false; }
		internal void Step(float dt)
		{
			if (!enabled || !haspath || remainingDistance <= stoppingDistance) return;
			Vector3 dir = (target - transform.position).normalized;
			float step = Math.Min(speed * dt, remainingDistance - stoppingDistance);
			transform.position = transform.position + dir * step;
			if (updateRotation && (dir.x != 0 || dir.z != 0)) transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0, dir.z));
		}
	}
}
