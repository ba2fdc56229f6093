/*
 * Tags a pooled component with its pool name and pooled flag; InitOnce is an overridable hook.
 */
using UnityEngine;

namespace ZendaRa
{
    [AddComponentMenu("")]
    [DisallowMultipleComponent]
    public class PoolObject : MonoBehaviour
    {
        [HideInInspector]
        public string poolName;
        [HideInInspector]
        public bool isPooled;

        public virtual void InitOnce() { }
    }
}
