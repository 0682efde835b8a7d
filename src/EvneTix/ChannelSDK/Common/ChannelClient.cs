/*
 * Bridges C# to the current Unity Android activity: each request method calls a Java method of the
 * same or a close name on that activity, passing the arguments through. The on-prefixed methods
 * take a string back, wrap it in PurchaseResultEventArgs and raise the matching event, only
 * logging when nothing is subscribed. The activity reference is fetched once in the constructor
 * and shared by every call, so the class only works where UnityPlayer exists.
 */
using System;
using UnityEngine;

namespace EvneTix.ChannelSDK.Common
{
    public class ChannelClient
    {
        private AndroidJavaObject channelClient;
		public event EventHandler<PurchaseResultEventArgs> OnInitializeFailed;
		/// <summary>
		/// Each event carries only a string Message: an error text, a success message or a product
		/// ID.
		/// </summary>
		public event EventHandler<PurchaseResultEventArgs> OnPurchaseFailed, OnPurchaseSuccess, OnResumePurchase;

        public ChannelClient()
        {
            // Holding the activity itself lets every later Call go straight to methods declared on
            // it.
            channelClient = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        }

		public void OnExit(){
			channelClient.Call ("OnExit");
		}

		public void InitStoreClient()
		{
			channelClient.Call("InitStoreClient");
		}
		public void ConstructItem(ProductInfo _info){
			channelClient.Call ("ConstructItem", _info);
		}
		public void ConstructItem(ProductInfo[] _info){
			channelClient.Call ("ConstructItem", _info);
		}

		public ProductInfo GetProductInfo(string _itemID)
		{
			return channelClient.Call<ProductInfo>("GetProductInfo", _itemID);
		}
		
		public ProductInfo[] GetProductInfos()
		{
			return channelClient.Call<ProductInfo[]>("GetProductInfos");
		}
		
		/// <summary>
		/// Initiates the purchase.
		/// </summary>
		/// <param name="ID">商品ID</param>
		public void InitiatePurchase(string ID)
		{
			channelClient.Call("InitiatePurchase", ID);
		}
		
		/// <summary>
		/// Initiates the purchase.
		/// </summary>
		/// <param name="product">商品信息</param>
		public void InitiatePurchase(ProductInfo product)
		{
			// The Java side gets a product object built by its own ConstructProductInfo from the
			// ID, name, description and price, not the C# object.
			channelClient.Call ("InitiatePurchase",
				channelClient.Call<AndroidJavaObject>("ConstructProductInfo", product.getProductID(),product.getProductName(),product.getProductDes(),product.getProductPrice()));
		}
		
		public void CheckPay()
		{
			// Java method names are case-sensitive, so this targets checkPay with a lowercase c.
			channelClient.Call("checkPay");
		}
		public void onInitializeFailed(string error){ 
			Debug.Log ("onInitializeFailed");
			if (OnInitializeFailed != null){ 
				PurchaseResultEventArgs args = new PurchaseResultEventArgs ();
			 	args.Message = error; 
				OnInitializeFailed (this, args);
			}
		}
		public void onPurchaseSuccess(string message){ 
			if (OnPurchaseSuccess != null) { 
				PurchaseResultEventArgs args = new PurchaseResultEventArgs ();
			 	args.Message = message; 
				// Unlike the other callbacks, this one logs after the handlers run.
				OnPurchaseSuccess (this, args);
			}
			Debug.Log ("onPurchaseSuccess");
		}
		public void onPurchaseFailed(string error){ 
			Debug.Log ("onPurchaseFailed");
			if (OnPurchaseFailed != null) { 
				PurchaseResultEventArgs args = new PurchaseResultEventArgs ();
			 	args.Message = error; 
				OnPurchaseFailed (this, args);
			}
		}
		public void onResumePurchase(string ProductId){ 
			Debug.Log ("onResumePurchase");
			if (OnResumePurchase != null) { 
				PurchaseResultEventArgs args = new PurchaseResultEventArgs(); 
				 args.Message = ProductId; 
				OnResumePurchase (this, args);
			}
		}

		/// <summary>
		/// The array is spread as the Java method's arguments, so its length and element types must
		/// match that method's signature.
		/// </summary>
		public T Call<T>(string _methodName, object[] _content)
		{
			return channelClient.Call<T>(_methodName, _content);
		}

		public void Call(string _methodName, object[] _content)
		{
			channelClient.Call(_methodName, _content);
		}

		public bool GetWindowSwitchOn()
		{
			return channelClient.Call<bool>("GetWindowSwitchOn");
		}

	}
}
