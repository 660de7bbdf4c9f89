using System;
using System.Collections.Generic;
using System.Linq;
using Melsatra;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using SQLite4Unity3d;
using EVL.Models;
using EVL.Views;
using EVL.Managers;
using EVL.Business;
using UnityEngine.SceneManagement;

namespace EVL.Services {
    public partial class UserService {
        
        #region HUD
        /// <summary>
        /// Draws a fresh random threshold of taps before the next gem drops; skill 104 shortens it
        /// by its upgrade percentage.
        /// </summary>
        public void ResetGemTapCount() {
            UserData.CurrentGemTapCount = 0;
            if (UserPlayerSkillDict[104].Level > 0) {
                // Random.Range with ints excludes the max, hence the +1. Example: range 40..60
                // draws 50; a 20 percent upgrade gives Round(50 * 0.8) = 40 taps.
                UserData.RewardGemTapCount = (int) System.Math.Round((UnityEngine.Random.Range(GetGeneralConfig("GemTapCountMin"), GetGeneralConfig("GemTapCountMax") + 1) * (1f - UserPlayerSkillDict[104].CurrentPlayerSkillUpgrade.Amount / 100f)));
            } else {
                UserData.RewardGemTapCount = UnityEngine.Random.Range(GetGeneralConfig("GemTapCountMin"), GetGeneralConfig("GemTapCountMax") + 1);
            }
        }
        public void UpdateGemTapCount() {
            // Taps only count toward drops while the player is idle, so fights and other actions
            // never advance the counter.
            if (UserPlayer.ActionType != "Idle") {
                return;
            }
            UserData.CurrentGemTapCount++;
            if (UserData.CurrentGemTapCount >= UserData.RewardGemTapCount) {
                // The reset happens before the pop flag is set, so the next threshold is already
                // in place when the gem effect reacts.
                ResetGemTapCount();
                UserPlayer.TriggerPopGem = 1;
            }
        }
        public bool CanSpendIntel(long amount) {
            return UserData.UserIntel >= amount;
        }
        public void SpendIntel(long amount) {
            // Negative amounts are only logged and still applied, so a negative spend raises the
            // balance.
            lock (_currencyLock) {
                if (amount < 0) {
                    Debug.LogWarning("spend intel negative amount: " + amount);
                }
                UserData.UserIntel -= amount;
                UserDataDao.Save(UserData);
            }
        }
        public void EarnIntel(long amount) {
            lock (_currencyLock) {
                if (amount < 0) {
                    Debug.LogWarning("earn intel negative amount: " + amount);
                }
                UserData.UserIntel += amount;
                UserDataDao.Save(UserData);
                // Quest progress is counted only for earned intel, never for spent intel.
                UpdateQuestTask("GetIntel", amount);
            }
        }
        public bool CanSpendPhaseToken(long amount) {
            return UserData.UserPhaseToken >= amount;
        }
        public void SpendPhaseToken(long amount) {
            lock (_currencyLock) {
                if (amount < 0) {
                    Debug.LogWarning("spend phase token negative amount: " + amount);
                }
                UserData.UserPhaseToken -= amount;
                UserDataDao.Save(UserData);
            }
        }
        public void EarnPhaseToken(long amount) {
            lock (_currencyLock) {
                if (amount < 0) {
                    Debug.LogWarning("earn phase token negative amount: " + amount);
                }
                UserData.UserPhaseToken += amount;
                UserDataDao.Save(UserData);
            }
        }
        /// <summary>
        /// Same scheme as the gem threshold, driven by skill 103 and the intel config keys.
        /// </summary>
        public void ResetIntelTapCount() {
            UserData.CurrentIntelTapCount = 0;
            if (UserPlayerSkillDict[103].Level > 0) {
                UserData.RewardIntelTapCount = (int) System.Math.Round((UnityEngine.Random.Range(GetGeneralConfig("IntelTapCountMin"), GetGeneralConfig("IntelTapCountMax") + 1) * (1f - UserPlayerSkillDict[103].CurrentPlayerSkillUpgrade.Amount / 100f)));
            } else {
                UserData.RewardIntelTapCount = UnityEngine.Random.Range(GetGeneralConfig("IntelTapCountMin"), GetGeneralConfig("IntelTapCountMax") + 1);
            }
        }
        public void UpdateIntelTapCount() {
            if (UserPlayer.ActionType != "Idle") {
                return;
            }
            UserData.CurrentIntelTapCount++;
            if (UserData.CurrentIntelTapCount >= UserData.RewardIntelTapCount) {
                ResetIntelTapCount();
                UserPlayer.TriggerPopIntel = 1;
            }
        }
        public void CollectOfflineVaultCoin() {
            // Collecting only when positive avoids an empty save; the vault is zeroed after
            // crediting so it cannot be collected twice.
            if (UserData.OfflineVaultCoin > 0) {
                AddMassiveEarnCoin(UserData.OfflineVaultCoin);
                UserData.OfflineVaultCoin = 0;
                UserDataDao.Save(UserData);
            }

        }
        public void CheckUpdateMaxProfit(long amount) {
            // The news item fires only when the record is strictly beaten; equal profits do
            // nothing.
            if (UserStats.MaxPlayerInvestmentProfit < amount) {
                UserStats.MaxPlayerInvestmentProfit = amount;
                UserStatsDao.Save(UserStats);
                PushNews("NewMaxProfit");
            }
        }
        #endregion

        #region General Configuration

        /// <summary>
        /// Loaded once and cached; later changes to the table are not seen until the field is
        /// cleared.
        /// </summary>
        [Preload]
        public Dictionary<string, GeneralConfig> GeneralConfigDict {
            get {
                if (_GeneralConfigDict == null) {
                    // ToDictionary throws on duplicate keys, so each config key must be unique in
                    // the table.
                    _GeneralConfigDict = GeneralConfigDao.GetAll().ToDictionary(x => x.Key);
                }
                return _GeneralConfigDict;
            }
        }
        
        /// <summary>
        /// Missing keys yield 0, which makes a missing tap-count range produce a threshold of 0 and
        /// a drop on every tap.
        /// </summary>
        public int GetGeneralConfig(string key) {
            if (GeneralConfigDict.ContainsKey(key)) {
                return GeneralConfigDict[key].Value;
            } else {
                Debug.Log("general config " + key + " not found!");
                return 0;
            }
        }

        #endregion
        
        [Preload] public InitialConfig InitialConfig {
            get {
                if (_InitialConfig == null) {
                    // First() throws if the table is empty, so at least one row is required.
                    _InitialConfig = InitialConfigDao.GetAll().ToList().First();
                }
                return _InitialConfig;
            }
        }
        
        [Preload] public List<RushGemConfig> RushGemConfigList {
            get {
                if (_RushGemConfigList == null) {
                    _RushGemConfigList =  RushGemConfigDao.GetAll().ToList();
                }
                return _RushGemConfigList;
            }
        }
        
        /// <summary>
        /// Picks the first tier whose MaxPeriod covers the remaining time, so the list order must
        /// go from smallest to largest period; beyond all tiers the last tier applies. Example:
        /// multiplier 0.5 with 125 seconds gives Ceiling(62.5) = 63 gems.
        /// </summary>
        public int GetRushGem(int remainTime) {
            var rushGemConfig = RushGemConfigList.FirstOrDefault(x => x.MaxPeriod >= remainTime);
            if (rushGemConfig == null) {
                rushGemConfig = RushGemConfigList.Last();
            }
            return (int) System.Math.Ceiling(rushGemConfig.GemMultiplier * remainTime);
        }

        #region Finger Down
        public void UpdateFingerDown(bool flag){
            _fingerDown = flag;
        }
        #endregion

        public void UpdateOfflineVaultCoin(float elapsedOfflineGameTime) {
            // Absences under 300 seconds add nothing to the vault.
            if (elapsedOfflineGameTime < 300) {
                return;
            }
            // Buffs are excluded so offline income uses only the base rate.
            float valuePerSecond = GetActiveHenchmanEarnCoinPerSecond(false);
            // Skill 102 sets the vault cap. The existing balance plus new income is clamped to it.
            // Example: cap 1000, balance 800, 400 earned gives 1000.
            float vaultLimit = UserPlayerSkillDict[102].CurrentPlayerSkillUpgrade.Amount * OfflineCoinModifier;
            float deltaVaultChange = valuePerSecond * elapsedOfflineGameTime;
            int newOfflineVaultCoin = (int)System.Math.Min(vaultLimit, UserData.OfflineVaultCoin + deltaVaultChange);
            // A non-positive result leaves the stored vault unchanged.
            if(newOfflineVaultCoin > 0) {
                UserData.OfflineVaultCoin = newOfflineVaultCoin;
                UserDataDao.Save(UserData);
            }
        }
        
        #region Henchman
        public float GetActiveHenchmanEarnCoinPerSecond(bool withBuff = true) {
            float earnCoinPerSecond = 0;
            for (int i = 0; i < ActiveHenchmanList.Count; i++) {
                earnCoinPerSecond += GetEarnCoinPerSecond(ActiveHenchmanList[i], withBuff);
            }
            return earnCoinPerSecond;
        }
        
        public float GetEarnCoinPerSecond(UserHenchman userHenchman, bool withBuff = true) {
            if (userHenchman == null) {
                return 0;
            }
            // EarnCoinPeriod is in seconds, so earnings per period divided by it gives a
            // per-second rate. A period of zero makes the division by zero produce infinity or
            // NaN.
            return GetHenchmanEarnCoin(userHenchman, withBuff) / userHenchman.Henchman.EarnCoinPeriod;
        }
        
        public float GetTotalEarnCoinPerMin() {
            var totalEarnCoinPerMin = 0f;
            
            foreach(var userHenchman in ActiveHenchmanList) {
                // Dividing by the period in minutes gives the per-minute rate. Example: 50 coins
                // every 30 s is 50 / 0.5 = 100 per minute.
                totalEarnCoinPerMin += GetHenchmanEarnCoin(userHenchman, true) / (userHenchman.Henchman.EarnCoinPeriod/60f);
            }

            return totalEarnCoinPerMin;
        }
        
        public float GetTotalEarnIntelPerMin() {
            var totalEarnIntelPerMin = 0f;

            foreach(var userHenchman in ActiveHenchmanList) {
                totalEarnIntelPerMin += GetHenchmanEarnIntel(userHenchman, true) / (userHenchman.Henchman.EarnIntelPeriod/60f);
            }

            return totalEarnIntelPerMin;
        }
        #endregion
    }
}
