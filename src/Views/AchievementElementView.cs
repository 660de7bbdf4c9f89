/*
 * Displays one user achievement as a list row with its icon, name, star rating, progress and
 * reward controls. Init stores the achievement and calls Resubscribe, which weakly subscribes to
 * the achievement's Rating and Amount and then runs both handlers once so the row is drawn
 * straight away. Every change goes through UpdateDisplay, which shows exactly one of three states:
 * the reward button, the progress bar, or the max marker. Clicking the reward collects it right
 * away and hands currency crediting to the pop effect's callback.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Melsatra;
using UnityEngine;
using UnityEngine.UI;
using EVL.Managers;
using EVL.Business;

namespace EVL.Views {

    public class AchievementElementView : BaseElementView {
        public Image AchievementIcon;
        public Text AchievementNameText;
        public List<GameObject> RatingList;
        public GameObject RewardContainer;
        public Text RewardAmountText;
        public Button RewardButton;
        public GameObject ReachMax;
        public GameObject AmountBar;
        public Image AmountProgress;
        public Text AmountText;

        public UserAchievement UserAchievement {
           get; set;
        }

        public void Init(UserAchievement userAchievement) {
            UpdateScrollRect();
            // Must be set before Resubscribe, whose subscriptions and handlers read this property.
            UserAchievement = userAchievement;
            Resubscribe();
        }
        
        /// <summary>
        /// The menu panel calls this again when it is reopened, after Close has cleared this row's
        /// disposables; the two direct calls bring the row up to date with changes made while it
        /// was unsubscribed.
        /// </summary>
        public void Resubscribe() {
            AddDisposable(PropertyWeakSubscription.Subscribe<UserAchievement, int>(UserAchievement, ()=>UserAchievement.Rating, OnRatingChanged));
            AddDisposable(PropertyWeakSubscription.Subscribe<UserAchievement, long>(UserAchievement, ()=>UserAchievement.Amount, OnAmountChanged));
            OnRatingChanged();
            OnAmountChanged();
        }
        
        public void OnRatingChanged() {
            AchievementIcon.sprite = ViewManager.IconAtlas.GetSprite(UserAchievement.Achievement.Icon);
            AchievementIcon.SetNativeSize();
            AchievementNameText.text = UserService.GetOtherText("AchievementName", UserAchievement.Achievement.AchievementId);
            // Lights the first Rating entries: with Rating 2 and five entries, indexes 0 and 1
            // show and 2 to 4 hide.
            for (int i = 0; i < RatingList.Count; i++) {
                RatingList[i].SetActive(i < UserAchievement.Rating);
            }
            // Runs here as well because the finished state depends on Rating, not only on Amount.
            UpdateDisplay();
            RewardAmountText.text = UserAchievement.Achievement.RewardAmount.ToString();
        }
        
        public void OnAmountChanged() {
            UpdateDisplay();
        }
        
        public void OnUserGemChanged() {
            UpdateDisplay();
        }
        
        private void UpdateDisplay() {
            AmountText.text = Converters.FloorNumberText(UserAchievement.Amount) + "/" + Converters.ShortenNumberText(UserAchievement.Achievement.Amount);
            // The float cast avoids integer division: an Amount of 30 against a target of 120
            // gives 0.25.
            AmountProgress.fillAmount = UserAchievement.Amount / (float) UserAchievement.Achievement.Amount;
            bool canReward = UserService.CanCollectUserAchievementReward(UserAchievement);
            // Finished means the user's rating equals the achievement's rating, for example 5 of
            // 5; a finished row hides both the reward button and the progress bar, even if a
            // reward could still be collected.
            bool isFinish = UserAchievement.Rating == UserAchievement.Achievement.Rating;
            // Each SetActive runs only when the wanted state differs from the current one.
            if (RewardButton.gameObject.activeSelf != (canReward && !isFinish)) {
                RewardButton.gameObject.SetActive(canReward && !isFinish);
            }
            if (AmountBar.gameObject.activeSelf != (!canReward && !isFinish)) {
                AmountBar.gameObject.SetActive(!canReward && !isFinish);
            }
            if (ReachMax.gameObject.activeSelf != isFinish) {
                ReachMax.gameObject.SetActive(isFinish);
                // RewardContainer changes only together with ReachMax, so it flips exactly when
                // the finished state flips.
                RewardContainer.gameObject.SetActive(!isFinish);
            }
        }
        
        public void OnRewardButtonClick() {
            // Eligibility is checked again because the button can be clicked before the display
            // refreshes.
            if (UserService.CanCollectUserAchievementReward(UserAchievement)) {
                // The reward is copied into locals before collecting, so the callback credits the
                // values read here.
                int rewardAmount = UserAchievement.Achievement.RewardAmount;
                string rewardType = UserAchievement.Achievement.RewardType;
                EffectManager.UIPopGemEffect(RewardButton.transform.position, rewardAmount, () => {
                    UserService.EarnCurrency(rewardType, rewardAmount);
                    UserService.UpdateStatsAction("AchievementGems", rewardAmount);
                });
                // Collection is called right after the effect starts; EarnCurrency and the stats
                // update wait for the effect's callback.
                UserService.CollectUserAchievementReward(UserAchievement);
            }
        }

        /// <summary>
        /// Redraws the translated name before the base refresh runs.
        /// </summary>
        public override void RefreshLanguage() {
            OnRatingChanged();
            base.RefreshLanguage();
        }
    }
}
