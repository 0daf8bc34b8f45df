// Stand-in for Easy Save 3 (ES3): typed keys kept in one JSON save file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class ES3
{
    public const string DefaultFilePath = "SaveFile.es3";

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
        ObjectCreationHandling = ObjectCreationHandling.Replace,
    });

    public static void Save<T>(string key, T value, string filePath = DefaultFilePath)
    {
        var root = ReadFile(filePath);
        // Only the value's plain JSON is stored under the key; Easy Save itself stores each key as
        // an object that holds a type entry beside the value, so its save files and this stub's do
        // not share a layout.
        root[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value, Serializer);
        WriteFile(filePath, root);
    }

    // Returns defaultValue when the file or the key is missing.
    public static T Load<T>(string key, T defaultValue)
    {
        JToken token;
        if (!ReadFile(DefaultFilePath).TryGetValue(key, out token)) return defaultValue;
        return token.ToObject<T>(Serializer);
    }

    public static bool KeyExists(string key)
    {
        return ReadFile(DefaultFilePath).ContainsKey(key);
    }

    public static void DeleteKey(string key)
    {
        var root = ReadFile(DefaultFilePath);
        if (root.Remove(key)) WriteFile(DefaultFilePath, root);
    }

    public static void DeleteFile()
    {
        var path = FullPath(DefaultFilePath);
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
