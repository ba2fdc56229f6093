/*
 * A serializable class with no fields whose Init does nothing.
 */
using System;

namespace ZendaRa
{
    [Serializable]
    public class FontConfig
    {
        public void Init()
        {
        }
    }
}
