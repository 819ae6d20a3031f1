// Stand-in for the game's Android ad plug-in, the Java class com.quararix.toutiaoads.Ads (穿山甲 rewarded and
// full-screen videos), reached through the AndroidJavaObject stand-in. No real ads: Init keeps the name of the
// object that gets the answers; a shown video plays out and answers on a later engine frame, sent to that
// object by name as UnitySendMessage does, on the second frame after the show (the first after the
// frame of a host's tap). A show before Init answers with an error on the next frame.
namespace UnityEngine
{
    internal class ToutiaoAds
    {
        public const string ClassName = "com.quararix.toutiaoads.Ads";

        private string m_Receiver;

        public void Call(string methodName, object[] args)
        {
            Debug.Log("[ToutiaoAds] " + methodName);
            switch (methodName)
            {
                case "Init":
                    m_Receiver = (string)args[4];
                    break;
                case "ShowRewardVideo":
                    if (m_Receiver == null)
                    {
                        VendorFrames.Later(() => Send("OnRewardVideoError", "not initialized"));
                        break;
                    }
                    VendorFrames.Later(() =>
                    {
                        Send("OnRewardVideoComplete", "");
                        Send("OnRewardVideoClose", "");
                    }, 2);
                    break;
                case "ShowFullScreenVideo":
                    if (m_Receiver == null)
                    {
                        VendorFrames.Later(() => Send("OnFullScreenVideoError", "not initialized"));
                        break;
                    }
                    VendorFrames.Later(() => Send("OnFullScreenVideoClose", ""), 2);
                    break;
            }
        }

        /// <summary>UnitySendMessage: the method of the object with the receiver's name, if there is one.</summary>
        private void Send(string methodName, string msg)
        {
            Debug.Log("[ToutiaoAds] " + m_Receiver + "." + methodName);
            GameObject go = m_Receiver == null ? null : GameObject.Find(m_Receiver);
            if (go != null)
            {
                go.SendMessage(methodName, msg, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
