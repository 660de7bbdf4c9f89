using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using EVL.Business;

namespace EVL.Views
{
    /// <summary>
    /// The store of the menu bar: a row per store product.
    /// </summary>
    public class StorePanelView : BasePanelView
    {
        public LayoutGroup StoreElementGrid;
        public GameObject StoreElementPrefab;
        public List<CurrencyStoreElementView> List = new List<CurrencyStoreElementView>();

        /// <summary>
        /// True from the start of a purchase until the store answers; no other purchase starts
        /// meanwhile.
        /// </summary>
        public bool IsPurchasing { get; set; }

        public void Init()
        {
            // Rows are made on the first Init only.
            if (List.Count == 0)
            {
                List = UserService.StoreProductList.Select(x => CreateElementView(x)).ToList();
            }
            RefreshLanguage();
        }

        public CurrencyStoreElementView CreateElementView(StoreProduct storeProduct)
        {
            var go = Instantiate(StoreElementPrefab);
            go.transform.SetParent(StoreElementGrid.transform);
            go.transform.localScale = Vector3.one;
            var elementView = go.GetComponent<CurrencyStoreElementView>();
            elementView.Init(storeProduct, false);
            return elementView;
        }

        public override void RefreshLanguage()
        {
            foreach (var view in List)
            {
                view.RefreshLanguage();
            }
            base.RefreshLanguage();
        }
    }
}
