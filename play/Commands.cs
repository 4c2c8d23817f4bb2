using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The typed input: what a person does with mouse, keys and pad, and reading the screen.
///   wait S                  run S seconds of frames
///   click Type.Method [arg] call a public method of the scene's object of that type (or name)
///   press Action / release Action / axis Name value   Rewired buttons and axes
///   controller keyboard|joystick                       the last active controller
///   set path value / show path                         a value reached from a scene object
/// </summary>
public class Commands
{
    readonly TextWriter output;

    public Commands(TextWriter output)
    {
        this.output = output;
    }

    public void Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return;
        string[] parts = line.Split(new[] { ' ' }, 2);
        string rest = parts.Length > 1 ? parts[1].Trim() : "";
        try
        {
            switch (parts[0])
            {
                case "wait": EngineLoop.Run(Number(rest)); break;
                case "click": Click(rest); break;
                case "press": Rewired.ReInput.SetButton(rest, true); EngineLoop.SetLegacyButton(rest, true); break;
                case "release": Rewired.ReInput.SetButton(rest, false); EngineLoop.SetLegacyButton(rest, false); break;
                case "axis": string[] a = rest.Split(' '); Rewired.ReInput.SetAxis(a[0], Number(a[1])); break;
                case "controller": Rewired.ReInput.SetLastActiveController(rest == "joystick" ? Rewired.ControllerType.Joystick : Rewired.ControllerType.Keyboard); break;
                case "set": Set(rest); break;
                case "show": output.WriteLine(rest + " = " + Text(Walk(rest.Split('.')))); break;
                default: output.WriteLine("unknown command: " + parts[0]); break;
            }
        }
        catch (Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            output.WriteLine("Error: " + (Environment.GetEnvironmentVariable("PLAY_TRACE") != null ? e.ToString() : e.Message));
        }
    }

    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    void Click(string rest)
    {
        string[] parts = rest.Split(new[] { ' ' }, 2);
        string target = parts[0];
        string arg = parts.Length > 1 ? parts[1] : null;
        int dot = target.LastIndexOf('.');
        object on = Walk(target.Substring(0, dot).Split('.'));
        string name = target.Substring(dot + 1);
        MethodInfo m = on.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .Where(x => x.Name == name && x.GetParameters().Length == (arg == null ? 0 : 1)).FirstOrDefault();
        if (m == null) throw new Exception("no public method " + name + (arg == null ? "()" : "(arg)") + " on " + on.GetType().Name);
        object[] args = arg == null ? null : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
        m.Invoke(on, args);
    }

    void Set(string rest)
    {
        string[] parts = rest.Split(new[] { ' ' }, 2);
        string[] path = parts[0].Split('.');
        object on = Walk(path.Take(path.Length - 1).ToArray());
        string member = path[path.Length - 1];
        string value = parts.Length > 1 ? parts[1] : "";
        Type type = on as Type ?? on.GetType();
        object instance = on is Type ? null : on;
        if (on is IList list && int.TryParse(member, out int index))
        {
            list[index] = Convert(value, list[index].GetType());
            return;
        }
        PropertyInfo p = Property(type, member);
        if (p != null && p.CanWrite) { p.SetValue(instance, Convert(value, p.PropertyType)); return; }
        FieldInfo f = Field(type, member);
        if (f == null) throw new Exception("nothing called " + member + " on " + type.Name);
        f.SetValue(instance, Convert(value, f.FieldType));
    }

    /// <summary>Follows a path: a scene object (by type or name) or a static class, then fields,
    /// properties, list indices, components and children.</summary>
    static object Walk(string[] path)
    {
        object on = Root(path[0]);
        foreach (string seg in path.Skip(1))
        {
            on = Step(on, seg);
        }
        return on;
    }

    static object Root(string name)
    {
        var live = EngineLoop.Objects().Where(go => !EngineLoop.IsPrefab(go)).ToList();
        var comps = live.SelectMany(go => go.GetComponents<Component>()).Where(c => c.GetType().Name == name).ToList();
        Component comp = comps.FirstOrDefault(c => c.gameObject.activeInHierarchy) ?? comps.FirstOrDefault();
        if (comp != null) return comp;
        GameObject named = live.FirstOrDefault(go => go.name == name && go.activeInHierarchy) ?? live.FirstOrDefault(go => go.name == name);
        if (named != null) return named;
        Type t = new[] { typeof(Mother).Assembly, typeof(GameObject).Assembly }.SelectMany(x => x.GetTypes()).FirstOrDefault(x => x.Name == name);
        if (t != null) return t;
        throw new Exception("nothing in the scene called " + name);
    }

    static object Step(object on, string seg)
    {
        if (on == null) throw new Exception("null before " + seg);
        if (on is IList list && int.TryParse(seg, out int index)) return list[index];
        Type type = on as Type ?? on.GetType();
        object instance = on is Type ? null : on;
        PropertyInfo p = Property(type, seg);
        if (p != null) return p.GetValue(instance);
        FieldInfo f = Field(type, seg);
        if (f != null) return f.GetValue(instance);
        GameObject go = on as GameObject ?? (on as Component)?.gameObject;
        if (go != null)
        {
            Component c = go.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == seg);
            if (c != null) return c;
            foreach (Transform child in go.transform)
                if (child.name == seg) return child.gameObject;
        }
        throw new Exception("nothing called " + seg + " on " + type.Name);
    }

    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    static PropertyInfo Property(Type type, string name)
    {
        for (Type t = type; t != null; t = t.BaseType)
        {
            PropertyInfo p = t.GetProperty(name, Any | BindingFlags.DeclaredOnly);
            if (p != null && p.GetIndexParameters().Length == 0) return p;
        }
        return null;
    }

    static FieldInfo Field(Type type, string name)
    {
        for (Type t = type; t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, Any | BindingFlags.DeclaredOnly);
            if (f != null) return f;
        }
        return null;
    }

    static object Convert(string s, Type type)
    {
        if (type == typeof(string)) return s;
        if (type == typeof(int)) return int.Parse(s, CultureInfo.InvariantCulture);
        if (type == typeof(float)) return Number(s);
        if (type == typeof(bool)) return bool.Parse(s);
        if (type.IsEnum) return Enum.Parse(type, s);
        if (type == typeof(Vector3)) { float[] v = s.Split(',').Select(Number).ToArray(); return new Vector3(v[0], v[1], v[2]); }
        if (typeof(BaseEventData).IsAssignableFrom(type))
        {
            if (Enum.TryParse(s, out MoveDirection dir)) return new AxisEventData(EventSystem.current) { moveDir = dir };
            return new PointerEventData(EventSystem.current) { pointerEnter = (GameObject)Convert(s, typeof(GameObject)) };
        }
        object found = Root(s);
        if (type.IsInstanceOfType(found)) return found;
        GameObject go = found as GameObject ?? (found as Component)?.gameObject;
        if (go != null && type == typeof(GameObject)) return go;
        if (go != null && go.GetComponent(type) != null) return go.GetComponent(type);
        throw new Exception(s + " is not a " + type.Name);
    }

    /// <summary>How a value prints: objects by name, lists element by element, numbers plainly.</summary>
    public static string Text(object v)
    {
        if (v == null) return "null";
        if (v is UnityEngine.Object uo) return uo == null ? "null (destroyed)" : uo.name;
        if (v is string s) return s;
        if (v is float f) return f.ToString("0.###", CultureInfo.InvariantCulture);
        if (v is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(Text)) + "]";
        return System.Convert.ToString(v, CultureInfo.InvariantCulture);
    }
}
