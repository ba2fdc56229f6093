namespace ZendaRa
{
    /// <summary>
    /// A view's resource path; Name is its last part, e.g. "View/HomeScene/ShopView" gives
    /// "ShopView".
    /// </summary>
    public class UIType
    {
        public string Path { get; private set; }

        public string Name { get; private set; }

        public UIType(string path)
        {
            Path = path;
            Name = path.Substring(path.LastIndexOf('/') + 1);
        }
    }
}
