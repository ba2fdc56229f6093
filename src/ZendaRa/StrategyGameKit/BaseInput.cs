/*
 * An empty MonoBehaviour with no fields or messages.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class BaseInput : MonoBehaviour
    {
    }
}
