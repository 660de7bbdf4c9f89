/*
 * Init sets the icon and a plus-signed, shortened amount once, while RefreshLanguage rebuilds the
 * currency name from the stored type, so a language change needs no new Init.
 */
using UnityEngine.UI;

namespace EVL.Views
{
    /// <summary>
    /// Shows an amount of a currency just gained.
    /// </summary>
    public class EarnCurrencyPanelView : BasePanelView
    {
        public Image CurrencyIcon;
        public Text CurrencyText;
        public Text AmountText;

        private string _currencyType;

        public void Init(string currencyType, long amount, EarnType earnType)
        {
            _currencyType = currencyType;
            // The sprite name comes from the lower-cased type, so type "Gold" looks up "icon_gold"
            // in the UI atlas.
            CurrencyIcon.sprite = ViewManager.UIAtlas.GetSprite("icon_" + currencyType.ToLower());
            AmountText.text = "+" + Converters.ShortenNumberText(amount);
            RefreshLanguage();
        }

        public override void RefreshLanguage()
        {
            CurrencyText.text = UserService.GetUIText(_currencyType + "sText");
            base.RefreshLanguage();
        }
    }
}
