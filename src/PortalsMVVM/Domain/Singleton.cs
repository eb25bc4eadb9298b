/*
 * Lazily creates one shared instance with double-checked locking. The outer null test skips the
 * lock after creation, the inner test stops two racing threads from each creating one, and
 * volatile publishes the reference.
 */
namespace PortalsMVVM.Domain
{
    public sealed class Singleton
    {
        private static volatile Singleton instance;
        private static object syncRoot = new object();

        private Singleton() { }

        public static Singleton Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new Singleton();
                    }
                }

                return instance;
            }
        }
    }
}
