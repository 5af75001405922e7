// Stand-in for the Unity engine (UnityEngine message dispatch): finds Awake/Update/... and SendMessage targets by reflection, private included. Not the real engine.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string), MethodInfo[]> s_Cache = new Dictionary<(Type, string), MethodInfo[]>();

		// Every method of that name declared on the type or its bases below MonoBehaviour (most derived first).
		internal static MethodInfo[] Find(Type type, string name)
		{
			MethodInfo[] found;
			if (s_Cache.TryGetValue((type, name), out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Flags))
				{
					if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1) continue;
					// an override is already represented by the most derived declaration
					bool hidden = false;
					foreach (MethodInfo seen in list)
						if (seen.GetParameters().Length == m.GetParameters().Length && seen.GetBaseDefinition() == m.GetBaseDefinition()) hidden = true;
					if (!hidden) list.Add(m);
				}
			}
			found = list.ToArray();
			s_Cache[(type, name)] = found;
			return found;
		}

		static MethodInfo Pick(MethodInfo[] methods, int paramCount)
		{
			foreach (MethodInfo m in methods)
				if (m.GetParameters().Length == paramCount) return m;
			return null;
		}

		// Lifecycle message with no argument (Awake, Start, Update, ...). Returns what the method returned.
		internal static object Send(MonoBehaviour target, string message)
		{
			MethodInfo m = Pick(Find(target.GetType(), message), 0);
			if (m == null) return null;
			return Invoke(target, m, null);
		}

		// Lifecycle message with one argument (OnApplicationFocus(bool), OnApplicationPause(bool)); falls back to no argument.
		internal static void Send(MonoBehaviour target, string message, object arg)
		{
			MethodInfo[] methods = Find(target.GetType(), message);
			MethodInfo m = Pick(methods, 1);
			if (m != null) { Invoke(target, m, new object[] { arg }); return; }
			m = Pick(methods, 0);
			if (m != null) Invoke(target, m, null);
		}

		internal static bool HasMessage(Type type, string message)
		{
			return Find(type, message).Length > 0;
		}

		// SendMessage: every MonoBehaviour of the object that has the method. Returns true if one was found.
		internal static bool SendTo(GameObject go, string methodName, object value, bool hasValue)
		{
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (ReferenceEquals(mb, null) || mb.m_Destroyed) continue;
				if (Find(mb.GetType(), methodName).Length == 0) continue;
				received = true;
				CallByName(mb, methodName, value, hasValue);
			}
			return received;
		}

		// Calls methodName on target with 0 or 1 argument, as SendMessage/Invoke do.
		internal static object CallByName(MonoBehaviour target, string methodName, object value, bool hasValue)
		{
			MethodInfo[] methods = Find(target.GetType(), methodName);
			MethodInfo one = Pick(methods, 1);
			MethodInfo none = Pick(methods, 0);
			if (hasValue && one != null)
			{
				object arg;
				if (TryConvert(value, one.GetParameters()[0].ParameterType, out arg))
					return Invoke(target, one, new object[] { arg });
				if (none == null)
				{
					Debug.LogError("Failed to call function " + methodName + " of class " + target.GetType().Name + ": the argument " + value + " does not fit parameter type " + one.GetParameters()[0].ParameterType.Name);
					return null;
				}
			}
			if (none != null) return Invoke(target, none, null);
			if (one != null)
			{
				ParameterInfo p = one.GetParameters()[0];
				if (p.HasDefaultValue) return Invoke(target, one, new object[] { p.DefaultValue });
				Debug.LogError("Failed to call function " + methodName + " of class " + target.GetType().Name + "\nCalling function " + methodName + " with no parameters but the function requires 1.");
				return null;
			}
			Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + methodName + " couldn't be called.");
			return null;
		}

		static bool TryConvert(object value, Type type, out object result)
		{
			result = value;
			if (value == null) return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
			if (type.IsInstanceOfType(value)) return true;
			try
			{
				// a string argument (as typed to the host) converted to the parameter's simple type
				if (type.IsEnum && value is string) { result = Enum.Parse(type, (string)value, true); return true; }
				if (value is IConvertible && (type.IsPrimitive || type == typeof(string) || type == typeof(decimal)))
				{
					result = Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
					return true;
				}
			}
			catch (Exception) { }
			return false;
		}

		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				EngineLoop.ReportException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				EngineLoop.ReportException(e);
			}
			return null;
		}
	}
}
