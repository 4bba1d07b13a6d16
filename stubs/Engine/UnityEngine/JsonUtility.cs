// Stand-in for the engine (UnityEngine.JsonUtility): public and [SerializeField] fields of [Serializable] classes,
// arrays, lists, nested classes, enums as numbers; unknown keys are ignored, missing keys keep their initial values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        const int MaxDepth = 10;
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fs)) return fs;
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType) chain.Insert(0, t);
            fs = chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(Serialization.IsSerializedField).ToArray();
            fieldCache[type] = fs;
            return fs;
        }

        // ---- writing ----
        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            using (var ms = new MemoryStream())
            {
                using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint, IndentSize = 4, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                    WriteObject(w, obj, 0);
                return System.Text.Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        static void WriteObject(Utf8JsonWriter w, object obj, int depth)
        {
            w.WriteStartObject();
            if (depth <= MaxDepth)
                foreach (var f in Fields(obj.GetType()))
                {
                    w.WritePropertyName(f.Name);
                    WriteValue(w, f.GetValue(obj), f.FieldType, depth + 1);
                }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, object v, Type t, int depth)
        {
            if (t == typeof(string)) { w.WriteStringValue((string)v ?? ""); return; }
            if (t == typeof(bool)) { w.WriteBooleanValue((bool)v); return; }
            if (t.IsEnum) { w.WriteNumberValue(System.Convert.ToInt64(v)); return; }
            if (t == typeof(float)) { w.WriteNumberValue((float)v); return; }
            if (t == typeof(double)) { w.WriteNumberValue((double)v); return; }
            if (t == typeof(char)) { w.WriteNumberValue((char)v); return; }
            if (t == typeof(ulong)) { w.WriteNumberValue((ulong)v); return; }
            if (t.IsPrimitive) { w.WriteNumberValue(System.Convert.ToInt64(v)); return; }
            if (typeof(Object).IsAssignableFrom(t))
            {
                w.WriteStartObject();
                w.WriteNumber("instanceID", v is Object o && o != null ? o.GetInstanceID() : 0);
                w.WriteEndObject();
                return;
            }
            if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                w.WriteStartArray();
                if (v != null) foreach (var e in (IEnumerable)v) WriteValue(w, e, et, depth + 1);
                w.WriteEndArray();
                return;
            }
            if (v == null && !t.IsAbstract && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                v = Activator.CreateInstance(t, true);
            if (v == null) { w.WriteStartObject(); w.WriteEndObject(); return; }
            WriteObject(w, v, depth);
        }

        // ---- reading ----
        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return type.IsValueType ? Activator.CreateInstance(type) : null;
            using (var doc = Parse(json))
            {
                // The type is created with Activator.CreateInstance whatever it is, unlike Unity,
                // which throws an ArgumentException for MonoBehaviour and ScriptableObject types
                // and asks for FromJsonOverwrite instead.
                var obj = Activator.CreateInstance(type, true);
                ReadInto(obj, doc.RootElement, 0);
                return obj;
            }
        }

        static JsonDocument Parse(string json)
        {
            var doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            if (doc.RootElement.ValueKind != JsonValueKind.Object)
            {
                doc.Dispose();
                throw new ArgumentException("JSON must represent an object type.");
            }
            return doc;
        }

        static void ReadInto(object obj, JsonElement el, int depth)
        {
            if (depth > MaxDepth) return;
            foreach (var f in Fields(obj.GetType()))
            {
                if (!el.TryGetProperty(f.Name, out var v)) continue;
                f.SetValue(obj, ReadValue(v, f.FieldType, f.GetValue(obj), depth + 1));
            }
        }

        static object ReadValue(JsonElement v, Type t, object current, int depth)
        {
            if (v.ValueKind == JsonValueKind.Null || v.ValueKind == JsonValueKind.Undefined) return current;
            try
            {
                if (t == typeof(string))
                    return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
                if (t == typeof(bool))
                {
                    if (v.ValueKind == JsonValueKind.True) return true;
                    if (v.ValueKind == JsonValueKind.False) return false;
                    if (v.ValueKind == JsonValueKind.Number) return v.GetDouble() != 0;
                    if (v.ValueKind == JsonValueKind.String) return bool.TryParse(v.GetString(), out var b) ? b : current;
                    return current;
                }
                if (t.IsEnum)
                {
                    if (v.ValueKind == JsonValueKind.Number) return Enum.ToObject(t, v.TryGetInt64(out var l) ? l : (long)v.GetDouble());
                    if (v.ValueKind == JsonValueKind.String)
                    {
                        var s = v.GetString();
                        if (long.TryParse(s, out var n)) return Enum.ToObject(t, n);
                        return Enum.TryParse(t, s, out var e) ? e : current;
                    }
                    return current;
                }
                if (t.IsPrimitive || t == typeof(decimal))
                {
                    string text = v.ValueKind == JsonValueKind.String ? v.GetString() : v.ValueKind == JsonValueKind.Number ? v.GetRawText() : null;
                    if (v.ValueKind == JsonValueKind.True) text = "1";
                    if (v.ValueKind == JsonValueKind.False) text = "0";
                    if (text == null) return current;
                    if (t == typeof(float) || t == typeof(double) || t == typeof(decimal))
                        return System.Convert.ChangeType(double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
                    if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var li)) return System.Convert.ChangeType(li, t, CultureInfo.InvariantCulture);
                    return System.Convert.ChangeType((long)double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
                }
                if (typeof(Object).IsAssignableFrom(t)) return current;
                if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                {
                    if (v.ValueKind != JsonValueKind.Array) return current;
                    var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                    var items = v.EnumerateArray().Select(e => ReadValue(e, et, DefaultOf(et), depth + 1)).ToList();
                    if (t.IsArray)
                    {
                        var a = Array.CreateInstance(et, items.Count);
                        for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                        return a;
                    }
                    var list = (IList)Activator.CreateInstance(t);
                    foreach (var x in items) list.Add(x);
                    return list;
                }
                if (Serialization.IsSerializableClass(t) || t.IsValueType)
                {
                    if (v.ValueKind != JsonValueKind.Object) return current;
                    var obj = current ?? DefaultOf(t);
                    if (obj == null) return current;
                    ReadInto(obj, v, depth);
                    return obj;
                }
            }
            catch (FormatException) { return current; }
            catch (OverflowException) { return current; }
            catch (InvalidOperationException) { return current; }
            return current;
        }

        static object DefaultOf(Type t)
        {
            if (t == typeof(string)) return "";
            if (t.IsValueType) return Activator.CreateInstance(t);
            if (t.IsAbstract || typeof(Object).IsAssignableFrom(t)) return null;
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            return Activator.CreateInstance(t, true);
        }
    }
}
