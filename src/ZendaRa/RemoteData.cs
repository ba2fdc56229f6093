namespace ZendaRa
{
    /// <summary>
    /// Ad settings that RemoteSettings may change. Rates are percent chances of an interstitial.
    /// </summary>
    public class RemoteData
    {
        public int adsStartRate = 100;
        public int adsMiddleRate = 100;
        public int adsEndRate = 100;
        public bool showBanner = true;
    }
}
