/*
 * An empty serializable class with no fields, so it carries no data.
 */
using System;

namespace ZendaRa
{
    [Serializable]
    public class ClaimTimerObject
    {
    }
}
