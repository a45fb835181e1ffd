using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

/// <summary>
/// The game keeps state in static fields (singletons, caches, events). Each test starts as a fresh
/// process would: the first call records every static field of the game assembly, later calls put
/// the recorded values back (collections get their recorded items back).
/// </summary>
static class Statics
{
	static List<KeyValuePair<FieldInfo, object>> recorded;

	public static void Restore()
	{
		if (recorded == null) {
			recorded = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type t in typeof(UltraConnection).Assembly.GetTypes()) {
				if (t.ContainsGenericParameters)
					continue;
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral)
						recorded.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
			}
			return;
		}
		foreach (KeyValuePair<FieldInfo, object> r in recorded) {
			IList list = r.Key.GetValue(null) as IList;
			IDictionary map = r.Key.GetValue(null) as IDictionary;
			if (r.Key.IsInitOnly && list != null) {
				list.Clear();
				foreach (object item in (IList)r.Value)
					list.Add(item);
			} else if (r.Key.IsInitOnly && map != null) {
				map.Clear();
				foreach (DictionaryEntry e in (IDictionary)r.Value)
					map[e.Key] = e.Value;
			} else if (!r.Key.IsInitOnly) {
				r.Key.SetValue(null, Copy(r.Value));
			}
		}
	}

	static object Copy(object value)
	{
		if ((value is IList || value is IDictionary) && !value.GetType().IsArray && value.GetType().GetConstructor(Type.EmptyTypes) != null) {
			object copy = Activator.CreateInstance(value.GetType());
			if (value is IList)
				foreach (object item in (IList)value)
					((IList)copy).Add(item);
			else
				foreach (DictionaryEntry e in (IDictionary)value)
					((IDictionary)copy)[e.Key] = e.Value;
			return copy;
		}
		return value;
	}
}
