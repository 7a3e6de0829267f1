// Stand-in for the game engine's Instantiate and scene serialisation: a deep copy of an object and its
// components' serialised fields, and the blank placeholders that a scene gives a script's fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly Assembly s_Engine = typeof(Object).Assembly;

		public static Object Clone(Object original, Transform parent)
		{
			if ((object)original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<object, object>(), true);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>();
			// Each original component and its copy.
			List<KeyValuePair<Component, Component>> added = new List<KeyValuePair<Component, Component>>();
			GameObject root = CopyTree(go, map, added);
			root.name = go.name + "(Clone)";
			foreach (KeyValuePair<Component, Component> c in added)
				CopyFields(c.Key, c.Value, map, false);
			if (parent != null)
				root.transform.SetParent(parent, false);
			else if (go.transform.parent != null && !go.m_IsAsset)
			{
				root.transform.position = go.transform.position;
				root.transform.rotation = go.transform.rotation;
			}
			foreach (KeyValuePair<Component, Component> c in added)
				Runtime.ComponentAdded(c.Value);
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> added)
		{
			GameObject dst = new GameObject(src.name, false);
			dst.m_ActiveSelf = src.m_ActiveSelf;
			dst.tag = src.tag;
			dst.layer = src.layer;
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed)
					continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_GameObject = dst;
				if (c is Behaviour b)
					((Behaviour)copy).m_Enabled = b.m_Enabled;
				dst.m_Components.Add(copy);
				map[c] = copy;
				added.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in src.transform.m_Children)
			{
				if (child.m_Destroyed)
					continue;
				GameObject cd = CopyTree(child.gameObject, map, added);
				cd.transform.m_Parent = dst.transform;
				dst.transform.m_Children.Add(cd.transform);
			}
			return dst;
		}

		static bool IsEngineBase(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform);
		}

		static bool Serialized(FieldInfo f, bool all)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
				return false;
			if (typeof(Delegate).IsAssignableFrom(f.FieldType))
				return all;
			return all || f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map, bool all)
		{
			for (Type t = src.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
			{
				bool engine = all || t.Assembly == s_Engine;
				foreach (FieldInfo f in t.GetFields(Fields))
					if (Serialized(f, engine))
						f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum)
				return v;
			object mapped;
			if (v is Object o)
				return map.TryGetValue(o, out mapped) ? mapped : o;
			if (depth > 8 || v is Delegate)
				return v;
			Type t = v.GetType();
			if (t.IsArray)
			{
				Array a = (Array)v;
				// Unity does not serialize multidimensional arrays, so it does not copy them; this
				// stub gives the clone a shallow copy of the original's array.
				if (a.Rank != 1)
					return a.Clone();
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v)
					list.Add(CopyValue(item, map, depth + 1));
				return list;
			}
			if (t.IsValueType)
				return v;
			if (t.IsSerializable && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				object copy = Activator.CreateInstance(t, true);
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
					foreach (FieldInfo f in bt.GetFields(Fields))
						if (!f.IsStatic && !f.IsInitOnly)
							f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
				return copy;
			}
			return v;
		}

		// What a scene gives a script's serialised fields: a child object (named as the field) holding the
		// engine or UI-kit component the field wants, a blank asset, empty arrays and lists, "" for strings.
		public static void Placeholders(Component c)
		{
			for (Type t = c.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
			{
				if (t.Assembly == s_Engine)
					continue;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (!Serialized(f, false) || f.GetValue(c) != null)
						continue;
					object v = Placeholder(f.FieldType, f.Name, c.transform);
					if (v != null)
						f.SetValue(c, v);
				}
			}
		}

		static object Placeholder(Type type, string name, Transform owner)
		{
			if (type == typeof(string))
				return "";
			if (type.IsArray)
				return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return Activator.CreateInstance(type);
			// In Unity, a scene leaves an unassigned object reference null; this stub instead
			// finds or makes a child named after the field for GameObject, Transform and engine
			// component fields, and a new blank asset for other engine object types.
			if (type == typeof(GameObject))
				return Child(owner, name).gameObject;
			if (type == typeof(Transform))
				return Child(owner, name);
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (type.Assembly != s_Engine || type.IsAbstract)
					return null;
				Transform child = Child(owner, name);
				Component comp = child.gameObject.AddComponent(type);
				Placeholders(comp);
				return comp;
			}
			if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.Assembly == s_Engine)
			{
				Object asset = (Object)Activator.CreateInstance(type, true);
				asset.name = name;
				return asset;
			}
			return null;
		}

		static Transform Child(Transform owner, string name)
		{
			Transform t = owner.Find(name);
			if (t != null)
				return t;
			GameObject go = owner.gameObject.m_IsAsset ? new GameObject(name, true) : new GameObject(name);
			go.layer = owner.gameObject.layer;
			go.transform.SetParent(owner, false);
			return go.transform;
		}
	}
}
