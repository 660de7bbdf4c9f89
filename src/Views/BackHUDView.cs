/*
 * Builds the in-game HUD: a limited tap button, one button per active player skill, and health
 * bars for the agent and the henchman it fights. Init wires the tap callbacks, creates the skill
 * buttons, places both health bars above the characters' fight spots and then subscribes to the
 * agent. ResubscribeFightAgent rebuilds the subscriptions each time the agent's action type
 * changes and binds the health bars only while it is fighting. A tap press activates the BossTap
 * skill, updates the tap counters and pops any intel and gems the player has triggered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Melsatra;
using UnityEngine;
using UnityEngine.UI;
using EVL.Views;
using EVL.Managers;
using EVL.Business;

namespace EVL.Views {
    public class BackHUDView : BaseView {
        public LimitTapButton LimitTapButton;
        public Button TapButton;
        public LayoutGroup SkillButtonGird;
        public GameObject SkillButtonPrefab;
        public GameObject FightAgentContainer;
        public GameObject HenchmanHPContainer;
        public Image HenchmanHPBar;

        public GameObject AgentHPContainer;
        public Image AgentHPBar;

        public UserPlayerSkill BossTap { get; set; }
        public List<HUDSkillButtonView> List = new List<HUDSkillButtonView>();
        
        private Camera _uiCamera;
        
        
        public void Init() {
            // skill
            BossTap = UserService.GetUserPlayerSkill(101);
            // The pointer-up handler comes first, then the pointer-down handler; the plain
            // TapButton is hidden in favour of LimitTapButton.
            LimitTapButton.SetCallback(OnTapButtonPointerUp, OnTapButtonPointerDown);
            LimitTapButton.gameObject.SetActive(true);
            TapButton.gameObject.SetActive(false);
            // Only skills whose type is exactly "Active" get a button.
            List = UserService.UserPlayerSkillDict.Values.Where(x => x.PlayerSkill.PlayerSkillType == "Active").Select(x => CreateSkillButtonView(x)).ToList();
            
            // fight
            _uiCamera = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
            // The fight spot's world position is mapped to viewport coordinates (0 to 1) by the
            // main camera, then back to world space by the UI camera, so the bar sits over the
            // character on the UI canvas.
            var viewPortPos = Camera.main.WorldToViewportPoint(ViewManager.CharacterListView.AgentFightSpot.transform.position);
            var uiWorldPos = _uiCamera.ViewportToWorldPoint(viewPortPos);
            // The bar is raised 30 units above the mapped point.
            AgentHPContainer.transform.position = uiWorldPos + new Vector3(0, 30, 0);

            viewPortPos = Camera.main.WorldToViewportPoint(ViewManager.CharacterListView.HenchmanFightSpot.transform.position);
            uiWorldPos = _uiCamera.ViewportToWorldPoint(viewPortPos);
            HenchmanHPContainer.transform.position = uiWorldPos + new Vector3(0, 30, 0);
            // Must be set before ResubscribeFightAgent, which subscribes to this agent.
            UserAgent = UserService.UserAgent;
            ResubscribeFightAgent();
        }
        
        public HUDSkillButtonView CreateSkillButtonView(UserPlayerSkill userPlayerSkill) {
            GameObject newSkillButton = GameObject.Instantiate(SkillButtonPrefab);
            newSkillButton.transform.SetParent(SkillButtonGird.transform);
            newSkillButton.transform.localScale = Vector3.one;
            HUDSkillButtonView skillButtonView = newSkillButton.GetComponent<HUDSkillButtonView>();
            skillButtonView.Init(userPlayerSkill);
            return skillButtonView;
        }

        #region Fight
        
        public UserHenchman FightingHenchman { get; set; }
        public UserAgent UserAgent { get; set; }
        
        public void ResubscribeFightAgent() {
            // Clearing drops every earlier subscription, including the ActionType one re-added
            // below, so calls from the ActionType handler keep a single subscription of each kind.
            ClearDisposables();
            AddDisposable(PropertyWeakSubscription.Subscribe<UserAgent, string>(UserAgent, ()=>UserAgent.ActionType, OnAgentActionTypeChanged));
            FightingHenchman = UserService.UserData.FightingHenchman;
            // The bars are bound only when a henchman is set and the action type is exactly
            // "Fight"; otherwise the container is hidden.
            if (FightingHenchman != null && UserAgent.ActionType == "Fight") {
                AddDisposable(PropertyWeakSubscription.Subscribe<UserHenchman, int>(FightingHenchman, ()=>FightingHenchman.CurrentHealth, OnHenchmanHealthChanged, true));
                AddDisposable(PropertyWeakSubscription.Subscribe<UserAgent, int>(UserAgent, ()=>UserAgent.CurrentHealth, OnAgentHealthChanged, true));
                // These direct calls pass false, so the bars are set at once without a combat
                // effect or delay.
                OnHenchmanHealthChanged(false);
                OnAgentHealthChanged(false);
                FightAgentContainer.SetActive(true);
            } else {
                FightAgentContainer.SetActive(false);
            }
        }
        
        /// <summary>
        /// A true flag delays the update by 0.16 seconds through Invoke, which finds
        /// UpdateHenchmanHP by name; the fill is health over total, so 30 of 120 gives 0.25.
        /// </summary>
        public void OnHenchmanHealthChanged(object playCombatAnimation) {
            if ((bool)playCombatAnimation) {
                Invoke("UpdateHenchmanHP", 0.16f);
            } else {
                HenchmanHPBar.fillAmount = (FightingHenchman.CurrentHealth / (float) FightingHenchman.TotalHealth);
            }
        }
        
        private void UpdateHenchmanHP() {
            HenchmanHPBar.fillAmount = (FightingHenchman.CurrentHealth / (float) FightingHenchman.TotalHealth);
            // The effect at the henchman's spot shows the agent's damage, the hit the henchman
            // just took.
            EffectManager.CombatEffect(ViewManager.CharacterListView.HenchmanFightSpot.transform.position, UserAgent.CombatDamage, UserAgent.IsCriticalDamage);
        }
        
        public void OnAgentHealthChanged(object playCombatAnimation) {
            if ((bool)playCombatAnimation) {
                Invoke("UpdateAgentHP", 0.16f);
            } else {
                AgentHPBar.fillAmount = (UserAgent.CurrentHealth / (float) UserAgent.TotalHealth);
            }
        }
        
        private void UpdateAgentHP() {
            AgentHPBar.fillAmount = (UserAgent.CurrentHealth / (float) UserAgent.TotalHealth);
            // The effect at the agent's spot shows the henchman's damage.
            EffectManager.CombatEffect(ViewManager.CharacterListView.AgentFightSpot.transform.position, FightingHenchman.CombatDamage, FightingHenchman.IsCriticalDamage);
        }
        
        public void OnAgentActionTypeChanged() {
            // Entering a fight binds the health bars; leaving it drops them and hides the container.
            ResubscribeFightAgent();
        }
        #endregion

        #region Tap Button
        public void OnTapButtonPointerDown() {
            UserService.UpdateFingerDown(true);
            UserService.ActivePlayerSkill(BossTap);
            UserService.UpdateIntelTapCount();
            UserService.UpdateGemTapCount();
            // Pops run before the triggers are reset to zero, so each triggered amount is popped
            // once.
            PopCurrency("Intel", UserService.UserPlayer.TriggerPopIntel);
            PopCurrency("Gem", UserService.UserPlayer.TriggerPopGem);
            UserService.UserPlayer.TriggerPopIntel = UserService.UserPlayer.TriggerPopGem = 0;
        }

        /// <summary>
        /// A popped currency reaches the player when its pop ends.
        /// </summary>
        private void PopCurrency(string currencyType, int amount) {
            // Amounts of zero or less start no effect.
            if (amount > 0) {
                EffectManager.UIPopGemEffect(LimitTapButton.transform.position, amount, () => UserService.EarnCurrency(currencyType, amount));
            }
        }

        public void OnTapButtonPointerUp() {
            // Releasing only clears the finger-down flag.
            UserService.UpdateFingerDown(false);
        }
        #endregion
    }
}
