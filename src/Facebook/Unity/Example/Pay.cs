/*
 * Menu screen that reads a product string from a text field and, on button press, starts a
 * one-unit Canvas Pay purchase, routing the result to HandleResult.
 */
namespace Facebook.Unity.Example
{
    using UnityEngine;

    internal class Pay : MenuBase
    {
        private string payProduct = string.Empty;

        protected override void GetGui()
        {
            this.LabelAndTextField("Product: ", ref this.payProduct);

            if (this.Button("Call Pay"))
            {
                this.CallFBPay();
            }

            GUILayout.Space(10);
        }

        private void CallFBPay()
        {
            // The optional limits, request ID, price point and test currency are left null.
            FB.Canvas.Pay(
                product: this.payProduct,
                action: "purchaseitem",
                quantity: 1,
                quantityMin: null,
                quantityMax: null,
                requestId: null,
                pricepointId: null,
                testCurrency: null,
                callback: result => this.HandleResult(result));
        }
    }
}
