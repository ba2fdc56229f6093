/// <summary>
/// 决斗的回合阶段
/// </summary>
public enum DuelStateEnum
{
    PlayerReady,    //--玩家瞄准
    PlayShoot,      //--玩家的箭在飞
    EnemyReady,     //--敌人瞄准
    EnemyShoot,     //--敌人的箭在飞
}

/// <summary>
/// 决斗回合: 每射出一支箭 (Projectile.CreateProjectile) 和每支箭落定后各走一步,
/// 玩家瞄准 → 玩家射出 → 敌人瞄准 → 敌人射出 → 玩家瞄准 ...
/// </summary>
public class DuelState
{
    /// <summary>
    /// A new DuelState starts at PlayerReady, the enum's first value.
    /// </summary>
    public DuelStateEnum state;

    /// <summary>
    /// Each call moves one phase along the fixed four-phase cycle, so two calls from PlayerReady
    /// reach EnemyReady. A value outside the enum is left as it is.
    /// </summary>
    public void GoNext()
    {
        switch (state)
        {
            case DuelStateEnum.PlayerReady:
                state = DuelStateEnum.PlayShoot;
                break;
            case DuelStateEnum.PlayShoot:
                state = DuelStateEnum.EnemyReady;
                break;
            case DuelStateEnum.EnemyReady:
                state = DuelStateEnum.EnemyShoot;
                break;
            case DuelStateEnum.EnemyShoot:
                state = DuelStateEnum.PlayerReady;
                break;
        }
    }
}
