// Stand-in for Unity's engine (UnityEngine), which can't be had here: prefab content. Prefabs and scenes are
// not written, so a blank placeholder stands where a prefab would have been, and serialized fields are filled
// the way a prefab with blank art would fill them. Instantiate makes a deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Prefabs
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Stack<Type> filling = new Stack<Type>();
        static List<Type> allTypes;

        /// <summary>A blank placeholder prefab: an asset, never awake and never updated.</summary>
        internal static GameObject Placeholder(string name)
        {
            return new GameObject(name, true) { placeholderName = name };
        }

        /// <summary>The type that a placeholder copy adds when asked for this one.</summary>
        internal static Type ConcreteType(Type asked, string placeholderName)
        {
            if (UnityHost.prefabComponents.TryGetValue(placeholderName, out Type declared) && asked.IsAssignableFrom(declared)) return declared;
            if (!asked.IsAbstract && !asked.IsInterface) return asked;
            string key = placeholderName.EndsWith("Prefab") ? placeholderName.Substring(0, placeholderName.Length - 6) : placeholderName;
            key = key.Replace("_", "");
            return AllTypes().FirstOrDefault(t => asked.IsAssignableFrom(t) && !t.IsAbstract && t.Name.Replace("_", "") == key);
        }

        static List<Type> AllTypes()
        {
            if (allTypes == null)
                allTypes = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a =>
                {
                    try { return a.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
                }).ToList();
            return allTypes;
        }

        #region Serialized fields
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Declared))
                    if (!f.IsStatic && !f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                        && IsSerializable(f.FieldType))
                        yield return f;
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.Namespace == "UnityEngine") return t.IsValueType || t == typeof(Gradient);
            return IsSerializableClass(t) || (t.IsValueType && Serializable(t));
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && Serializable(t) && !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t) && t != typeof(string);
        }

        static bool Serializable(Type t) { return (t.Attributes & TypeAttributes.Serializable) != 0; }

        /// <summary>Engine and plug-in components, and the game's UIComponents, are filled with a child object.</summary>
        static bool IsFilledComponent(Type t)
        {
            if (!typeof(Component).IsAssignableFrom(t)) return false;
            // The plug-in stand-ins are their own assembly, "Plugins".
            if (t.Assembly == typeof(Object).Assembly || t.Assembly.GetName().Name == "Plugins") return true;
            for (Type b = t; b != null; b = b.BaseType)
                if (b.Name == "UIComponent") return true;
            return false;
        }
        #endregion

        #region Fill
        /// <summary>Fills each serialized field that is still null, as a prefab with blank art would.</summary>
        internal static void Fill(Component component)
        {
            if (!(component is MonoBehaviour)) return;
            Type type = component.GetType();
            filling.Push(type);
            try
            {
                foreach (FieldInfo f in SerializedFields(type))
                {
                    if (f.IsDefined(typeof(HideInInspector), false) || !ReferenceEquals(f.GetValue(component), null)) continue;
                    object value = FillValue(f.FieldType, f.Name, component.transform);
                    if (value != null) f.SetValue(component, value);
                }
            }
            finally { filling.Pop(); }
        }

        static object FillValue(Type t, string name, Transform parent)
        {
            if (t.IsArray)
            {
                Type element = t.GetElementType();
                if (element != typeof(GameObject) && !IsFilledComponent(element)) return null;
                Array array = Array.CreateInstance(element, 4);
                for (int i = 0; i < 4; i++) array.SetValue(FillValue(element, name + i, parent), i);
                return array;
            }
            if (t == typeof(GameObject)) return Placeholder(name);
            if (IsFilledComponent(t))
            {
                if (filling.Contains(t)) return null;
                GameObject child = new GameObject(name);
                child.transform.parent = parent;
                return t == typeof(Transform) ? child.transform : child.AddComponent(t);
            }
            // Blank assets: a render texture, a texture or a material that the inspector would set.
            if (t == typeof(Gradient) || typeof(Texture).IsAssignableFrom(t) || t == typeof(Material) || IsSerializableClass(t)) return New(t);
            return null;
        }

        static object New(Type t)
        {
            return t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);
        }
        #endregion

        #region Instantiate
        internal static Object Instantiate(Object original)
        {
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            if (source == null) throw new NotSupportedException("Instantiate of " + original);
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, null, map, true);
            foreach (KeyValuePair<object, object> pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            UnityHost.AwakeTree(copy);
            return original is Component ? (Object)map[original] : copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map, bool root)
        {
            GameObject go = new GameObject(root ? source.name + "(Clone)" : source.name) { placeholderName = source.placeholderName };
            go.SetActiveQuietly(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localEulerAngles = source.transform.localEulerAngles;
            go.transform.localScale = source.transform.localScale;
            if (parent != null) go.transform.parent = parent;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy._gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children.ToList()) CopyTree(child.gameObject, go.transform, map, false);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            IEnumerable<FieldInfo> fields = from.GetType().Assembly == typeof(Object).Assembly
                ? EngineFields(from.GetType()) : SerializedFields(from.GetType());
            foreach (FieldInfo f in fields) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static IEnumerable<FieldInfo> EngineFields(Type type)
        {
            for (Type t = type; t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Declared)) if (!f.IsStatic && !f.IsInitOnly) yield return f;
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object) return map.TryGetValue(value, out object mapped) ? mapped : value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            Type t = value.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (IsSerializableClass(t))
            {
                object copy = New(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(copy, CopyValue(f.GetValue(value), map));
                return copy;
            }
            return value;
        }
        #endregion
    }
}
