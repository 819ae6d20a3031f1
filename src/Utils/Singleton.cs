/*
 * Lazily creates one shared T per closed generic type using double-checked locking. The outer null
 * test skips the lock once the instance exists, and the inner test stops two racing threads from
 * both constructing it. The setter replaces the instance without taking the lock.
 */
namespace Utils
{
    public class Singleton<T> where T : class, new()
    {
        private static T s_instance;

        private static readonly object s_synclock = new object();

        // 构造函数，非public
        private Singleton()
        {
        }

        // 定义唯一的实例使用Lazy模式（即需要时再创建）
        public static T Instance
        {
            get
            {
                // 先进行一次判断，避免频繁加锁
                if (s_instance == null)
                {
                    // 多个线程竞争，需要加锁
                    lock (s_synclock)
                    {
                        if (s_instance == null)
                        {
                            s_instance = new T();
                        }
                    }
                }
                return s_instance;
            }
            set { s_instance = value; }
        }
    }
}
