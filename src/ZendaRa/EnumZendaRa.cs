namespace ZendaRa
{
    /// <summary>
    /// 语言类型
    /// </summary>
    public enum LanguageType
    {
        /// <summary>
        /// Values follow position, EN = 0 through TK = 9; only appending keeps existing numbers
        /// unchanged.
        /// </summary>
        EN,
        CN,
        FR,
        GE, //--德语
        IT,
        RU,
        SP, //--西班牙
        PT, //--葡萄牙
        TA, //--泰安
        TK // 土耳其
    }

    /// <summary> Loading枚举 </summary>
    public enum LoadEvenetType
    {
        /// <summary>
        /// SUCCESS is explicitly 0; the error codes follow as 1 and 2.
        /// </summary>
        SUCCESS = 0,           // 加载成功
        NETWORK_TIMEOUT,      // 网络连接超时
        SERVER_ERROR,          // 服务器错误
    }

    /// <summary>
    /// 枚举-方向
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// None = 0 is the value of an unset Direction.
        /// </summary>
        None,
        Up,
        Down,
        Left,
        Right
    }
    
    /// <summary>
    /// 广告位置枚举-开始-中间-结束
    /// </summary>
    public enum AdsPosition
    {
        /// <summary>
        /// GameStart = 0 is the value of an unset AdsPosition.
        /// </summary>
        GameStart,
        GameMiddle,
        GameEnd,
    }

    /// <summary>
    /// 对象池扩充方式
    /// </summary>
    public enum PoolInflationType
    {
        /// <summary> 每次都增加固定值个对象 </summary>
        INCREMENT,
        /// <summary> 每次扩充都翻倍容量大小 </summary>
        DOUBLE
    }

    /// <summary>  </summary>
    public enum CoinCostType
    {
        Weapon,//-- 武器
        Tower,//-- 城防
        Hel,//-- 帽子
        Arrow,//-- 箭
    }

    /// <summary>   </summary>
    public enum InventoryItemStatus
    {
        /// <summary> 物品在仓库中 </summary>
        IN_INVENTORY,
        /// <summary> 不在仓库中-如:在英雄身上 </summary>
        OUT_INVENTORY,
        /// <summary> 不在仓库中-如:在英雄身上-并在生效列表里 </summary>
        IN_TARGET_GROUP,
        /// <summary> 不在仓库中-如:在英雄身上-并不在生效列表里 </summary>
        OUT_TARGET_GROUP,
        /// <summary> 禁用-锁定物品 </summary>
        DISABLE,
    }


    /// <summary> 游戏中物品类型  </summary>
    public enum ZendaRaObjectType
    {
        CHARACTER,  //人物
        CHARACTERGROW, //人物成长
        GUN, //枪
        EQUIPMENT, // 装备
        
    }
    /// <summary>
    /// <para>Side类型</para>
    /// </summary>

    public enum Side 
    {
        /// <summary>
        /// Null = 0 means no side; the four corners follow the edges as TopRight = 5 through
        /// BottomLeft = 8.
        /// </summary>
        Null,//空
        Top,//上面
        Bottom,//下面
        Right,//右面
        Left,//左面
        TopRight, //上右边 
        TopLeft,//上左边
        BottomRight, //下右面
        BottomLeft, //下右边

    }
}
