/*
 * Timed effect component. Init stores the data and the target, then schedules removal of this
 * component after buffData.duration seconds. Update calls DoBuff on its first run, because
 * intervalTimer starts at 0, and again each time the timer counts down past buffData.interval.
 */
using UnityEngine;
using System.Collections;

namespace ZendaRa.StrategyGameKit
{
    public class Buff : MonoBehaviour
    {
        protected float intervalTimer;
        protected BuffData buffData;
        protected Character character;
        
        public virtual void Init(BuffData buffData, Character character)
        {
            this.buffData = buffData;
            this.character = character;
            StartCoroutine(Remove(buffData.duration));
        }

        void Update()
        {
            if(intervalTimer <= 0)
            {
                DoBuff();
                intervalTimer = buffData.interval;
            }else
            {
                intervalTimer -= Time.deltaTime;
            }
        }

        IEnumerator Remove(float duration)
        {
            yield return new WaitForSeconds(duration);
            Destroy(this);
        }

        protected virtual void DoBuff()
        {

        }

    }
}
