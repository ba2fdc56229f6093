namespace ZendaRa
{
    /// <summary>
    /// 整数二维坐标 (格子偏移), x 向右, y 向上。
    /// </summary>
    public struct int2
    {
        public int x;
        public int y;

        public int2(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
