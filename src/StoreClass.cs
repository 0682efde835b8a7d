/*
 * Records the product id from DoIapPurchase. When ProcessPurchase runs, it passes that id to
 * GameContext.gameContext.GetDiaEvent through the GetProduct delegate. Other outcomes only show
 * messages through MessageWindow.
 */
using UnityEngine;

public class StoreClass : MonoBehaviour
{
   
    public System.Action<string> GetProduct;

    public static StoreClass storeClass;

    void Start()
    {
        storeClass = this;
        // GameContext.gameContext must already be set when this Start runs, or creating the
        // delegate throws.
        GetProduct = new System.Action<string>(GameContext.gameContext.GetDiaEvent);
        Debug.Log("测试 " + GetProduct);
    }

    public void DoIapPurchase(  string pId)
    {
        Debug.Log(pId);
        pItem = pId;
        Debug.Log("no available product");
        MessageWindow.Instance.ShowMessageTusi("没有此商品");
    }
    string pItem = string.Empty;
    public void Register(string[] products)
    {
    }

    private void Register(string product)
    {
    }

    public void OnInitialized()
    {
    }

    public void OnInitializeFailed()
    {
    }

    public void OnPurchaseFailed()
    {
        MessageWindow.Instance.ShowMessageTusi("购买失败原因 : 233" );
    }
    public void ProcessPurchase()
    {
        // Uses pItem as stored by the most recent DoIapPurchase call, so the two must run in that
        // order.
        GetProduct.Invoke(pItem);
        Debug.Log("Receipt is valid. Contents:");
        MessageWindow.Instance.ShowMessageTusi("收据有效. 目录:");
        MessageWindow.Instance.ShowMessageTusi("商品收据.商品序号:购买");
        MessageWindow.Instance.ShowMessageTusi("无效收据, 未解锁内容");
        Debug.Log("Invalid receipt, not unlocking content");
    }
    private void OnDeferred()
    {
        MessageWindow.Instance.ShowMessageTusi("延期购买: 244");
    }
}
