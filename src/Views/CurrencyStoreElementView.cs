/*
 * Displays one store product row with its name, icon, price and optional best-value badge, and
 * starts an in-app purchase when its buy button is pressed.
 */
namespace EVL.Views
{
    using UnityEngine;
    using UnityEngine.UI;
    using EVL.Business;
    using EVL.Services;
    using Melsatra;

    public class CurrencyStoreElementView : BaseView
    {
        public StoreProduct StoreProduct {get;set;}

        public Image ProductIcon;

        public Text NameText;

        public GameObject BestValueIcon;

        public Button BuyButton;

        public Text CostText;

        public void Init(StoreProduct storeProduct, bool showBestValue)
        {
            StoreProduct = storeProduct;
            NameText.text = UserService.GetOtherText("StoreProductName", storeProduct.StoreProductId);
            BestValueIcon.SetActive(showBestValue);
            ProductIcon.sprite = ViewManager.IconAtlas.GetSprite(storeProduct.Icon);
            // The price is shown in dollars, so a cost of 4.99 gives "$4.99 USD".
            CostText.text = "$"+storeProduct.PurchaseCost.ToString()+" USD";
        }

        public override void RefreshLanguage()
        {
            NameText.text = UserService.GetOtherText("StoreProductName", StoreProduct.StoreProductId);
            base.RefreshLanguage();
        }

        public void OnBuyButtonClick()
        {
            // Only products of type "IAP" start a purchase. The shared IsPurchasing flag on the
            // store panel blocks another purchase while it is set. It is set before the request
            // and is not cleared here.
            if (StoreProduct.PurchaseType=="IAP"&&!ViewManager.StorePanelView.IsPurchasing) {
                ViewManager.StorePanelView.IsPurchasing = true;
                SC.Resolve<IAPService>().Purchase(StoreProduct.Sku);
            }
        }
    }
}
