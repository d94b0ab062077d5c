/*
 * Builds scene objects the way the editor would. Make creates a GameObject with the given
 * components under a parent and sets whether it is active. Add, Panel, Label and Many are built on
 * Make. Sprites makes loose named sprites. Fill uses reflection to give every still-null public
 * engine-typed field of a component a placeholder or an empty array, creating child objects
 * through Make. No state is shared between calls.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the editor does for a scene: makes objects and fills every unassigned art or UI field with
/// a blank placeholder named after the field.
/// </summary>
public static class Build
{
    public static GameObject Make(string name, Transform parent, bool active, params Type[] types)
    {
        // A type counts as UI only when its namespace is exactly UnityEngine.UI, such as Text or
        // Image. RectTransform itself lives in UnityEngine, so callers that want a bare rect pass
        // it explicitly, as Panel does. An empty type list gives false.
        bool is_ui = types.Any(type => type.Namespace == "UnityEngine.UI");
        // UI objects get a RectTransform in place of a plain Transform. For Label the list is
        // {Text, TextScript}, so it becomes {Text, TextScript, RectTransform}.
        GameObject game_object = new GameObject(name, is_ui ? types.Append(typeof(RectTransform)).ToArray() : types);
        // A null parent leaves the object at the scene root.
        game_object.transform.parent = parent;
        // This sets only the object's own flag. Whether it is shown also depends on every parent
        // being active.
        game_object.SetActive(active);
        return game_object;
    }

    public static T Add<T>(string name, Transform parent, bool active = true, params Type[] types) where T : Component
    {
        // T goes last, after the extra types. Add<Text>("guide_text", p) yields {Text}, then
        // {Text, RectTransform}, and returns the Text.
        return Make(name, parent, active, types.Append(typeof(T)).ToArray()).GetComponent<T>();
    }

    /// <summary>A panel that UnderlyingScript.ClosePanel closes.</summary>
    public static GameObject Panel(string name, Transform parent)
    {
        GameObject panel = Make(name, parent, false, typeof(RectTransform));
        panel.tag = "tag_panel";
        return panel;
    }

    /// <summary>A text that TextScript localizes with key.</summary>
    public static Text Label(string name, Transform parent, string key)
    {
        // TextScript sits on the same object as the Text, and its key is set after creation.
        GameObject label = Make(name, parent, true, typeof(Text), typeof(TextScript));
        label.GetComponent<TextScript>().key = key;
        return label.GetComponent<Text>();
    }

    public static T[] Many<T>(string name, int count, Transform parent) where T : Component
    {
        // Names take an index suffix, so Many<Image>("driver_select", 6, p) gives driver_select_0
        // to driver_select_5. A count of 0 gives an empty array.
        return Enumerable.Range(0, count).Select(unit_unit => Add<T>(name + "_" + unit_unit, parent)).ToArray();
    }

    public static Sprite[] Sprites(string name, int count)
    {
        // These sprites belong to no object; only their name is set. ("wheel", 2) gives wheel_0
        // and wheel_1.
        return Enumerable.Range(0, count).Select(unit_unit => new Sprite { name = name + "_" + unit_unit }).ToArray();
    }

    /// <summary>
    /// Engine-typed public fields left null get a placeholder: sprites and materials, a hidden
    /// object for a GameObject, a child with the component otherwise, an empty array.
    /// </summary>
    public static T Fill<T>(T script, Transform parent = null) where T : Component
    {
        // By default placeholders become children of the script's own object.
        parent = parent ?? script.transform;
        // Only public instance fields are touched. Properties and non-public fields keep whatever
        // they hold.
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            // A field is skipped if it is already set, so explicit wiring done earlier wins. It is
            // also skipped if its type, or its element type for arrays, has a namespace not
            // starting with UnityEngine; a null namespace counts as empty. Value types such as
            // Vector3 box to non-null, so they are always skipped.
            if (field.GetValue(script) != null || !((type.IsArray ? type.GetElementType() : type).Namespace ?? "").StartsWith("UnityEngine"))
            {
                continue;
            }
            object placeholder;
            if (type.IsArray)
            {
                // Arrays are tested first, so a GameObject[] or Sprite[] gets a zero-length array,
                // not objects.
                placeholder = Array.CreateInstance(type.GetElementType(), 0);
            }
            else if (type == typeof(Sprite) || type == typeof(PhysicsMaterial2D))
            {
                // Sprites and PhysicsMaterial2D are created bare and named after the field, with
                // no GameObject.
                placeholder = Activator.CreateInstance(type);
                ((UnityEngine.Object)placeholder).name = field.Name;
            }
            else if (type == typeof(GameObject))
            {
                // A GameObject field gets an inactive child named after the field.
                placeholder = Make(field.Name, parent, false);
            }
            else if (type == typeof(Transform) || type == typeof(RectTransform))
            {
                // A RectTransform field gets an object built with a RectTransform; a plain
                // Transform field gets an object with only its default Transform.
                placeholder = Make(field.Name, parent, true, type == typeof(RectTransform) ? new[] { type } : new Type[0]).transform;
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                // Any other component type gets an active child carrying that component.
                placeholder = Make(field.Name, parent, true, type).GetComponent(type);
            }
            else
            {
                // Engine types matching none of the cases above stay null.
                continue;
            }
            field.SetValue(script, placeholder);
        }
        // The same instance is returned so calls can chain, as in Fill(tow).
        return script;
    }
}
