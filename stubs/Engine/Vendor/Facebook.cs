// Stand-in for the Facebook Unity SDK: FB.Canvas.Pay (answers cancelled: nobody pays here), the result
// interfaces, and the example menu base class (Facebook.Unity.Example.MenuBase) drawn with GUILayout.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>
    /// Pay never charges: it logs only the product, action and quantity, ignores the other
    /// arguments and calls the callback synchronously, before Pay returns, with a result whose
    /// Error is null and ErrorCode is zero, whereas the Facebook SDK opens a payment dialog and
    /// answers after it closes. MenuBase lays out its controls through GUILayout and keeps the last
    /// result as text.
    /// </summary>
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface IPayResult : IResult
    {
        long ErrorCode { get; }
    }

    internal class PayResult : IPayResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public string RawResult { get; set; }
        public bool Cancelled { get; set; }
        public long ErrorCode { get; set; }
    }

    public static class FB
    {
        public static class Canvas
        {
            /// <summary>The payment dialog is closed unpaid: the callback gets a cancelled result at once.</summary>
            public static void Pay(string product, string action = "purchaseitem", int quantity = 1, int? quantityMin = null,
                int? quantityMax = null, string requestId = null, string pricepointId = null, string testCurrency = null,
                FacebookDelegate<IPayResult> callback = null)
            {
                Debug.Log("[Facebook] Canvas.Pay " + product + " " + action + " x" + quantity);
                if (callback != null)
                {
                    callback(new PayResult
                    {
                        Cancelled = true,
                        RawResult = "{\"cancelled\":true}",
                        ResultDictionary = new Dictionary<string, object> { { "cancelled", true } }
                    });
                }
            }
        }
    }
}

namespace Facebook.Unity.Example
{
    /// <summary>A test menu: GetGui draws the controls; the last result is shown below them.</summary>
    public abstract class MenuBase : MonoBehaviour
    {
        protected string LastResponse { get; set; } = string.Empty;

        protected abstract void GetGui();

        protected void OnGUI()
        {
            GetGui();
            if (!string.IsNullOrEmpty(LastResponse))
            {
                GUILayout.Label(LastResponse);
            }
        }

        protected bool Button(string label)
        {
            return GUILayout.Button(label);
        }

        protected void LabelAndTextField(string label, ref string text)
        {
            GUILayout.Label(label);
            text = GUILayout.TextField(text);
        }

        protected void HandleResult(IResult result)
        {
            if (result == null)
            {
                LastResponse = "Null Response";
            }
            else if (!string.IsNullOrEmpty(result.Error))
            {
                LastResponse = "Error Response: " + result.Error;
            }
            else if (result.Cancelled)
            {
                LastResponse = "Cancelled Response: " + result.RawResult;
            }
            else
            {
                LastResponse = "Success Response: " + result.RawResult;
            }
            Debug.Log(LastResponse);
        }
    }
}
