using UnityEngine;
using System.Linq;

/// <summary>
/// Looks objects up by name, inactive ones too, as the scripts need them before panels are shown.
/// </summary>
public static class Helpers
{
    public static GameObject Find(string _name)
    {
        return FindAll(_name).FirstOrDefault();
    }

    /// <summary>
    /// typeof(GameObject) gives the object itself; any other type gives its component of that type.
    /// </summary>
    public static Object Find(string _name, System.Type _type)
    {
        GameObject go = Find(_name);
        if (!go)
        {
            return null;
        }
        return _type == typeof(GameObject) ? go : (Object)go.GetComponent(_type);
    }

    public static GameObject[] FindAll(string _name)
    {
        return Resources.FindObjectsOfTypeAll<GameObject>().Where(go => go.name == _name).ToArray();
    }
}
