using System;

/// <summary>
/// 金币包: 买一次得到的金币和对应的内购商品。
/// </summary>
[Serializable]
public class CoinData
{
    /// <summary>
    /// 金币数量
    /// </summary>
    public int coinNum;
    /// <summary>
    /// 内购商品Id, ZendaRaData.iapProductDataDictionary 的 key
    /// </summary>
    public string iapProductId;
}
