/*
 * An empty MonoBehaviour with no fields or messages, so attaching it changes nothing.
 */
using UnityEngine;

namespace ZendaRa
{
    public class ClaimTimerHelper : MonoBehaviour
    {
    }
}
