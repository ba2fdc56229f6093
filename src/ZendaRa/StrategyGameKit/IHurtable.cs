namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 带掉血的所有物品，接口方式
    /// </summary>
    public interface IHurtable
    {
        /// <summary>
        /// 根据伤害信息造成掉血
        /// 这个对象体系中最核心的方法，所有要触发伤害的地方在不用关心其他细节的情况下，直接调用此方法
        /// </summary>
        /// <param name="info">伤害信息</param>
        void Damage(DamageInfo info);
    }
}
