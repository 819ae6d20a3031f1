using UnityEngine;

namespace UFrame.Common
{
	/// 单件类，用作基于Mono模式
	/// 使用示例：gameManger = GameManager.GetInstance();
    /// 不使用：必须挂载在Inspector窗口中
	public class SingletonMono<T>  : MonoBehaviour where T:MonoBehaviour
	{
		/// <summary> 单件类实例 </summary>
		private static T s_Instance;

		/// <summary>
		///  构造函数
		/// </summary>
		protected  SingletonMono()
		{
		}

		/// <summary>
		/// 得到该实体的单件实现
		/// </summary>
		/// <returns></returns>
	    public static T GetInstance()
		{
		    // Returns null until a component's Awake has run; it never creates one.
		    return s_Instance;
		}
		
		//销毁实例
	    public static void DestroyInstance()
	    {
	        s_Instance = null;
	    }

	    /// <summary>
		/// 唤醒物件
		/// </summary>
		public virtual void Awake()
        {
		    // The last instance to wake replaces any earlier one. Subclasses overriding Awake must
		    // call base to register.
		    s_Instance = this as T;
        }

		/// <summary>
		/// 销毁对象
		/// </summary>
		public virtual void OnDestroy()
		{
            // Any instance being destroyed clears the static reference, even if it is not the
            // current one.
            DestroyInstance();
		}
	}
}
