/*
 * Shows the salesman's discounted decoration offer. Init pauses the salesman state, renders the
 * salesman, and fills the decoration name, image, currency icons, discounted price and discount
 * percentage. It then commits the database and registers UpdateButtonBackground as an update job,
 * so a coin-priced buy button greys out while coins are short. Buy closes the panel and then buys
 * the decoration; reject sets the salesman action to "LeaveTransition". Update spins the
 * background every frame, and Close clears the pause.
 */
using EVL.Business;
using Melsatra;
using System;
using UnityEngine;
using UnityEngine.UI;
namespace EVL.Views {
    public class SalesmanPanelView : BasePanelView
    {
        public Text DialogText;
        public Text DiscountText;
        public Image DecorationImage;
        public Text DecorationNameText;
        public Image DiscountCurrencyIcon;
        public Text DiscountCurrencyText;
        public Image BuyCurrencyIcon;
        public Text BuyText;
        public Image BuyBackground;
        public Text BuyCurrencyText;
        public GameObject RotateBg;
        private bool _canSpendCoin;
        public Decoration Decoration
        {
            get;
            set;
        }
        public void Init(Decoration decoration)
        {
            UserService.UserSalesman.Paused = true;
            ViewManager.CharacterListView.ShowRenderSalesman();
            this.Decoration = decoration;
            this.DecorationNameText.text = UserService.GetOtherText("DecorationName", this.Decoration.DecorationId);
            Sprite sprite;
            // Only "BossSpot" decorations try the "_chair" sprite when the plain image name finds
            // nothing.
            if (decoration.DecorationType == "BossSpot")
            {
                sprite = ViewManager.DecorationAtlas.GetSprite(this.Decoration.Image);
                this.DecorationImage.sprite = ((sprite != null) ? sprite : ViewManager.DecorationAtlas.GetSprite(this.Decoration.Image + "_chair"));
            }
            else
            {
                this.DecorationImage.sprite = ViewManager.DecorationAtlas.GetSprite(this.Decoration.Image);
            }
            // The image rect is resized from the chosen sprite using 38 by 38 as the target
            // bounds.
            RectTransformExtensions.SetSize(this.DecorationImage.GetComponent<RectTransform>(), Converters.GetSpriteResize(this.DecorationImage.sprite, 38f, 38f));
            // The icon name uses the lowercased currency type, so "Coin" becomes "icon_coin"; both
            // currency icons share it.
            sprite = ViewManager.UIAtlas.GetSprite("icon_" + decoration.CurrencyType.ToLower());
            this.DiscountCurrencyIcon.sprite = sprite;
            this.BuyCurrencyIcon.sprite = sprite;
            // Both price labels get the same discounted price text.
            string discountPriceText = Converters.ShortenNumberText(UserService.GetDecorationDiscountPrice(this.Decoration));
            this.DiscountCurrencyText.text = discountPriceText;
            this.BuyCurrencyText.text = discountPriceText;
            this.DialogText.text = UserService.GetOtherText("DecorationSalesmanDialog", this.Decoration.DecorationId);
            // The label shows one minus Discount as a percentage: a Discount of 0.7 displays
            // "30%".
            this.DiscountText.text = Converters.FloatText((1f - UserService.UserSalesman.Discount) * 100f) + "%";
            this.InvokeCommitDatabase();
            UpdateManager.AddUpdateJob(base.gameObject, this.UpdateButtonBackground);
            this.UpdateButtonBackground();
            this.RefreshLanguage();
        }
        public void UpdateButtonBackground()
        {
            // Only coin prices are re-checked each update; a gem-priced offer keeps the button's
            // existing look.
            if (this.Decoration.CurrencyType == "Coin")
            {
                this._canSpendCoin = UserService.CanSpendCoin(UserService.GetDecorationDiscountPrice(this.Decoration));
                // When coins are short, the buy text is wrapped in a dark color tag and the
                // background switches to the grey sprite.
                this.BuyText.text = (this._canSpendCoin ? UserService.GetUIText("BuyText") : ("<color=#3c4663>" + UserService.GetUIText("BuyText") + "</color>"));
                this.BuyBackground.sprite = (this._canSpendCoin ? ViewManager.UIAtlas.GetSprite("button_blue2") : ViewManager.UIAtlas.GetSprite("button_grey2"));
            }
        }
        public void OnRejectButtonClick()
        {
            SoundManager.PlayButtonNegative();
            UserService.UpdateSalesmanAction("LeaveTransition");
            this.Close(true);
        }
        public void OnBuyButtonClick()
        {
            // The panel closes, and so unpauses the salesman, before BuyDecoration runs.
            if (UserService.CanSpendCurrency(this.Decoration.CurrencyType, UserService.GetDecorationDiscountPrice(this.Decoration)))
            {
                SoundManager.PlayButtonBuy();
                this.Close(true);
                UserService.BuyDecoration(this.Decoration, true);
                return;
            }
            // When the price cannot be paid, only gem prices open the store; a coin shortfall
            // leaves the panel as it is, with the greyed button.
            if (this.Decoration.CurrencyType == "Gem")
            {
                ViewManager.CurrencyStorePanelView.Show();
                ViewManager.CurrencyStorePanelView.Init(this.Decoration.CurrencyType, UserService.GetDecorationDiscountPrice(this.Decoration));
            }
        }
        public override void Close(bool transition = true)
        {
            // Both reject and a successful buy go through here and resume the salesman state.
            UserService.UserSalesman.Paused = false;
            this.ClearDisposables();
            base.Close(transition);
        }
        public void Update()
        {
            // The background turns 0.5 degrees per frame, so its speed depends on frame rate: at
            // 60 frames per second it turns 30 degrees each second.
            this.RotateBg.transform.localEulerAngles = new Vector3(0f, 0f, this.RotateBg.transform.localEulerAngles.z - 0.5f);
        }
    }
}
