// Stand-in for the Unity engine (Object.Instantiate): clones a hierarchy with its components' fields, references inside it pointing at the clone. Not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	internal static class Instantiator
	{
		const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Instantiate(Object original, Transform parent, bool worldSpace, bool setPose, Vector3 position, Quaternion rotation)
		{
			if (!Object.IsAlive(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject srcGo = original as GameObject;
			Component srcComp = original as Component;
			if (ReferenceEquals(srcGo, null) && ReferenceEquals(srcComp, null))
				return original.CloneObject();
			if (ReferenceEquals(srcGo, null)) srcGo = srcComp.m_GameObject;

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject clone = CloneObjects(srcGo, map, pairs);
			clone.name = srcGo.name + "(Clone)";
			foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);

			Transform ct = clone.m_Transform;
			if (!ReferenceEquals(parent, null))
			{
				ct.AttachTo(parent);
				if (worldSpace && !setPose)
				{
					// keep the original's world pose under the new parent
					ct.position = srcGo.m_Transform.position;
					ct.rotation = srcGo.m_Transform.rotation;
				}
			}
			if (setPose)
			{
				ct.position = position;
				ct.rotation = rotation;
			}
			if (clone.activeInHierarchy) EngineLoop.HierarchyActiveChanged(clone, true);

			if (!ReferenceEquals(srcComp, null)) return map[srcComp];
			return clone;
		}

		static GameObject CloneObjects(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			Transform st = src.m_Transform;
			GameObject go = new GameObject(src.name, st is RectTransform);
			go.m_Active = src.m_Active;
			go.tag = src.tag;
			go.layer = src.layer;
			go.hideFlags = src.hideFlags;
			Transform t = go.m_Transform;
			t.m_LocalPosition = st.m_LocalPosition;
			t.m_LocalRotation = st.m_LocalRotation;
			t.m_LocalScale = st.m_LocalScale;
			if (st is RectTransform) ((RectTransform)t).CopyRectFrom((RectTransform)st);
			map[src] = go;
			map[st] = t;

			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.m_GameObject = go;
				go.m_Components.Add(cc);
				EngineLoop.RegisterComponent(cc);
				cc.OnEngineCreated();
				map[c] = cc;
				pairs.Add(new KeyValuePair<Component, Component>(c, cc));
			}
			foreach (Transform child in st.m_Children)
			{
				GameObject cg = CloneObjects(child.m_GameObject, map, pairs);
				cg.m_Transform.m_Parent = t;
				t.m_Children.Add(cg.m_Transform);
			}
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			Behaviour sb = src as Behaviour;
			if (!ReferenceEquals(sb, null)) ((Behaviour)dst).m_Enabled = sb.m_Enabled;
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(FieldFlags))
				{
					// Every instance field not marked NonSerialized is copied, private ones
					// included. Unity copies only serialized fields (public or marked
					// SerializeField), so a plain private field starts at its initializer in a
					// Unity clone but carries the original's value here.
					if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value == null) return null;
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : value;
			}
			Array arr = value as Array;
			if (arr != null)
			{
				Array copy = (Array)arr.Clone();
				if (arr.Rank == 1 && !arr.GetType().GetElementType().IsValueType)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList src = (IList)value;
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in src) copy.Add(Remap(item, map));
				return copy;
			}
			UnityEventBase ev = value as UnityEventBase;
			if (ev != null) return ev.CloneEvent();
			// Any other reference, such as an instance of a Serializable class, is shared by the
			// original and the clone. Unity gives the clone its own copy of such serialized data.
			return value;
		}
	}
}
