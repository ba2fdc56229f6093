using UnityEngine;
public static class MONOExtraFunc  {

    /// <summary>
    /// Extension on Transform; the path is relative to it, and a missing child makes GetComponent
    /// throw.
    /// </summary>
    public static T findCompontInChild<T>(this Transform transform, string path) {
        return transform.Find(path).GetComponent<T>();
    } 

    /// <summary>
    /// Whether the transform's game object carries a component of type T.
    /// </summary>
    public static bool HasComponent<T>(this Transform transform) where T : Component {
        return transform.GetComponent<T>() != null;
    }
}
