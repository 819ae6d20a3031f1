namespace UFrame.Common
{
	/// 单件模式类
    /// 本类适用于普通的类成为单件类，非MonoBehaviour的.
    public class Singleton<T> where T:ISingleton,new()
	{ 
        /// <summary>
        /// 实例
        /// </summary>
		private static T s_Instance = default(T);
        
		/// <summary>
		/// 单件模式类Singleton的构造函数
		/// </summary>
		protected Singleton()
		{
		}

		/// <summary>
		/// 得到该实体的单件实现
		/// </summary>
		/// <returns></returns>
	    public static T GetInstance()
	    {
	        // Created lazily and Init runs once on creation. After DestroyInstance, the next call
	        // creates and inits a new instance.
	        if (s_Instance == null)
	        {
	            s_Instance = new T();
	            s_Instance.Init();
	        }
	        return s_Instance;
	    }

        /// <summary>
        /// 销毁实例
        /// </summary>
        public static void DestroyInstance()
        {
            s_Instance = default(T);
        }
	}
}
