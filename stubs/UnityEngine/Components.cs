// A stand-in for the Unity engine: colliders and the 2D point test, sound, sprites, text and renderers.
using System;
using System.Linq;

namespace UnityEngine
{
	// 3D colliders (player, enemies, pickups) raise triggers; a box of size, scaled by the object's scale.
	public class Collider : Component
	{
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	// 2D colliders (buttons) answer the point test of Physics2D.Raycast.
	public class Collider2D : Component
	{
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Transform transform => collider ? collider.transform : null;
	}

	public static class Physics2D
	{
		// A point test at origin, as src casts with a zero direction: the last box added wins.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			var hit = EngineHost.objects.Where(g => g.Live)
				.SelectMany(g => g.components.OfType<BoxCollider2D>())
				.LastOrDefault(b => Contains(b, origin));
			return new RaycastHit2D { collider = hit };
		}

		static bool Contains(BoxCollider2D b, Vector2 p)
		{
			var c = b.transform.position;
			var s = b.transform.lossyScale;
			return Math.Abs(p.x - c.x) <= b.size.x * Math.Abs(s.x) / 2 && Math.Abs(p.y - c.y) <= b.size.y * Math.Abs(s.y) / 2;
		}
	}

	public sealed class AudioClip : Object
	{
	}

	// Plays nothing: prints what a player would hear.
	public sealed class AudioSource : Component
	{
		public AudioClip clip;
		public float pitch = 1;

		bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine($"sound: {name} plays {(clip ? clip.name : "nothing")}");
		}

		public void Stop()
		{
			if (isPlaying)
				Console.WriteLine($"sound: {name} stops");
			isPlaying = false;
		}
	}

	public sealed class Sprite : Object
	{
	}

	public sealed class Material : Object
	{
		public Color color = new Color(1, 1, 1);
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		public string sortingLayerName = "Default";
		public int sortingOrder;

		internal override Component Clone()
		{
			var r = (Renderer)base.Clone();
			r.material = new Material { name = material.name, color = material.color };
			return r;
		}
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1);
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
	}
}
