// Stand-in for Easy Save 2 (ES2, ES2Writer; the namespace ES2Internal is only imported). Unlike
// the other stand-ins this one works: it saves and loads for real. Identifiers are "File.txt" for
// a whole file or "File.txt?tag=Tag" for one value in it. Each file is one JSON object (tag ->
// value) in the save folder: the environment variable GAME_SAVE_DIR, read at every call, or else
// ~/.football-game-saves. Values are written with System.Text.Json: public fields and settable
// properties, enums as their names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

public static class ES2
{
    static JsonSerializerOptions options;

    /// <summary>Host side: the folder the files are in (GAME_SAVE_DIR, or a folder in the home directory).</summary>
    public static string SaveFolder()
    {
        string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
        if (string.IsNullOrEmpty(dir))
            dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".football-game-saves");
        return dir;
    }

    public static void Save<T>(T param, string identifier)
    {
        string file, tag;
        Split(identifier, out file, out tag);
        if (tag == null) throw new ArgumentException("ES2.Save needs a tag: \"" + identifier + "\" has no ?tag=");
        var values = new Dictionary<string, JsonNode>();
        values[tag] = ToNode(param);
        Merge(file, values);
    }

    public static T Load<T>(string identifier)
    {
        string file, tag;
        Split(identifier, out file, out tag);
        if (tag == null) throw new ArgumentException("ES2.Load needs a tag: \"" + identifier + "\" has no ?tag=");
        JsonObject data = Read(file);
        if (data == null) throw new FileNotFoundException("ES2.Load: there is no save file \"" + file + "\" in " + SaveFolder());
        JsonNode node;
        if (!data.TryGetPropertyValue(tag, out node)) throw new KeyNotFoundException("ES2.Load: the save file \"" + file + "\" has no tag \"" + tag + "\"");
        return node == null ? default(T) : node.Deserialize<T>(Options);
    }

    /// <summary>Whether the file exists, or (with ?tag=) whether the file holds that tag.</summary>
    public static bool Exists(string identifier)
    {
        string file, tag;
        Split(identifier, out file, out tag);
        JsonObject data = Read(file);
        if (data == null) return false;
        return tag == null || data.ContainsKey(tag);
    }

    /// <summary>Deletes the whole file, or (with ?tag=) only that tag from it.</summary>
    public static void Delete(string identifier)
    {
        string file, tag;
        Split(identifier, out file, out tag);
        string path = PathOf(file);
        if (tag == null)
        {
            if (File.Exists(path)) File.Delete(path);
            return;
        }
        JsonObject data = Read(file);
        if (data == null || !data.Remove(tag)) return;
        File.WriteAllText(path, data.ToJsonString(Options));
    }

    internal static JsonNode ToNode<T>(T value)
    {
        Type type = value == null ? typeof(T) : value.GetType();
        return JsonSerializer.SerializeToNode(value, type, Options);
    }

    /// <summary>Writes these tags into the file, keeping its other tags; makes the folder and file if needed.</summary>
    internal static void Merge(string file, Dictionary<string, JsonNode> values)
    {
        JsonObject data = Read(file) ?? new JsonObject();
        foreach (var pair in values) data[pair.Key] = pair.Value;
        Directory.CreateDirectory(SaveFolder());
        File.WriteAllText(PathOf(file), data.ToJsonString(Options));
    }

    internal static void Split(string identifier, out string file, out string tag)
    {
        if (string.IsNullOrEmpty(identifier)) throw new ArgumentException("ES2: empty identifier");
        int q = identifier.IndexOf('?');
        file = q < 0 ? identifier : identifier.Substring(0, q);
        tag = null;
        if (q < 0) return;
        foreach (string part in identifier.Substring(q + 1).Split('&'))
            if (part.StartsWith("tag=")) tag = part.Substring(4);
    }

    static string PathOf(string file) { return Path.Combine(SaveFolder(), file); }

    static JsonObject Read(string file)
    {
        string path = PathOf(file);
        if (!File.Exists(path)) return null;
        JsonNode node = JsonNode.Parse(File.ReadAllText(path));
        if (!(node is JsonObject)) throw new InvalidDataException("ES2: the save file " + path + " is not a JSON object");
        return (JsonObject)node;
    }

    static JsonSerializerOptions Options
    {
        get
        {
            if (options != null) return options;
            var resolver = new DefaultJsonTypeInfoResolver();
            resolver.Modifiers.Add(DropGetOnlyProperties);
            var o = new JsonSerializerOptions
            {
                IncludeFields = true,
                WriteIndented = true,
                NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
                TypeInfoResolver = resolver
            };
            o.Converters.Add(new JsonStringEnumConverter());
            options = o;
            return options;
        }
    }

    /// <summary>Keeps fields and properties with a setter, so computed properties such as
    /// Vector3.normalized are not written (they would recurse for ever).</summary>
    static void DropGetOnlyProperties(JsonTypeInfo info)
    {
        if (info.Kind != JsonTypeInfoKind.Object) return;
        for (int i = info.Properties.Count - 1; i >= 0; i--)
            if (info.Properties[i].Set == null) info.Properties.RemoveAt(i);
    }
}

/// <summary>Collects tags and writes them into one file together on Save().</summary>
public class ES2Writer : IDisposable
{
    readonly string file;
    readonly Dictionary<string, JsonNode> values = new Dictionary<string, JsonNode>();

    ES2Writer(string file) { this.file = file; }

    /// <summary>A writer for the file part of the identifier.</summary>
    public static ES2Writer Create(string identifier)
    {
        string file, tag;
        ES2.Split(identifier, out file, out tag);
        return new ES2Writer(file);
    }

    public void Write<T>(T param, string tag) { values[tag] = ES2.ToNode(param); }

    /// <summary>Merges the written tags into the file, keeping the file's other tags.</summary>
    public void Save()
    {
        ES2.Merge(file, values);
        values.Clear();
    }

    /// <summary>Tags written but not saved are dropped.</summary>
    public void Dispose() { values.Clear(); }
}

namespace ES2Internal
{
    /// <summary>Placeholder: the scripts only import this namespace and use nothing from it.</summary>
    public static class ES2InternalPlaceholder { }
}
