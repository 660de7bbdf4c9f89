/*
 * Lists the user's achievements as rows in a grid and keeps them in step with the panel's open and
 * close cycle. The first Init creates one row for each entry in UserAchievementDict. Later calls
 * reuse those rows and call Resubscribe on each, because Close clears every row's subscriptions.
 * Each Init also subscribes to the user's gem count and forwards changes to every row, then
 * refreshes the language.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using DG.Tweening;
using Melsatra;
using UnityEngine;
using UnityEngine.UI;
using EVL.Business;

namespace EVL.Views {
    public class AchievementMenuPanelView : BasePanelView {
        public LayoutGroup AchievementElementGrid;
        public GameObject AchievementElementPrefab;
        public Button SocialAchievementButton;
        public Text SocialAchievementText;
        
        public List<AchievementElementView> List = new List<AchievementElementView>();
        private bool _inited;

        public void Init() {
            SocialAchievementText.text = "Play Games Services Achievement";
            // The social achievement button stays hidden, and its click handler only logs.
            SocialAchievementButton.gameObject.SetActive(false);
            // Rows are built only on the first Init, so reopening the panel does not duplicate
            // them.
            if (!_inited) {
                _inited = true;
                List = UserService.UserAchievementDict.Values.Select(x => CreateElementView(x)).ToList();
            } else {
                foreach (var achievementElementView in List) {
                    achievementElementView.Resubscribe();
                }
            }
            // This subscription is added again on each Init.
            AddDisposable(PropertyWeakSubscription.Subscribe<UserData, long>(UserService.UserData, ()=>UserService.UserData.UserGem, OnUserGemChanged));
            RefreshLanguage();
        }

        public AchievementElementView CreateElementView(UserAchievement userAchievement) {
            GameObject newAchievementElement = GameObject.Instantiate(AchievementElementPrefab);
            // Parenting can change the scale, so it is reset to one afterwards.
            newAchievementElement.transform.SetParent(AchievementElementGrid.transform);
            newAchievementElement.transform.localScale = Vector3.one;
            AchievementElementView achievementElementView = newAchievementElement.GetComponent<AchievementElementView>();
            // The row is initialised here, so its subscriptions start as soon as it is created.
            achievementElementView.Init(userAchievement);
            return achievementElementView;
        }
        
        public void OnUserGemChanged() {
            foreach (var achievementElementView in List) {
                achievementElementView.OnUserGemChanged();
            }
        }

        public void OnServerMailButtonClick() {
            // Closing first clears the rows' subscriptions; the target panel is shown before its
            // Init runs.
            Close();
            SoundManager.PlayButtonGeneral();
            ViewManager.ServerMailMenuPanelView.Show();
            ViewManager.ServerMailMenuPanelView.Init();
        }

        public void OnSettingButtonClick() {
            Close();
            SoundManager.PlayButtonGeneral();
            ViewManager.SettingPanelView.Show();
            ViewManager.SettingPanelView.Init();
        }

        public void OnSocialAchievementButtonClick() {
            Debug.Log("open game center achievement");
        }

        public override void Close(bool transition = true) {
            // Rows stop reacting to data while closed until Init calls Resubscribe on them again.
            foreach (var achievementElementView in List) {
                achievementElementView.ClearDisposables();
            }
            base.Close(transition);    
        }

        public override void RefreshLanguage() {
            // Each row redraws its translated name before the panel's own base refresh.
            foreach (var achievementElementView in List) {
                achievementElementView.RefreshLanguage();
            }
            base.RefreshLanguage();
        }
    }
}
