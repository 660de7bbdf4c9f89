/*
 * Builds a small currency store for a cost the player cannot cover. Init offers at most two
 * products of the needed currency type, and Close destroys their views.
 */
namespace EVL.Views
{
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;
    using EVL.Business;
    using EVL.Managers;
    using Melsatra;

    public class CurrencyStorePanelView : BasePanelView
    {
        public Text TitleText;

        public LayoutGroup StoreElementGrid;

        public GameObject StoreElementPrefab;

        public List<CurrencyStoreElementView> List = new List<CurrencyStoreElementView>();

        /// <summary>
        /// Init appends to List without clearing it, so it relies on Close having emptied the list.
        /// </summary>
        public void Init(string currencyType, long currencyCost)
        {
            TitleText.text = string.Format(UserService.GetUIText("CurrencyStorePanelText1"), UserService.GetUIText(currencyType+"sText"));
            // Currencies other than PhaseToken and Gem count as a held amount of 0.
            var userCurrency = 0L;
            switch (currencyType) {
                case "PhaseToken":
                userCurrency = UserService.UserData.UserPhaseToken;
                break;
                case "Gem":
                userCurrency = UserService.UserData.UserGem;
                break;
            }
            // Use first one whose amount covers what is still required.
            var sufficientProduct = UserService.StoreProductList.FirstOrDefault(x=>x.ProductType==currencyType&&x.Amount+userCurrency>=currencyCost);
            // The largest product by Amount of that type, or null when there are none.
            var largestProduct = UserService.StoreProductList.Where(x=>x.ProductType==currencyType).OrderByDescending(x=>x.Amount).FirstOrDefault();
            // Example: holding 30 toward a cost of 100, the first product in list order with an
            // Amount of at least 70 is shown with the best-value badge.
            if (sufficientProduct!=null) {
                List.Add(CreateElementView(sufficientProduct, true));
            }
            // The largest pack is listed as well, unless it is the sufficient one already.
            if (largestProduct!=null&&largestProduct!=sufficientProduct) {
                List.Add(CreateElementView(largestProduct, false));
            }
            RefreshLanguage();
        }

        public CurrencyStoreElementView CreateElementView(StoreProduct storeProduct, bool showBestValue)
        {
            var go = Instantiate(StoreElementPrefab);
            // SetParent keeps the world transform by default, so the local scale is reset to one
            // under the grid.
            go.transform.SetParent(StoreElementGrid.transform);
            go.transform.localScale = Vector3.one;
            var elementView = go.GetComponent<CurrencyStoreElementView>();
            elementView.Init(storeProduct, showBestValue);
            return elementView;
        }

        /// <summary>
        /// Destroys every element view after clearing its subscriptions and empties List, so the
        /// next Init starts without leftover rows.
        /// </summary>
        public override void Close(bool transition=true)
        {
            foreach (var view in List) {
                view.ClearDisposables();
                Destroy(view.gameObject);
            }
            List.Clear();
            base.Close(transition);
        }

        public override void RefreshLanguage()
        {
            foreach (var view in List) {
                view.RefreshLanguage();
            }
            base.RefreshLanguage();
        }
    }
}
