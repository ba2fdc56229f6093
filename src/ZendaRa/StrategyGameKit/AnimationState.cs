using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    
    public enum AnimationState
    {
         /// <summary>
         /// NONE = 0 is the default; groups start at fixed tens so each block's members get fixed
         /// values. This enum shares its name with Spine.AnimationState.
         /// </summary>
         NONE,

        /// <summary>  进入战场时跑动 </summary>
        enter_stage =10,
        enter_stage_bow,
        enter_stage_gun0,
        enter_stage_gun1,
        enter_stage_gun2,
        enter_stage_gun3,

        /// <summary>  站立战斗 </summary>
        idle0 =20,
        idle0_stone,
        idle0_sickle,
        idle0_axe,
        idle0_bow,
        idle0_spear,
        idle0_gun0,
        idle0_gun1,
        idle0_gun2,
        /// <summary>
        /// idle0_gun3 is 29, the last slot before walkback = 30; a further entry here would also be
        /// 30.
        /// </summary>
        idle0_gun3,

        /// <summary>  回退动作 </summary>
        walkback = 30,
        walkback_bow,
        walkback_stone,
        walkback_sickle,
        walkback_axe,
        walkback_spear,
        walkback_gun0,
        walkback_gun1,
        walkback_gun2,
        /// <summary>
        /// walkback_gun3 is 39, the last slot before attack_prepare = 40.
        /// </summary>
        walkback_gun3,
        
        /// <summary>  预备攻击 </summary>
        attack_prepare =40,
        attack_prepare_bow,
        attack_prepare_stone,
        attack_prepare_sickle,
        attack_prepare_axe,
        attack_prepare_spear,
        /// <summary>
        /// attack_prepare_projectile is 46; a further member here would take 47 and duplicate
        /// animation.
        /// </summary>
        attack_prepare_projectile,
        
        /// <summary>  动画id </summary>
        animation=47,

        //弓远程预备攻击(面对镜头左侧)
        bow_preAttack_L =48,

        //0度角正面攻击（弓箭）：
        attacking_bow0 =50,
        
        
        /// <summary> 怪物动画 </summary>
        opponent_idle = 80,
        opponent_run,
        opponent_walk,
        opponent_shenti_shouji,
        opponent_tou_shouji,
        opponent_eat,
        opponent_eat_cycle,
        opponent_skill_ready,
        opponent_skill,
        /// <summary>
        /// The monster block runs 80 to 89 and ends just before bow_idle = 90.
        /// </summary>
        opponent_skill_stun,

        /// <summary> 弓箭站立 </summary>
        bow_idle = 90, 
        /// <summary> 弓箭进入攻击准备动作 </summary>
        bow_preAttack,   
        /// <summary> 弓箭下弯动作 </summary>
        bow_down,        
        /// <summary> 弓箭发射 </summary>
        bow_fire,        

        /// <summary>
        /// End continues from bow_fire = 93, so End is 94 and prepareAttack_60 is 99.
        /// </summary>
        End,
        /// <summary>
        /// Idle (95) differs from IDLE (200) only in letter case; they are separate values.
        /// </summary>
        Idle,
        prepareAttack_0,
        prepareAttack_22,
        prepareAttack_45,
        prepareAttack_60,
        /// <summary>
        /// Explicit 101 leaves 100 unused; Attack_22 through Attacking_Start_60 take 102 to 105.
        /// </summary>
        Attack_0=101,
        Attack_22,
        Attacking_Start_45,
        Attacking_Start_22,
        Attacking_Start_60,
        
        
        #region 玩家英雄状态

        /// <summary> 静止  </summary>
        IDLE =200,
        /// <summary> 行走  </summary>
        WALK,
        
        /// <summary> 持续时间5秒以内的跳跃  </summary>
        JUMP,

        /// <summary> 上升  </summary>
        BLASTUP,
        
        /// <summary> 受伤  </summary>
        DAMAGE,

        #endregion
    }
}
