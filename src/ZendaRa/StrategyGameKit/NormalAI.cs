/*
 * An AI subtype that adds no behaviour of its own.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class NormalAI : AI
    {
        
    }
}
