using UnityEngine;
using UnityEngine.UI;
using EVL.Business;

namespace EVL.Views
{
    /// <summary>
    /// One stock or resource of the buy panel: its lots held out of the most the licence allows,
    /// and the price of a lot, greyed while the coins fall short.
    /// </summary>
    public class BuyPlayerInvestmentElementView : BaseElementView
    {
        public Image InvestmentIcon;
        public Text InvestmentNameText;
        public Text LotCountText;
        public Text PriceText;
        public Image PriceBackground;
        public GameObject LockedContainer;

        public UserPlayerInvestment UserPlayerInvestment { get; set; }

        public void Init(UserPlayerInvestment userPlayerInvestment)
        {
            UpdateScrollRect();
            UserPlayerInvestment = userPlayerInvestment;
            InvestmentIcon.sprite = ViewManager.IconAtlas.GetSprite(UserPlayerInvestment.PlayerInvestment.Icon);
            Resubscribe();
        }

        /// <summary>
        /// A holding tells of no changes, so the row is drawn again instead.
        /// </summary>
        public void Resubscribe()
        {
            OnLotCountChanged();
            UpdateButtonBackground();
            RefreshLanguage();
        }

        public void OnLotCountChanged()
        {
            LotCountText.text = UserPlayerInvestment.ShareCount + "/" + UserService.GetMaxShareCount(UserPlayerInvestment.PlayerInvestment);
        }

        public void UpdateButtonBackground()
        {
            var price = (long)(UserPlayerInvestment.CurrentPrice * UserPlayerInvestment.PlayerInvestment.UnitPerShare);
            LockedContainer.SetActive(!UserPlayerInvestment.Unlocked);
            PriceText.text = Converters.ShortenNumberText(price);
            PriceBackground.sprite = UserService.CanSpendCoin(price) ? ViewManager.UIAtlas.GetSprite("button_blue") : ViewManager.UIAtlas.GetSprite("button_grey");
        }

        public override void RefreshLanguage()
        {
            InvestmentNameText.text = UserService.GetOtherText("PlayerInvestmentName", UserPlayerInvestment.InvestmentId);
            base.RefreshLanguage();
        }
    }
}
