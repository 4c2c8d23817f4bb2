using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// What the scene builders share: objects, UI controls, and Fill, which sets the fields a scene
/// would have set in the editor and the builder left unset.
/// </summary>
public static class Kit
{
    public static GameObject Obj(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static GameObject Ui(string name, Transform parent = null)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        bool ui = typeof(Graphic).IsAssignableFrom(typeof(T)) || typeof(Selectable).IsAssignableFrom(typeof(T)) || typeof(CanvasGroup) == typeof(T);
        return Plain((ui ? Ui(name, parent) : Obj(name, parent)).AddComponent<T>());
    }

    /// <summary>As the editor gives a new script: lists, arrays, strings and serializable classes
    /// are never null.</summary>
    public static T Plain<T>(T c) where T : Component
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.GetValue(c) != null || f.IsInitOnly || typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)) continue;
            object made = Make(f.FieldType, f.Name, c);
            if (made != null) f.SetValue(c, made);
        }
        return c;
    }

    /// <summary>The EventSystem every scene has.</summary>
    public static EventSystem Events()
    {
        GameObject go = Obj("EventSystem");
        go.AddComponent<StandaloneInputModule>();
        return go.AddComponent<EventSystem>();
    }

    public static Button Button(string name, Transform parent, Action onClick)
    {
        Button b = Add<Button>(name, parent);
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>A menu group, shown or hidden, whose FirstSelectedButton is its first control.</summary>
    public static CanvasGroup Group(string name, Transform parent, bool shown)
    {
        CanvasGroup g = Add<CanvasGroup>(name, parent);
        g.alpha = shown ? 1 : 0;
        g.interactable = shown;
        g.blocksRaycasts = shown;
        g.gameObject.AddComponent<FirstSelectedButton>();
        return g;
    }

    /// <summary>Controls linked top to bottom, the last back to the first, and the group's first selection.</summary>
    public static void Column(CanvasGroup group, params Selectable[] items)
    {
        for (int i = 0; i < items.Length; i++)
        {
            Navigation nav = items[i].navigation;
            nav.mode = Navigation.Mode.Explicit;
            nav.selectOnUp = items[(i + items.Length - 1) % items.Length];
            nav.selectOnDown = items[(i + 1) % items.Length];
            items[i].navigation = nav;
        }
        if (group != null) group.GetComponent<FirstSelectedButton>().FirstSelected = items[0].gameObject;
    }

    public static Slider Slider(string name, Transform parent, float min, float max, float value, bool whole = false)
    {
        Slider s = Add<Slider>(name, parent);
        s.wholeNumbers = whole;
        s.maxValue = max;
        s.minValue = min;
        s.value = value;
        return s;
    }

    /// <summary>A slider that submit captures and the pad's left and right step, through ControllerSliderSupport.</summary>
    public static Slider PadSlider(string name, Transform parent, float min, float max, float value, bool whole = false)
    {
        Slider s = Slider(name, parent, min, max, value, whole);
        ControllerSliderSupport pad = s.gameObject.AddComponent<ControllerSliderSupport>();
        pad.slider = s;
        pad.ShouldCapture = true;
        pad.changeCapturedHighlightColor = true;
        return s;
    }

    static readonly Dictionary<Type, Type> concrete = new Dictionary<Type, Type>
    {
        { typeof(Collider), typeof(BoxCollider) },
        { typeof(Renderer), typeof(MeshRenderer) },
        { typeof(Graphic), typeof(Image) },
        { typeof(MaskableGraphic), typeof(Image) },
        { typeof(Selectable), typeof(Button) },
        { typeof(TMPro.TMP_Text), typeof(TMPro.TextMeshProUGUI) },
        { typeof(tk2dBaseSprite), typeof(tk2dSprite) },
        { typeof(BaseInputModule), typeof(StandaloneInputModule) },
    };

    static readonly string[] sharedNamespaces = { "Com.LuisPedroFonseca.ProCamera2D", "Colorful", "UnityStandardAssets.ImageEffects", "Rewired.UI.ControlMapper", "Fungus" };

    /// <summary>
    /// Sets every unset public field of the scene's scripts: a script field to the one object of
    /// that type in the same hierarchy, else in the scene; a camera-level effect to the scene's
    /// one; a UI element, sprite, sound or plain object to a fresh child of its own; lists empty,
    /// strings empty, serializable classes new.
    /// </summary>
    public static void Fill()
    {
        List<GameObject> all = EngineLoop.Objects();
        foreach (GameObject go in all)
            foreach (Component c in go.GetComponents<Component>())
                if (c.GetType().Assembly == typeof(Mother).Assembly && !state.Contains(c.GetType())) FillFields(c);
    }

    // Scripts whose object fields are state they keep, null until they set them, not scene references.
    static readonly Type[] state = { typeof(FirstSelectedButton), typeof(ControllerDeselectBugFixHack) };

    static void FillFields(Component c)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
            object v = f.GetValue(c);
            if (v is UnityEngine.Object uo ? uo != null : v != null) continue;
            object made = Make(f.FieldType, f.Name, c);
            if (made != null) f.SetValue(c, made);
        }
    }

    static object Make(Type type, string name, Component owner)
    {
        if (type == typeof(string)) return "";
        if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
        if (typeof(IList).IsAssignableFrom(type) && type.IsGenericType) return Activator.CreateInstance(type);
        if (type == typeof(GameObject)) return Child(owner, name).gameObject;
        if (typeof(Component).IsAssignableFrom(type) && name.StartsWith("our") && owner.GetComponent(type) != null)
        {
            // "our" fields name the object's own parts: its transform, rigidbody or collider.
            return owner.GetComponent(type);
        }
        if (type == typeof(Transform)) return Child(owner, name);
        if (type == typeof(RectTransform)) return Ui(name, owner.transform).transform;
        if (typeof(Component).IsAssignableFrom(type))
        {
            if (type.Assembly == typeof(Mother).Assembly) return Script(type, owner);
            if (type.Namespace != null && sharedNamespaces.Contains(type.Namespace) || type == typeof(Camera))
            {
                Component shared = Script(type, owner);
                if (shared != null) return shared;
            }
            Type make = concrete.TryGetValue(type, out Type t) ? t : type;
            if (make.IsAbstract) return null;
            bool ui = typeof(Graphic).IsAssignableFrom(make) || typeof(Selectable).IsAssignableFrom(make) || make == typeof(CanvasGroup);
            GameObject go = ui ? Ui(name, owner.transform) : Child(owner, name).gameObject;
            return go.AddComponent(make);
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(type)) return type.IsAbstract ? null : Activator.CreateInstance(type);
        if (type.IsClass && type.IsDefined(typeof(SerializableAttribute)) && type.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(type);
        return null;
    }

    static Transform Child(Component owner, string name)
    {
        return (owner.transform is RectTransform ? Ui(name, owner.transform) : Obj(name, owner.transform)).transform;
    }

    /// <summary>The one object of this type in the owner's own hierarchy, else the one in the scene
    /// (this scene's before one kept from an earlier scene).</summary>
    public static Component Script(Type type, Component owner)
    {
        Transform root = owner.transform;
        while (root.parent != null) root = root.parent;
        Component[] own = root.GetComponentsInChildren<Component>(true).Where(type.IsInstanceOfType).ToArray();
        if (own.Length == 1) return own[0];
        if (EngineLoop.IsPrefab(owner.gameObject)) return null;
        Component[] found = EngineLoop.Objects().Where(go => !EngineLoop.IsPrefab(go))
            .SelectMany(go => go.GetComponents<Component>()).Where(type.IsInstanceOfType).ToArray();
        Component[] fresh = found.Where(x => !EngineLoop.IsKept(x.gameObject)).ToArray();
        if (fresh.Length == 1) return fresh[0];
        return fresh.Length == 0 && found.Length == 1 ? found[0] : null;
    }
}
