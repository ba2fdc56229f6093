namespace ZendaRa
{
    /// <summary>
    /// Plain-class singleton: the first read of Instance makes the one instance of T.
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new T();
                }
                return instance;
            }
        }
    }
}
