// A stand-in for the Unity engine: the base of everything the engine keeps, with Instantiate and Destroy.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value; }

		internal virtual bool Alive => !destroyed;

		// False for null and for an object that has been destroyed, as `if (button)` expects.
		public static implicit operator bool(Object o) => o != null && o.Alive;

		// Copies the object with its components and children into the scene; references inside
		// the copy point at the copy's own parts. Its scripts start on the next frame.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>();
			var copy = Copy(original, map);
			copy.prefab = false;
			foreach (var c in map.Values.OfType<Component>())
				Remap(c, map);
			copy.transform.position = position;
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<object, object> map)
		{
			var g = (GameObject)original.MemberwiseClone();
			map[original] = g;
			g.components = new List<Component>();
			foreach (var c in original.components)
				map[c] = g.Attach(c.Clone());
			g.transform = (Transform)map[original.transform];
			g.transform.children = new List<Transform>();
			foreach (var child in original.transform.children)
			{
				var k = Copy(child.gameObject, map);
				k.transform.parent = g.transform;
				g.transform.children.Add(k.transform);
			}
			EngineHost.objects.Add(g);
			return g;
		}

		static void Remap(Component c, Dictionary<object, object> map)
		{
			for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var value = f.GetValue(c);
					if (value is Object o && map.TryGetValue(o, out var mapped))
						f.SetValue(c, mapped);
					else if (value is Object[] array && array.Any(e => e != null && map.ContainsKey(e)))
					{
						var copy = (Object[])array.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy[i] != null && map.TryGetValue(copy[i], out var m))
								copy[i] = (Object)m;
						f.SetValue(c, copy);
					}
				}
		}

		// The object leaves the scene at the end of the frame.
		public static void Destroy(Object o)
		{
			if (o is GameObject g)
				EngineHost.doomed.Add(g);
		}
	}
}
