/*
 * Buy button for one configured item. Clicking looks up the goods config by GoodsConfigId and asks
 * the ad manager to buy the product named by that config's Id as text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoodsPlay : MonoBehaviour
{
    public int GoodsConfigId;
    Button _btnBuy;
    void Start()
    {
        _btnBuy = transform.GetComponent<Button>();
        _btnBuy.onClick.AddListener(BuyGoods);
    }
    public void BuyGoods()
    {
        GoodsConfigContent tmpGoodsConfigContent = ContentManager.Instance.FindContent<GoodsConfigContent>(GoodsConfigId, ContentManager.Instance.DicGoodsConfigContents);
        AdManager.instance.BuyProduct(tmpGoodsConfigContent.Id.ToString());
    }
}
