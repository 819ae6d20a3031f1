namespace UFrame.Common
{
    /// 普通单件接口，Singleton<T>.GetInstance() 创建实例后调用一次 Init。
    public interface ISingleton
    {
        void Init();
    }
}
