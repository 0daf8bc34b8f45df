// Stand-in for Easy Save 3 (ES3): typed keys kept in one JSON save file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine;

public static class ES3
{
    public const string DefaultFilePath = "SaveFile.es3";

    // Engine types (Vector3, Quaternion, Color, ...) are written as their public fields only,
    // so computed properties such as normalized or magnitude are never followed.
    class FieldsOnlyForEngineTypes : DefaultContractResolver
    {
        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            if (type.Namespace == null || !type.Namespace.StartsWith("UnityEngine"))
                return base.CreateProperties(type, memberSerialization);

            return type.GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Select(f =>
                {
                    var p = CreateProperty(f, memberSerialization);
                    p.Readable = true;
                    p.Writable = true;
                    p.Ignored = false;
                    return p;
                })
                .ToList();
        }
    }

    // A dictionary whose key is not a plain value (e.g. a struct) is kept as a list of key/value
    // pairs, since JSON object names are strings only.
    class StructKeyDictionaries : JsonConverter
    {
        static Type[] KeyValue(Type t)
        {
            var d = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>) ? t.GetGenericArguments() : null;
            return d != null && !d[0].IsPrimitive && !d[0].IsEnum && d[0] != typeof(string) ? d : null;
        }

        public override bool CanConvert(Type objectType) { return KeyValue(objectType) != null; }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var pairs = new JArray();
            foreach (System.Collections.DictionaryEntry e in (System.Collections.IDictionary)value)
                pairs.Add(new JObject { ["Key"] = JToken.FromObject(e.Key, serializer), ["Value"] = e.Value == null ? JValue.CreateNull() : JToken.FromObject(e.Value, serializer) });
            pairs.WriteTo(writer);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null) return null;
            var kv = KeyValue(objectType);
            var dict = (System.Collections.IDictionary)Activator.CreateInstance(objectType);
            foreach (var pair in JArray.Load(reader))
                dict[pair["Key"].ToObject(kv[0], serializer)] = pair["Value"].ToObject(kv[1], serializer);
            return dict;
        }
    }

    static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings
    {
        Converters = { new StructKeyDictionaries() },
        ContractResolver = new FieldsOnlyForEngineTypes(),
        TypeNameHandling = TypeNameHandling.None,
        ObjectCreationHandling = ObjectCreationHandling.Replace,
        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
    });

    public static void Save<T>(string key, T value, string filePath = DefaultFilePath)
    {
        var root = ReadFile(filePath);
        root[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value, Serializer);
        WriteFile(filePath, root);
    }

    // Returns defaultValue when the file or the key is missing.
    public static T Load<T>(string key, T defaultValue)
    {
        return Load(key, DefaultFilePath, defaultValue);
    }

    public static T Load<T>(string key, string filePath, T defaultValue)
    {
        JToken token;
        if (!ReadFile(filePath).TryGetValue(key, out token)) return defaultValue;
        return token.ToObject<T>(Serializer);
    }

    public static bool KeyExists(string key, string filePath = DefaultFilePath)
    {
        return ReadFile(filePath).ContainsKey(key);
    }

    public static void DeleteKey(string key, string filePath = DefaultFilePath)
    {
        var root = ReadFile(filePath);
        if (root.Remove(key)) WriteFile(filePath, root);
    }

    public static void DeleteFile(string filePath = DefaultFilePath)
    {
        var path = FullPath(filePath);
        if (File.Exists(path)) File.Delete(path);
    }

    // No cache: the file is read on every call, so a new persistentDataPath is picked up at once.
    static string FullPath(string filePath)
    {
        return Path.IsPathRooted(filePath) ? filePath : Path.Combine(Application.persistentDataPath, filePath);
    }

    static JObject ReadFile(string filePath)
    {
        var path = FullPath(filePath);
        if (!File.Exists(path)) return new JObject();
        var text = File.ReadAllText(path);
        return string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text);
    }

    static void WriteFile(string filePath, JObject root)
    {
        var path = FullPath(filePath);
        var dir = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
        File.WriteAllText(path, root.ToString(Formatting.Indented));
    }
}
