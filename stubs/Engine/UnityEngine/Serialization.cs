// Stand-in for the engine: Unity's rules for which fields are serialized (used by Instantiate, JsonUtility, reference filling).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialization
    {
        internal static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsStatic || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral) return false;
            // A field marked only with [SerializeReference], or one holding an abstract or
            // interface type, counts as not serialized here, whereas Unity serializes such fields.
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return IsSerializableType(f.FieldType);
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsElementType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsElementType(t.GetGenericArguments()[0]);
            return IsSerializableClass(t);
        }
        static bool IsElementType(Type t)
        {
            if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return false;
            return IsSerializableType(t);
        }

        internal static bool IsSerializableClass(Type t)
        {
            if (t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t) || t.IsPointer) return false;
            if (t.IsGenericTypeDefinition) return false;
            if (!(t.IsClass || t.IsValueType)) return false;
            if (t.Namespace != null && (t.Namespace == "System" || t.Namespace.StartsWith("System."))) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) || t.GetCustomAttribute<SerializeField>() != null || (t.IsValueType && t.Assembly == typeof(Object).Assembly);
        }
    }
}
