namespace ZendaRa
{
    /// <summary>
    /// 社交网络类型 (SocialNetworkManager 登录用)
    /// </summary>
    public enum SocialNetworkType
    {
        GooglePlay,
    }
}
