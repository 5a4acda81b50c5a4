// Stand-in for NGUI (outside library): PropertyBinding and PropertyReference, which copy a
// component's field or property (e.g. a controller's BetText) into another (e.g. a UILabel's text)
// each frame.
using System;
using System.Reflection;
using UnityEngine;

[Serializable]
public class PropertyReference
{
    const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    public Component target;
    public string name;

    public PropertyReference() { }

    public PropertyReference(Component target, string fieldName)
    {
        this.target = target;
        name = fieldName;
    }

    public bool isValid { get { return target != null && !string.IsNullOrEmpty(name); } }

    public object Get()
    {
        if (!isValid) return null;
        Type t = target.GetType();
        PropertyInfo p = t.GetProperty(name, Flags);
        if (p != null && p.CanRead) return p.GetValue(target, null);
        FieldInfo f = t.GetField(name, Flags);
        return f != null ? f.GetValue(target) : null;
    }

    public bool Set(object value)
    {
        if (!isValid) return false;
        Type t = target.GetType();
        PropertyInfo p = t.GetProperty(name, Flags);
        if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType), null); return true; }
        FieldInfo f = t.GetField(name, Flags);
        if (f != null) { f.SetValue(target, Convert(value, f.FieldType)); return true; }
        return false;
    }

    static object Convert(object value, Type to)
    {
        if (value == null || to.IsInstanceOfType(value)) return value;
        if (to == typeof(string)) return value.ToString();
        return System.Convert.ChangeType(value, to, System.Globalization.CultureInfo.InvariantCulture);
    }
}

/// <summary>Copies source into target at the chosen moment.</summary>
public class PropertyBinding : MonoBehaviour
{
    /// <summary>
    /// Here the binding only copies source into target, and there is no fixed-update condition;
    /// NGUI's PropertyBinding also has a direction setting (target to source, or both ways) and an
    /// OnFixedUpdate condition.
    /// </summary>
    public enum UpdateCondition { OnStart, OnUpdate, OnLateUpdate }

    public PropertyReference source = new PropertyReference();
    public PropertyReference target = new PropertyReference();
    public UpdateCondition update = UpdateCondition.OnUpdate;

    void Start()
    {
        UpdateTarget();
        if (update == UpdateCondition.OnStart) enabled = false;
    }

    void Update() { if (update == UpdateCondition.OnUpdate) UpdateTarget(); }
    void LateUpdate() { if (update == UpdateCondition.OnLateUpdate) UpdateTarget(); }

    public void UpdateTarget()
    {
        if (source.isValid && target.isValid) target.Set(source.Get());
    }
}
