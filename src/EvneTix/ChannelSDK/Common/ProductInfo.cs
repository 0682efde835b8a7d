/*
 * Stores a product's id, name, description and price, all as strings. The constructor sets them
 * once, and they are read back only through getter methods.
 */
using UnityEngine;
namespace EvneTix.ChannelSDK.Common
{
    /// <summary>
    /// 商品类
    /// </summary>
    public class ProductInfo
    {
        private string ProductID;
        private string ProductName;
        private string ProductDes;
        /// <summary>
        /// The price is kept as text; nothing here parses or validates it.
        /// </summary>
        private string ProductPrice;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_id">商品编号</param>
        /// <param name="_name">商品名称</param>
        /// <param name="_Des">商品描述</param>
        /// <param name="_Price">商品价格</param>
        public ProductInfo(string _id, string _name, string _Des, string _Price)
        {
            // Values are stored exactly as given, including null.
            ProductID = _id;
            ProductName = _name;
            ProductDes = _Des;
            ProductPrice = _Price;
        }

        public string getProductID()
        {
            return ProductID;
        }
        public string getProductName()
        {
            return ProductName;
        }
        public string getProductDes()
        {
            return ProductDes;
        }
        public string getProductPrice()
        {
            return ProductPrice;
        }
    }
}
