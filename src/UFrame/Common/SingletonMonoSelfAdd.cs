using UnityEngine;

namespace UFrame.Common
{
    /// 单件类，基于Mono模式
    /// 不必挂载在Inspector窗口中：首次 GetInstance 时新建名为 goName 的对象并挂上组件
    public class SingletonMonoSelfAdd<T> : MonoBehaviour where T : MonoBehaviour
    {
        /// <summary> 单件类实例 </summary>
        private static T s_Instance;

        /// <summary>
        /// 得到该实体的单件实现
        /// </summary>
        public static T GetInstance(string goName)
        {
            // Unity 的 null 判断对已销毁的对象同样成立，此时重新创建
            if (s_Instance == null)
            {
                GameObject go = new GameObject(goName);
                // 协程跑在这个对象上，切换场景不能销毁
                DontDestroyOnLoad(go);
                s_Instance = go.AddComponent<T>();
            }
            return s_Instance;
        }
    }
}
