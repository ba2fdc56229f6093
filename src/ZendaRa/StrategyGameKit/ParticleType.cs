/*
 * Lists particle effects with implicit values from Blood at 0 to GuanChuan at 13, so reordering
 * members renumbers them.
 */
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 粒子特效类型枚举
    /// </summary>
    ///<remarks>这里面的枚举在整理材料的时候，按照策划制作特效的顺序设置，顺序可以打乱以便于和特效对应</remarks>
    /// <remarks>这里并没有将每个值赋值，Unity枚举会按照值递增</remarks>
    public enum ParticleType
    {
        Blood,
        Fire_arrow,
        Fire_Body,
        Ice_arrow,
        Magic,
        Spark,
        Treatment,
        Wind,
        Blood_2,
        Feibiao,
        Huoqiushu,
        BZ,//--难以整理
        Blood_4, //血滴效果，有层数
        GuanChuan //串。
    }
}
