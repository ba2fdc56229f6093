/*
 * Base for data assets whose Init runs after ZendaRaFramework loads them.
 */
using UnityEngine;

namespace ZendaRa
{
    public class XJScriptableObject : ScriptableObject
    {
        public virtual void Init()
        {

        }
    }
}
