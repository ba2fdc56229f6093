using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Empty Unity callbacks; any behaviour is inherited from AI.
    /// </summary>
    public class BossAI : AI
    {
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
