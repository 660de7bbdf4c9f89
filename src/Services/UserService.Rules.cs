/*
 * Keeps the player's whole game state in memory and applies the game's rules to it. Each [Preload]
 * property loads one table through its DAO on first read and caches it, and Preload reads all of
 * them up front by reflection. The currency, henchman, skill, quest, tutorial, achievement, mail
 * and news methods change those cached objects and save them at once, each group under its own
 * lock object. Spending and earning run through the currency methods and feed quest tasks and
 * achievements through UpdateQuestTask and UpdateStatsAction. Earn rates, combat and accuracy
 * combine the current upgrade row with skill bonuses, which RefreshHenchmanList rebuilds whenever
 * the set of active henchmen changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melsatra;
using Melsatra.Data;
using UnityEngine;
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
            // The save needs a row for skill 104, or the dictionary indexer throws.
            if (UserPlayerSkillDict[104].Level > 0) {
                // Random.Range with ints excludes the max, hence the +1. Example: range 40..60
                // draws 50; a 20 percent upgrade gives Round(50 * 0.8) = 40 taps.
                UserData.RewardGemTapCount = (int) System.Math.Round((UnityEngine.Random.Range(GetGeneralConfig("GemTapCountMin"), GetGeneralConfig("GemTapCountMax") + 1) * (1f - UserPlayerSkillDict[104].CurrentPlayerSkillUpgrade.Amount / 100f)));
            } else {
                // With no skill the drawn value is used unchanged. A range of 40..60 can give any
                // count from 40 to 60 inclusive.
                UserData.RewardGemTapCount = UnityEngine.Random.Range(GetGeneralConfig("GemTapCountMin"), GetGeneralConfig("GemTapCountMax") + 1);
            }
        }
        /// <summary>
        /// Called once per tap. The counter lives on the cached UserData, and this method never
        /// calls UserDataDao.Save, so it is written only when another method saves UserData.
        /// </summary>
        public void UpdateGemTapCount() {
            // Taps only count toward drops while the player is idle, so fights and other actions
            // never advance the counter.
            if (UserPlayer.ActionType != "Idle") {
                return;
            }
            UserData.CurrentGemTapCount++;
            // The >= comparison means a threshold of 0 triggers on the first idle tap.
            if (UserData.CurrentGemTapCount >= UserData.RewardGemTapCount) {
                // The reset happens before the pop flag is set, so the next threshold is already
                // in place when the gem effect reacts.
                ResetGemTapCount();
                UserPlayer.TriggerPopGem = 1;
            }
        }
        /// <summary>
        /// A bare check with no lock. SpendCurrency repeats it inside _currencyLock, so the check
        /// and the deduction happen together there.
        /// </summary>
        public bool CanSpendIntel(long amount) {
            return UserData.UserIntel >= amount;
        }
        /// <summary>
        /// Deducts without a balance check. Either pair it with CanSpendIntel or use
        /// SpendCurrency("Intel", ...), which refuses a shortfall.
        /// </summary>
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
        /// <summary>
        /// Same contract as SpendIntel: it logs a negative amount but applies it anyway, and it
        /// never checks the balance.
        /// </summary>
        public void SpendPhaseToken(long amount) {
            lock (_currencyLock) {
                if (amount < 0) {
                    Debug.LogWarning("spend phase token negative amount: " + amount);
                }
                UserData.UserPhaseToken -= amount;
                UserDataDao.Save(UserData);
            }
        }
        /// <summary>
        /// Unlike EarnIntel, no quest task is advanced here.
        /// </summary>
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
                // Example: a range of 100..120 draws 110, and a 25 percent upgrade gives Round(110
                // * 0.75) = Round(82.5) = 82, because Math.Round rounds halves to even. A 100
                // percent upgrade gives 0.
                UserData.RewardIntelTapCount = (int) System.Math.Round((UnityEngine.Random.Range(GetGeneralConfig("IntelTapCountMin"), GetGeneralConfig("IntelTapCountMax") + 1) * (1f - UserPlayerSkillDict[103].CurrentPlayerSkillUpgrade.Amount / 100f)));
            } else {
                UserData.RewardIntelTapCount = UnityEngine.Random.Range(GetGeneralConfig("IntelTapCountMin"), GetGeneralConfig("IntelTapCountMax") + 1);
            }
        }
        /// <summary>
        /// Same counting as UpdateGemTapCount, using the intel counters and TriggerPopIntel.
        /// </summary>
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
                // AddMassiveEarnCoin saves the new coin balance itself. The save below then stores
                // the emptied vault.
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
                // The record is saved before the news item is queued, so a news failure cannot
                // lose the new maximum.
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
            // The first call here loads the whole config table through GeneralConfigDict.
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
        
        /// <summary>
        /// Kept in table order, which GetRushGem depends on.
        /// </summary>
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
                // Last() throws on an empty list, so the table needs at least one tier.
                rushGemConfig = RushGemConfigList.Last();
            }
            // Ceiling rounds up, so with a positive multiplier any positive remaining time gives
            // at least one gem, and a time of 0 gives 0.
            return (int) System.Math.Ceiling(rushGemConfig.GemMultiplier * remainTime);
        }

        #region Finger Down
        public void UpdateFingerDown(bool fingerDown){
            // Only stores the flag; it has no other effect here.
            _fingerDown = fingerDown;
        }
        #endregion

        public void UpdateOfflineVaultCoin(float elapsedOfflineGameTime) {
            // Absences under 300 seconds add nothing to the vault.
            if (elapsedOfflineGameTime < 300) {
                return;
            }
            // A level-0 skill 102 has no upgrade, and so no vault.
            if (UserPlayerSkillDict[102].Level == 0) {
                return;
            }
            // Buffs are excluded so offline income uses only the base rate.
            float valuePerSecond = GetActiveHenchmanEarnCoinPerSecond(false);
            // Skill 102 sets the vault cap. The existing balance plus new income is clamped to it.
            // Example: cap 1000, balance 800, 400 earned gives 1000.
            float vaultLimit = UserPlayerSkillDict[102].CurrentPlayerSkillUpgrade.Amount * OfflineCoinModifier;
            float deltaVaultChange = valuePerSecond * elapsedOfflineGameTime;
            // The cast truncates, so 999.9 becomes 999. Min also lowers a balance that is already
            // above the cap. Example: cap 1000 times OfflineCoinModifier 1.2 makes the limit 1200.
            int newOfflineVaultCoin = (int)System.Math.Min(vaultLimit, UserData.OfflineVaultCoin + deltaVaultChange);
            // A non-positive result leaves the stored vault unchanged.
            if(newOfflineVaultCoin > 0) {
                UserData.OfflineVaultCoin = newOfflineVaultCoin;
                UserDataDao.Save(UserData);
            }
        }
        
        #region Henchman
        /// <summary>
        /// Only henchmen in spots are summed; idle ones earn nothing.
        /// </summary>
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
        
        /// <summary>
        /// No null check is needed because RefreshHenchmanList admits only non-null henchmen into
        /// ActiveHenchmanList. Buffs are always included, so this is 60 times
        /// GetActiveHenchmanEarnCoinPerSecond(true), give or take float rounding.
        /// </summary>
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
                // Same per-minute scheme with EarnIntelPeriod. Example: 10 intel every 120 s is 10
                // / 2 = 5 per minute.
                totalEarnIntelPerMin += GetHenchmanEarnIntel(userHenchman, true) / (userHenchman.Henchman.EarnIntelPeriod/60f);
            }

            return totalEarnIntelPerMin;
        }
        #endregion

        #region Start
        /// <summary>
        /// Reads every [Preload] property once, so the whole state is loaded at the start.
        /// </summary>
        public void Preload() {
            // NonPublic is included so the private [Preload] properties, such as UITextDict, load
            // as well. Reflection returns properties in no fixed order, which is why every getter
            // loads the properties it depends on by itself.
            _PreloadPropertyList = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(x => x.IsDefined(typeof(PreloadAttribute), true)).ToList();
            foreach (var property in _PreloadPropertyList) {
                // Reading the value runs the getter's lazy load; the value itself is discarded.
                property.GetValue(this, null);
            }
        }

        /// <summary>
        /// Every Create, Save and Remove is already written to the save, so a commit only records
        /// its time.
        /// </summary>
        public void CommitDatabase() {
            lock (_dbLock) {
                // Both values change inside _dbLock, so a reader holding that lock never sees the
                // flag cleared with an old time.
                _ShouldCommitDatabase = false;
                LastCommitDatabaseTime = Time.time;
            }
        }

        /// <summary>
        /// Sets the new player up from initial_config, marks the save inited and starts the first
        /// tutorial.
        /// </summary>
        public void InitGame(string playerName, int playerCharacterId) {
            // Each record is saved under its own lock: the player first, then the currencies. The
            // tutorial starts only after both locks are released.
            lock (_playerLock) {
                UserPlayer.PlayerName = playerName;
                UserPlayer.PlayerCharacterId = playerCharacterId;
                UserPlayerDao.Save(UserPlayer);
            }
            lock (_currencyLock) {
                // Overwrites the balances, so running this on a save that is already inited resets
                // coins, gems and intel to their starting values.
                UserData.UserCoin = InitialConfig.InitialCoin;
                UserData.UserGem = InitialConfig.InitialGem;
                UserData.UserIntel = InitialConfig.InitialIntel;
                UserData.Inited = true;
                UserDataDao.Save(UserData);
            }
            CheckStartTutorial("IntroDialog1");
        }
        #endregion

        #region User Data
        /// <summary>
        /// The tap thresholds are not stored, so each load draws new ones; the fighting henchman is
        /// the one whose saved action is a fight.
        /// </summary>
        [Preload] public UserData UserData {
            get {
                if (_UserData == null) {
                    // First() throws on an empty table, so the save must hold one UserData row.
                    _UserData = UserDataDao.GetAll().First();
                    // _UserData is set before these calls, so their own reads of UserData return
                    // it rather than loading again. They also load UserPlayerSkillDict and the
                    // general config.
                    ResetGemTapCount();
                    ResetIntelTapCount();
                    // Builds UserHenchmanDict if it is not loaded yet. Only the first fighting
                    // henchman is kept, and null means nobody is fighting.
                    _UserData.FightingHenchman = UserHenchmanDict.Values.FirstOrDefault(x => x.ActionType == "Fight");
                }
                return _UserData;
            }
        }

        [Preload] public UserStats UserStats {
            get {
                if (_UserStats == null) {
                    // Needs at least one stats row; First() throws otherwise.
                    _UserStats = UserStatsDao.GetAll().First();
                }
                return _UserStats;
            }
        }

        [Preload] public UserPlayer UserPlayer {
            get {
                if (_UserPlayer == null) {
                    // Needs at least one player row; First() throws otherwise.
                    _UserPlayer = UserPlayerDao.GetAll().First();
                }
                return _UserPlayer;
            }
        }

        public bool CanSpendCoin(long amount) {
            return UserData.UserCoin >= amount;
        }
        /// <summary>
        /// Unlike intel and phase tokens, a negative amount is not logged; it simply lowers the
        /// balance. No quest task is advanced.
        /// </summary>
        public void EarnCoin(long amount) {
            lock (_currencyLock) {
                UserData.UserCoin += amount;
                UserDataDao.Save(UserData);
            }
        }
        public bool CanSpendGem(long amount) {
            return UserData.UserGem >= amount;
        }
        public void EarnGem(long amount) {
            lock (_currencyLock) {
                UserData.UserGem += amount;
                UserDataDao.Save(UserData);
            }
        }
        /// <summary>
        /// Type names are matched exactly, case included.
        /// </summary>
        public bool CanSpendCurrency(string currencyType, long amount) {
            switch (currencyType) {
                case "Coin": return CanSpendCoin(amount);
                case "Gem": return CanSpendGem(amount);
                case "Intel": return CanSpendIntel(amount);
                case "PhaseToken": return CanSpendPhaseToken(amount);
            }
            // Unknown currency types give false, so SpendCurrency refuses them.
            return false;
        }
        /// <summary>
        /// A shortfall spends nothing and returns false.
        /// </summary>
        public bool SpendCurrency(string currencyType, long amount) {
            lock (_currencyLock) {
                // C# locks are reentrant, so the Can* checks that run here under the same
                // _currencyLock do not block.
                if (!CanSpendCurrency(currencyType, amount)) {
                    return false;
                }
                switch (currencyType) {
                    case "Coin": UserData.UserCoin -= amount; break;
                    case "Gem": UserData.UserGem -= amount; break;
                    case "Intel": UserData.UserIntel -= amount; break;
                    case "PhaseToken": UserData.UserPhaseToken -= amount; break;
                }
                UserDataDao.Save(UserData);
                return true;
            }
        }
        /// <summary>
        /// An unknown type does nothing, and nothing is logged.
        /// </summary>
        public void EarnCurrency(string currencyType, long amount) {
            switch (currencyType) {
                case "Coin": EarnCoin(amount); break;
                case "Gem": EarnGem(amount); break;
                case "Intel": EarnIntel(amount); break;
                case "PhaseToken": EarnPhaseToken(amount); break;
            }
        }
        public void AddMassiveEarnCoin(long amount) {
            EarnCoin(amount);
        }
        /// <summary>
        /// Sums two cap bonuses on top of 1. Example: 0.1 and 0.2 give 1.3, so an upgrade amount of
        /// 1000 allows a vault of 1300.
        /// </summary>
        public float OfflineCoinModifier {
            get { return 1f + _offlineCoinCapUp + offlineCoinCapUp; }
        }
        #endregion

        #region Text
        /// <summary>
        /// The saved choice first; with none saved, the device language, as the loading views do.
        /// </summary>
        public string CurrentLanguage {
            get {
                // A detected language is cached only in the field. Only SetLanguage writes
                // PlayerPrefs, so detection runs again on the next launch until a choice is made.
                if (_CurrentLanguage == "") {
                    if (PlayerPrefs.HasKey("language")) {
                        _CurrentLanguage = PlayerPrefs.GetString("language");
                    } else if (Application.systemLanguage == SystemLanguage.ChineseTraditional) {
                        _CurrentLanguage = Language.zhTW;
                    } else if (Application.systemLanguage == SystemLanguage.ChineseSimplified) {
                        _CurrentLanguage = Language.zhCN;
                    } else {
                        _CurrentLanguage = Language.EN;
                    }
                }
                return _CurrentLanguage;
            }
        }
        public void SetLanguage(string language) {
            _CurrentLanguage = language;
            // The text lookups read CurrentLanguage on every call, so later texts follow the new
            // language at once.
            PlayerPrefs.SetString("language", language);
        }
        /// <summary>
        /// Any language other than the two Chinese codes, including an unrecognised saved value,
        /// falls back to English.
        /// </summary>
        private string GetText(string textEN, string textZHTW, string textZHCN) {
            switch (CurrentLanguage) {
                case Language.zhTW: return textZHTW;
                case Language.zhCN: return textZHCN;
            }
            return textEN;
        }

        [Preload] private Dictionary<string, UIText> UITextDict {
            get {
                if (_UITextDict == null) {
                    // ToDictionary throws if two rows share a UITextName.
                    _UITextDict = UITextDao.GetAll().ToDictionary(x => x.UITextName);
                }
                return _UITextDict;
            }
        }
        [Preload] private List<OtherText> OtherTextList {
            get {
                if (_OtherTextList == null) {
                    _OtherTextList = OtherTextDao.GetAll().ToList();
                }
                return _OtherTextList;
            }
        }
        [Preload] private List<HenchmanText> HenchmanTextList {
            get {
                if (_HenchmanTextList == null) {
                    _HenchmanTextList = HenchmanTextDao.GetAll().ToList();
                }
                return _HenchmanTextList;
            }
        }

        /// <summary>
        /// A missing key gives an empty text.
        /// </summary>
        public string GetUIText(string key) {
            UIText uiText;
            if (!UITextDict.TryGetValue(key, out uiText)) {
                Debug.Log("ui text " + key + " not found!");
                return string.Empty;
            }
            return GetText(uiText.TextEN, uiText.TextZHTW, uiText.TextZHCN);
        }
        public string GetOtherText(string type, int referenceId) {
            // A linear search over all rows on every call. A type and id pair with no row gives an
            // empty string, like a missing UI key.
            _otherText = OtherTextList.FirstOrDefault(x => x.OtherTextType == type && x.ReferenceId == referenceId);
            return _otherText == null ? string.Empty : GetText(_otherText.TextEN, _otherText.TextZHTW, _otherText.TextZHCN);
        }
        public string GetHenchmanText(string type, int henchmanId) {
            // Same lookup as GetOtherText, matched on henchman id instead of reference id.
            _henchmanText = HenchmanTextList.FirstOrDefault(x => x.HenchmanTextType == type && x.HenchmanId == henchmanId);
            return _henchmanText == null ? string.Empty : GetText(_henchmanText.TextEN, _henchmanText.TextZHTW, _henchmanText.TextZHCN);
        }
        #endregion

        #region Tutorial
        [Preload] private Dictionary<string, UserTutorial> UserTutorialDictionary {
            get {
                if (_UserTutorialDictionary == null) {
                    // Keyed by TutorialName. GetUserTutorial adds names to it, so it grows as new
                    // tutorials are asked for.
                    _UserTutorialDictionary = UserTutorialDao.GetAll().ToDictionary(x => x.TutorialName);
                }
                return _UserTutorialDictionary;
            }
        }
        /// <summary>
        /// A tutorial the save has no row for is created in the "None" state.
        /// </summary>
        public UserTutorial GetUserTutorial(string name) {
            // UpdateTutorial already holds _tutorialLock when it calls this. Monitor locks are
            // reentrant, so taking the lock again does not block.
            lock (_tutorialLock) {
                UserTutorial userTutorial;
                if (!UserTutorialDictionary.TryGetValue(name, out userTutorial)) {
                    userTutorial = new UserTutorial { TutorialName = name, ActionType = "None" };
                    // Create goes through UserTutorialDao.Create, which caches the new object by
                    // name. Adding it here keeps this dictionary and that cache in step.
                    userTutorial.Create();
                    UserTutorialDictionary.Add(name, userTutorial);
                }
                return userTutorial;
            }
        }
        public bool IsTutorialStarted(string name) {
            return GetUserTutorial(name).ActionType == "Started";
        }
        public bool IsTutorialFinished(string name) {
            return GetUserTutorial(name).ActionType == "Finished";
        }
        /// <summary>
        /// Starts a tutorial still in "None"; returns whether it started.
        /// </summary>
        public bool CheckStartTutorial(string name) {
            return UpdateTutorial(name, "Started");
        }
        /// <summary>
        /// Finishes a tutorial not yet finished, started or not (a step can be skipped).
        /// </summary>
        public bool CheckFinishTutorial(string name) {
            return UpdateTutorial(name, "Finished");
        }
        private bool UpdateTutorial(string name, string actionType) {
            lock (_tutorialLock) {
                var userTutorial = GetUserTutorial(name);
                // Steps only move forward: None, Started, Finished.
                if (userTutorial.ActionType == "Finished" || userTutorial.ActionType == actionType) {
                    return false;
                }
                // Example: from None, CheckFinishTutorial jumps straight to Finished and returns
                // true. A Started tutorial asked to start again returns false, and so does a
                // Finished one asked for anything.
                userTutorial.ActionType = actionType;
                userTutorial.Save();
                return true;
            }
        }
        #endregion

        #region Henchman Data
        [Preload] private Dictionary<int, Henchman> HenchmanDict {
            get {
                if (_HenchmanDict == null) {
                    // Other lookups index this directly, so a henchman id with no row in the
                    // henchman table throws.
                    _HenchmanDict = HenchmanDao.GetAll().ToDictionary(x => x.HenchmanId);
                }
                return _HenchmanDict;
            }
        }
        [Preload] private List<HenchmanUpgrade> HenchmanUpgradeList {
            get {
                if (_HenchmanUpgradeList == null) {
                    _HenchmanUpgradeList = HenchmanUpgradeDao.GetAll().ToList();
                }
                return _HenchmanUpgradeList;
            }
        }
        [Preload] private List<HenchmanSkill> HenchmanSkillList {
            get {
                if (_HenchmanSkillList == null) {
                    _HenchmanSkillList = HenchmanSkillDao.GetAll().ToList();
                }
                return _HenchmanSkillList;
            }
        }
        [Preload] private List<HenchmanSkillLevel> HenchmanSkillLevelList {
            get {
                if (_HenchmanSkillLevelList == null) {
                    _HenchmanSkillLevelList = HenchmanSkillLevelDao.GetAll().ToList();
                }
                return _HenchmanSkillLevelList;
            }
        }
        [Preload] public ObservableDictionary<int, UserHenchman> UserHenchmanDict {
            get {
                if (_UserHenchmanDict == null) {
                    _UserHenchmanDict = new ObservableDictionary<int, UserHenchman>();
                    foreach (var userHenchman in UserHenchmanDao.GetAll()) {
                        // Every saved henchman needs a row in the henchman table; the indexer
                        // throws otherwise.
                        userHenchman.Henchman = HenchmanDict[userHenchman.HenchmanId];
                        // Each henchman holds a reference to the same shared upgrade and
                        // skill-level lists.
                        userHenchman.HenchmanUpgradeList = HenchmanUpgradeList;
                        userHenchman.HenchmanSkillLevelList = HenchmanSkillLevelList;
                        // The skill comes from the henchman's first skill-level row. A henchman
                        // with no such row gets no skill. A row whose HenchmanSkillId matches no
                        // skill makes First throw.
                        var skillLevel = HenchmanSkillLevelList.FirstOrDefault(x => x.HenchmanId == userHenchman.HenchmanId);
                        userHenchman.HenchmanSkill = skillLevel == null ? null : HenchmanSkillList.First(x => x.HenchmanSkillId == skillLevel.HenchmanSkillId);
                        // Add throws on a duplicate HenchmanId.
                        _UserHenchmanDict.Add(userHenchman.HenchmanId, userHenchman);
                    }
                }
                return _UserHenchmanDict;
            }
        }
        [Preload] public List<UserHenchmanSpot> UserHenchmanSpotList {
            get {
                if (_UserHenchmanSpotList == null) {
                    // Sorting by Spot gives ActiveHenchmanList its order.
                    _UserHenchmanSpotList = UserHenchmanSpotDao.GetAll().OrderBy(x => x.Spot).ToList();
                    foreach (var userHenchmanSpot in _UserHenchmanSpotList) {
                        // GetUserHenchman returns null for an id with no entry, such as the 0 that
                        // DismissHenchman stores for an empty spot, and those spots are then left
                        // out of the active list.
                        userHenchmanSpot.UserHenchman = GetUserHenchman(userHenchmanSpot.HenchmanId);
                    }
                }
                return _UserHenchmanSpotList;
            }
        }
        /// <summary>
        /// The henchmen in a spot, in spot order.
        /// </summary>
        [Preload] public List<UserHenchman> ActiveHenchmanList {
            get {
                if (_ActiveHenchmanList == null) {
                    // RefreshHenchmanList fills both lists at once, so reading either one builds
                    // the other as well.
                    RefreshHenchmanList();
                }
                return _ActiveHenchmanList;
            }
        }
        /// <summary>
        /// The owned henchmen in no spot, best first.
        /// </summary>
        public List<UserHenchman> IdleHenchmanList {
            get {
                if (_IdleHenchmanList == null) {
                    RefreshHenchmanList();
                }
                return _IdleHenchmanList;
            }
        }
        [Preload] public UserAgent UserAgent {
            get {
                if (_UserAgent == null) {
                    // Needs at least one agent row; First() throws otherwise.
                    _UserAgent = UserAgentDao.GetAll().First();
                }
                return _UserAgent;
            }
        }

        private void RefreshHenchmanList() {
            lock (_henchmanLock) {
                // The lists are cleared and refilled rather than replaced, so callers that keep a
                // reference see the new contents.
                _ActiveHenchmanList = _ActiveHenchmanList ?? new List<UserHenchman>();
                _IdleHenchmanList = _IdleHenchmanList ?? new List<UserHenchman>();
                _ActiveHenchmanList.Clear();
                _ActiveHenchmanList.AddRange(UserHenchmanSpotList.Where(x => x.UserHenchman != null).Select(x => x.UserHenchman));
                _IdleHenchmanList.Clear();
                // Only owned henchmen in no spot count as idle; an unowned henchman is in neither
                // list.
                _IdleHenchmanList.AddRange(UserHenchmanDict.Values.Where(x => x.IsOwned && !_ActiveHenchmanList.Contains(x)));
                _IdleHenchmanList.Sort(UserHenchman.DescendingSort());
            }
            // Runs after _henchmanLock is released. It takes _buffLock and reads
            // _ActiveHenchmanList directly, so it must follow the refill above.
            RefreshHenchmanSkill();
        }

        /// <summary>
        /// The skill of each active henchman raises, by its amount in percent, the henchmen of its
        /// class up to its rank (the skill's name says what it raises). The per-henchman
        /// dictionaries hold these skills; nothing sets either field of a group pair, and the
        /// modifiers read their sum.
        /// </summary>
        private void RefreshHenchmanSkill() {
            lock (_buffLock) {
                // All four start empty, so the skill of a henchman that left its spot stops
                // counting as soon as this runs.
                _earnBoostUp = new Dictionary<int, float>();
                _combatUp = new Dictionary<int, float>();
                _accuracyUp = new Dictionary<int, float>();
                _healthUp = new Dictionary<int, float>();
                foreach (var owner in _ActiveHenchmanList.Where(x => x.HenchmanSkill != null && x.HenchmanSkillLevel != null)) {
                    // Any skill name other than the first three goes into _healthUp.
                    var modifierDict = owner.HenchmanSkill.Name == "EarnBoostUp" ? _earnBoostUp : owner.HenchmanSkill.Name == "CombatUp" ? _combatUp
                        : owner.HenchmanSkill.Name == "AccuracyUp" ? _accuracyUp : _healthUp;
                    // Example: a rank 3 owner with amount 10 adds 0.1 to every henchman of its
                    // type at rank 3 or below, itself included. Two such owners add 0.2 in total.
                    foreach (var henchman in HenchmanDict.Values.Where(x => x.HenchmanType == owner.Henchman.HenchmanType && x.Rank <= owner.Henchman.Rank)) {
                        modifierDict[henchman.HenchmanId] = GetModifier(modifierDict, henchman.HenchmanId) + owner.HenchmanSkillLevel.Amount / 100f;
                    }
                }
            }
        }
        private float GetModifier(Dictionary<int, float> modifierDict, int henchmanId) {
            float modifier;
            // A null dictionary, as before the first refresh, or an id with no entry gives 0.
            return modifierDict != null && modifierDict.TryGetValue(henchmanId, out modifier) ? modifier : 0f;
        }
        private HenchmanUpgrade GetCurrentHenchmanUpgrade(UserHenchman userHenchman) {
            // First throws if no upgrade row matches the henchman's growth type and current level.
            return HenchmanUpgradeList.First(x => x.GrowthType == userHenchman.Henchman.GrowthType && x.Level == userHenchman.Level);
        }

        public float GetHenchmanEarnCoin(UserHenchman userHenchman, bool withBuff = true) {
            // Example: 100 coins per period with an earn modifier of 1.3 gives about 130. With
            // withBuff false it gives 100.
            return GetCurrentHenchmanUpgrade(userHenchman).EarnCoin * (withBuff ? EarnBoostModifier(userHenchman) : 1f);
        }
        public float GetHenchmanEarnIntel(UserHenchman userHenchman, bool withBuff = true) {
            return GetCurrentHenchmanUpgrade(userHenchman).EarnIntel * (withBuff ? EarnBoostModifier(userHenchman) : 1f);
        }
        public float EarnBoostModifier(UserHenchman userHenchman) {
            // Example: a skill bonus of 0.2 and no group bonus give 1.2.
            return 1f + GetModifier(_earnBoostUp, userHenchman.HenchmanId) + _earnBoostUpGroup + earnBoostUpGroup;
        }
        public float CombatModifier(UserHenchman userHenchman) {
            return 1f + GetModifier(_combatUp, userHenchman.HenchmanId) + _combatUpGroup + combatUpGroup;
        }
        public float AccuracyModifier(UserHenchman userHenchman) {
            // No 1 is added here, because this value is added to the base accuracy rather than
            // multiplied with it.
            return GetModifier(_accuracyUp, userHenchman.HenchmanId);
        }
        public float GetBaseAccuracy(UserHenchman userHenchman) {
            return GetCurrentHenchmanUpgrade(userHenchman).Accuracy;
        }
        /// <summary>
        /// The base accuracy plus the modifier, capped at 1 unless asked not to be.
        /// </summary>
        public float GetActiveAccuracy(UserHenchman userHenchman, bool capped = true) {
            var accuracy = GetBaseAccuracy(userHenchman) + AccuracyModifier(userHenchman);
            // Example: base 0.85 plus 0.2 is 1.05, which is returned as 1 when capped.
            return capped ? System.Math.Min(1f, accuracy) : accuracy;
        }
        public long GetCombatMin(UserHenchman userHenchman) {
            // The cast truncates toward zero: 15 times 1.3 is about 19.5 and is stored as 19.
            return (long) (GetCurrentHenchmanUpgrade(userHenchman).CombatMin * CombatModifier(userHenchman));
        }
        public long GetCombatMax(UserHenchman userHenchman) {
            return (long) (GetCurrentHenchmanUpgrade(userHenchman).CombatMax * CombatModifier(userHenchman));
        }
        #endregion

        #region Henchman Actions
        public UserHenchman GetUserHenchman(int henchmanId) {
            UserHenchman userHenchman;
            // Null for an unknown id, unlike GetHenchman, whose indexer throws.
            return UserHenchmanDict.TryGetValue(henchmanId, out userHenchman) ? userHenchman : null;
        }
        public Henchman GetHenchman(int henchmanId) {
            return HenchmanDict[henchmanId];
        }
        /// <summary>
        /// A random henchman above rank 3, or null when there is none.
        /// </summary>
        public Henchman GetRandomPremiumHenchman() {
            var premiumList = HenchmanDict.Values.Where(x => x.Rank > 3).ToList();
            // Random.Range with ints excludes the maximum, so every index from 0 to Count - 1 can
            // be drawn.
            return premiumList.Count == 0 ? null : premiumList[UnityEngine.Random.Range(0, premiumList.Count)];
        }
        public UserHenchmanSpot GetUserHenchmanSpot(UserHenchman userHenchman) {
            return UserHenchmanSpotList.FirstOrDefault(x => x.UserHenchman == userHenchman);
        }
        public UserHenchman GetPrevActiveHenchman(UserHenchman userHenchman) {
            return GetNeighbourHenchman(ActiveHenchmanList, userHenchman, -1);
        }
        public UserHenchman GetNextActiveHenchman(UserHenchman userHenchman) {
            return GetNeighbourHenchman(ActiveHenchmanList, userHenchman, 1);
        }
        public UserHenchman GetPrevIdleHenchman(UserHenchman userHenchman) {
            return GetNeighbourHenchman(IdleHenchmanList, userHenchman, -1);
        }
        public UserHenchman GetNextIdleHenchman(UserHenchman userHenchman) {
            return GetNeighbourHenchman(IdleHenchmanList, userHenchman, 1);
        }
        /// <summary>
        /// Paging wraps around at both ends.
        /// </summary>
        private UserHenchman GetNeighbourHenchman(List<UserHenchman> list, UserHenchman userHenchman, int step) {
            if (list.Count == 0) {
                // An empty list returns the given henchman unchanged.
                return userHenchman;
            }
            // Adding Count before the modulo keeps the index non-negative. Example: with Count 4,
            // index 0 and step -1 give (0 - 1 + 4) % 4 = 3. A henchman not in the list has index
            // -1, so step 1 gives entry 0 and step -1 gives entry 2.
            return list[(list.IndexOf(userHenchman) + step + list.Count) % list.Count];
        }
        /// <summary>
        /// The spot's henchman and the skills it brings are set before its id, which the spot's
        /// rows watch.
        /// </summary>
        public void DismissHenchman(UserHenchman userHenchman) {
            lock (_henchmanLock) {
                var userHenchmanSpot = GetUserHenchmanSpot(userHenchman);
                if (userHenchmanSpot == null) {
                    return;
                }
                userHenchmanSpot.UserHenchman = null;
                // RefreshHenchmanList takes _henchmanLock again; because the lock is reentrant,
                // this does not block.
                RefreshHenchmanList();
                // 0 is the id stored for an empty spot.
                userHenchmanSpot.HenchmanId = 0;
                UserHenchmanSpotDao.Save(userHenchmanSpot);
            }
        }
        public void AssignHenchman(UserHenchman userHenchman, UserHenchmanSpot userHenchmanSpot) {
            lock (_henchmanLock) {
                userHenchmanSpot.UserHenchman = userHenchman;
                RefreshHenchmanList();
                // The same order as in DismissHenchman: the reference and the skill refresh come
                // first, then the id and the save.
                userHenchmanSpot.HenchmanId = userHenchman.HenchmanId;
                UserHenchmanSpotDao.Save(userHenchmanSpot);
            }
        }
        /// <summary>
        /// Pays the next level's cost; at the top level, or short of it, nothing changes.
        /// </summary>
        public void UpgradeHenchman(UserHenchman userHenchman) {
            lock (_henchmanLock) {
                var nextHenchmanUpgrade = userHenchman.NextHenchmanUpgrade;
                // SpendCurrency takes _currencyLock inside _henchmanLock. The short-circuit stops
                // any payment when there is no next level.
                if (nextHenchmanUpgrade == null || !SpendCurrency(nextHenchmanUpgrade.UpgradeCurrencyType, nextHenchmanUpgrade.UpgradeCurrencyCost)) {
                    return;
                }
                userHenchman.Level = nextHenchmanUpgrade.Level;
                UserHenchmanDao.Save(userHenchman);
            }
            // Quest and achievement counting runs after the lock is released, and only after a
            // paid upgrade.
            UpdateQuestTask("UpgradeHenchman", 1);
            UpdateStatsAction("HenchmanUpgrade", 1);
        }
        /// <summary>
        /// Pays the gems and sends the wounded henchman back to idle at full health.
        /// </summary>
        public void RecoverHenchman(UserHenchman userHenchman, int gem) {
            lock (_henchmanLock) {
                if (!SpendCurrency("Gem", gem)) {
                    return;
                }
                userHenchman.CurrentHealth = userHenchman.TotalHealth;
                // The Idle animation length comes from the config key IdleAnimationTime.
                userHenchman.ActionRemainTime = GetHenchmanAnimationTime("Idle");
                userHenchman.ActionType = "Idle";
                UserHenchmanDao.Save(userHenchman);
            }
        }
        /// <summary>
        /// Charges the cost (nothing when currencyType is empty) and gives the henchman. One already
        /// owned raises its skill level instead, up to 5, and the refs return its skill's name and
        /// the new level.
        /// </summary>
        public bool GachaHenchman(string currencyType, long cost, ref string skillName, ref int skillLevel, int henchmanId) {
            lock (_henchmanLock) {
                var userHenchman = GetUserHenchman(henchmanId);
                // An unknown id returns false before anything is charged. An empty currency type
                // skips payment, as for a free pull.
                if (userHenchman == null || (currencyType != string.Empty && !SpendCurrency(currencyType, cost))) {
                    return false;
                }
                if (userHenchman.IsOwned) {
                    // Example: a henchman at skill level 5 stays at 5, yet the pull is still paid
                    // for and counted.
                    userHenchman.SkillLevel = System.Math.Min(5, userHenchman.SkillLevel + 1);
                    skillName = GetHenchmanText("HenchmanSkillName", henchmanId);
                    skillLevel = userHenchman.SkillLevel;
                } else {
                    userHenchman.Level = 1;
                    // Both earn timers start at a full period, so the first coins and intel arrive
                    // one period after the pull.
                    userHenchman.EarnCoinRemainTime = userHenchman.Henchman.EarnCoinPeriod;
                    userHenchman.EarnIntelRemainTime = userHenchman.Henchman.EarnIntelPeriod;
                    userHenchman.ActionRemainTime = GetHenchmanAnimationTime("Idle");
                    userHenchman.ActionType = "Idle";
                    userHenchman.IsNew = true;
                    userHenchman.IsOwned = true;
                }
                UserHenchmanDao.Save(userHenchman);
                // Moves a newly owned henchman into the idle list and rebuilds the skill bonuses.
                RefreshHenchmanList();
            }
            // Counted for both outcomes, a new henchman or a skill level raise.
            UpdateQuestTask("GetGachaCount", 1);
            return true;
        }
        public bool IsHenchmanOwned(int henchmanId) {
            // An id with no entry gives null from GetUserHenchman, so reading IsOwned on it
            // throws.
            return GetUserHenchman(henchmanId).IsOwned;
        }
        public int GetOwnedHenchmanCount(int rank) {
            // Counts owned henchmen whether they are active or idle.
            return UserHenchmanDict.Values.Count(x => x.IsOwned && x.Henchman.Rank == rank);
        }
        public int GetOwnedHenchmanCount(string henchmanType) {
            return UserHenchmanDict.Values.Count(x => x.IsOwned && x.Henchman.HenchmanType == henchmanType);
        }
        /// <summary>
        /// Seconds an action's animation runs, from the config key action type + "AnimationTime".
        /// </summary>
        public int GetHenchmanAnimationTime(string actionType) {
            // Example: "Fight" reads the key FightAnimationTime. A missing key gives 0.
            return GetGeneralConfig(actionType + "AnimationTime");
        }
        #endregion

        #region Player Skill
        [Preload] private List<PlayerSkill> PlayerSkillList {
            get {
                if (_PlayerSkillList == null) {
                    _PlayerSkillList = PlayerSkillDao.GetAll().ToList();
                }
                return _PlayerSkillList;
            }
        }
        [Preload] private List<PlayerSkillUpgrade> PlayerSkillUpgradeList {
            get {
                if (_PlayerSkillUpgradeList == null) {
                    _PlayerSkillUpgradeList = PlayerSkillUpgradeDao.GetAll().ToList();
                }
                return _PlayerSkillUpgradeList;
            }
        }
        [Preload] public Dictionary<int, UserPlayerSkill> UserPlayerSkillDict {
            get {
                if (_UserPlayerSkillDict == null) {
                    // Keyed by PlayerSkillId, which is why callers index it with ids such as 101
                    // to 104, 301 and 302.
                    _UserPlayerSkillDict = UserPlayerSkillDao.GetAll().ToDictionary(x => x.PlayerSkillId);
                    foreach (var userPlayerSkill in _UserPlayerSkillDict.Values) {
                        // Every saved skill needs a matching row in the skill table, or First
                        // throws.
                        userPlayerSkill.PlayerSkill = PlayerSkillList.First(x => x.PlayerSkillId == userPlayerSkill.PlayerSkillId);
                        userPlayerSkill.PlayerSkillUpgradeList = PlayerSkillUpgradeList;
                    }
                }
                return _UserPlayerSkillDict;
            }
        }
        public UserPlayerSkill GetUserPlayerSkill(int playerSkillId) {
            // Throws for an id with no saved row.
            return UserPlayerSkillDict[playerSkillId];
        }
        /// <summary>
        /// The boss tap (skill 101) earns the coins its level gives, raised by the boss tap
        /// modifiers, and counts for the GetBossTap quest task and the BossTap achievement.
        /// </summary>
        public void ActivePlayerSkill(UserPlayerSkill userPlayerSkill) {
            // Only skill 101 does anything here. A level with no upgrade row returns early, before
            // any tap is counted.
            if (userPlayerSkill.PlayerSkillId != 101 || userPlayerSkill.CurrentPlayerSkillUpgrade == null) {
                return;
            }
            lock (_playerSkillLock) {
                // Only the counter is guarded by _playerSkillLock. The earning below runs outside
                // it, under _currencyLock.
                _currentBossTap++;
            }
            // Example: an amount of 200 with bonuses of 0.1 and 0.15 earns (long)(200 * 1.25) =
            // 250 coins.
            EarnCoin((long) (userPlayerSkill.CurrentPlayerSkillUpgrade.Amount * (1f + _bossTapUp + bossTapUp)));
            UpdateQuestTask("GetBossTap", 1);
            // The BossTap achievement counts taps, not coins.
            UpdateStatsAction("BossTap", 1);
        }
        /// <summary>
        /// Pays the next level's cost; at the top level, or short of it, nothing changes.
        /// </summary>
        public void UpgradeUserPlayerSkill(UserPlayerSkill userPlayerSkill) {
            lock (_playerSkillLock) {
                var nextPlayerSkillUpgrade = userPlayerSkill.NextPlayerSkillUpgrade;
                if (nextPlayerSkillUpgrade == null || !SpendCurrency(nextPlayerSkillUpgrade.UpgradeCurrencyType, nextPlayerSkillUpgrade.UpgradeCurrencyCost)) {
                    return;
                }
                userPlayerSkill.Level = nextPlayerSkillUpgrade.Level;
                userPlayerSkill.Save();
            }
            // Of all skill upgrades, only the boss tap's advances a quest task.
            if (userPlayerSkill.PlayerSkillId == 101) {
                UpdateQuestTask("UpgradeBossTap", 1);
            }
        }
        /// <summary>
        /// Ends every running skill and its cooldown.
        /// </summary>
        public void RefreshAllPlayerSkill() {
            lock (_playerSkillLock) {
                foreach (var userPlayerSkill in UserPlayerSkillDict.Values) {
                    userPlayerSkill.ActionType = "Idle";
                    // Idle with 0 time left means no effect or cooldown is running. Each skill is
                    // saved separately.
                    userPlayerSkill.ActionRemainTime = 0;
                    userPlayerSkill.Save();
                }
            }
        }
        #endregion

        #region Player Investment
        [Preload] private List<PlayerInvestment> PlayerInvestmentList {
            get {
                if (_PlayerInvestmentList == null) {
                    _PlayerInvestmentList = PlayerInvestmentDao.GetAll().ToList();
                }
                return _PlayerInvestmentList;
            }
        }
        [Preload] public List<UserPlayerInvestment> UserPlayerInvestmentList {
            get {
                if (_UserPlayerInvestmentList == null) {
                    _UserPlayerInvestmentList = UserPlayerInvestmentDao.GetAll().ToList();
                    foreach (var userPlayerInvestment in _UserPlayerInvestmentList) {
                        // GetPlayerInvestment gives null for an id with no investment row.
                        userPlayerInvestment.PlayerInvestment = GetPlayerInvestment(userPlayerInvestment.InvestmentId);
                    }
                }
                return _UserPlayerInvestmentList;
            }
        }
        public UserPlayerInvestment GetUserPlayerInvestment(int investmentId) {
            return UserPlayerInvestmentList.FirstOrDefault(x => x.InvestmentId == investmentId);
        }
        public PlayerInvestment GetPlayerInvestment(int investmentId) {
            return PlayerInvestmentList.FirstOrDefault(x => x.PlayerInvestmentId == investmentId);
        }
        /// <summary>
        /// The licence of the type (skill 301 stock, 302 resource) raises the max by its percent.
        /// </summary>
        public int GetMaxShareCount(PlayerInvestment playerInvestment) {
            // Any type other than "Stock" uses skill 302.
            var licence = GetUserPlayerSkill(playerInvestment.InvestmentType == "Stock" ? 301 : 302).CurrentPlayerSkillUpgrade;
            // A licence with no upgrade row leaves the table maximum. Example: a maximum of 100
            // with a 25 percent licence gives Round(125) = 125.
            return licence == null ? playerInvestment.MaxShareCount : (int) System.Math.Round(playerInvestment.MaxShareCount * (1f + licence.Amount / 100f));
        }
        /// <summary>
        /// True when a locked investment of the type can be paid for.
        /// </summary>
        public bool CanUnlockPlayerInvestment(string investmentType) {
            // Any stops at the first locked investment of the type that the player can afford.
            return UserPlayerInvestmentList.Any(x => !x.Unlocked && x.PlayerInvestment.InvestmentType == investmentType
                && CanSpendCurrency(x.PlayerInvestment.UnlockCurrencyType, x.PlayerInvestment.UnlockCurrencyAmount));
        }
        #endregion

        #region Quest
        [Preload] private List<QuestTaskType> QuestTaskTypeList {
            get {
                if (_QuestTaskTypeList == null) {
                    _QuestTaskTypeList = QuestTaskTypeDao.GetAll().ToList();
                }
                return _QuestTaskTypeList;
            }
        }
        [Preload] private Dictionary<int, QuestTask> QuestTaskDict {
            get {
                if (_QuestTaskDict == null) {
                    _QuestTaskDict = QuestTaskDao.GetAll().ToDictionary(x => x.QuestTaskId);
                }
                return _QuestTaskDict;
            }
        }
        [Preload] private Dictionary<int, Quest> QuestDict {
            get {
                if (_QuestDict == null) {
                    _QuestDict = QuestDao.GetAll().ToDictionary(x => x.QuestId);
                }
                return _QuestDict;
            }
        }
        [Preload] public Dictionary<int, UserQuest> UserQuestDict {
            get {
                if (_UserQuestDict == null) {
                    // Keyed by QuestId, so there is one progress row per quest.
                    _UserQuestDict = UserQuestDao.GetAll().ToDictionary(x => x.QuestId);
                }
                return _UserQuestDict;
            }
        }
        [Preload] public Dictionary<int, UserQuestSlot> UserQuestSlotDict {
            get {
                if (_UserQuestSlotDict == null) {
                    // Keyed by Slot, the value UpdateQuestTask matches against each task's Slot.
                    _UserQuestSlotDict = UserQuestSlotDao.GetAll().ToDictionary(x => x.Slot);
                    foreach (var userQuestSlot in _UserQuestSlotDict.Values) {
                        Quest quest;
                        // An unknown quest id leaves Quest null instead of throwing. An empty
                        // slot's henchman id gives a null UserHenchman below.
                        userQuestSlot.Quest = QuestDict.TryGetValue(userQuestSlot.QuestId, out quest) ? quest : null;
                        userQuestSlot.UserHenchman = GetUserHenchman(userQuestSlot.HenchmanId);
                    }
                }
                return _UserQuestSlotDict;
            }
        }
        [Preload] public List<UserQuestTask> UserQuestTaskList {
            get {
                if (_UserQuestTaskList == null) {
                    _UserQuestTaskList = UserQuestTaskDao.GetAll().ToList();
                    foreach (var userQuestTask in _UserQuestTaskList) {
                        QuestTask questTask;
                        // A task id with no row leaves QuestTask null, and UpdateQuestTask then
                        // skips that task.
                        userQuestTask.QuestTask = QuestTaskDict.TryGetValue(userQuestTask.QuestTaskId, out questTask) ? questTask : null;
                    }
                }
                return _UserQuestTaskList;
            }
        }
        /// <summary>
        /// Opens the main quests that follow the given one.
        /// </summary>
        public void UpdateMainQuestPrerequisites(int questId) {
            lock (_questLock) {
                // Quests that already have a player row are skipped, so repeated calls for the
                // same quest add nothing. Example: finishing quest 5 opens every quest whose
                // PrerequisiteQuestId is 5.
                foreach (var quest in QuestDict.Values.Where(x => x.PrerequisiteQuestId == questId && !UserQuestDict.ContainsKey(x.QuestId))) {
                    // New quests start in "None" and are cached next to their stored row.
                    var userQuest = new UserQuest { QuestId = quest.QuestId, ActionType = "None" };
                    userQuest.Create();
                    UserQuestDict.Add(quest.QuestId, userQuest);
                }
            }
        }
        /// <summary>
        /// Charges the QuestSelectHenchmanGem gems and puts the henchman in the slot.
        /// </summary>
        public void SelectQuestSlotHenchman(UserQuestSlot userQuestSlot, UserHenchman userHenchman) {
            // Payment happens before the lock, and a shortfall leaves the slot unchanged. A
            // missing QuestSelectHenchmanGem key makes the cost 0.
            if (!SpendCurrency("Gem", GetGeneralConfig("QuestSelectHenchmanGem"))) {
                return;
            }
            lock (_questLock) {
                userQuestSlot.UserHenchman = userHenchman;
                userQuestSlot.HenchmanId = userHenchman.HenchmanId;
                userQuestSlot.Save();
            }
        }
        public QuestTaskType GetQuestTaskType(string taskType) {
            // Null when no row has this task type.
            return QuestTaskTypeList.FirstOrDefault(x => x.TaskType == taskType);
        }
        /// <summary>
        /// Adds the value to every task of the type in an active slot.
        /// </summary>
        public void UpdateQuestTask(string taskType, long value) {
            lock (_questLock) {
                // Each matching task is saved on its own.
                foreach (var userQuestTask in UserQuestTaskList.Where(x => x.QuestTask != null && x.QuestTask.TaskType == taskType)) {
                    UserQuestSlot userQuestSlot;
                    // A task whose slot is not "Active", or whose slot has no row, does not
                    // advance.
                    if (UserQuestSlotDict.TryGetValue(userQuestTask.Slot, out userQuestSlot) && userQuestSlot.ActionType == "Active") {
                        userQuestTask.Value += value;
                        userQuestTask.Save();
                    }
                }
            }
        }
        #endregion

        #region Achievement
        [Preload] private List<Achievement> AchievementList {
            get {
                if (_AchievementList == null) {
                    _AchievementList = AchievementDao.GetAll().ToList();
                }
                return _AchievementList;
            }
        }
        [Preload] public Dictionary<string, UserAchievement> UserAchievementDict {
            get {
                if (_UserAchievementDict == null) {
                    // One row per achievement type, which is the key UpdateStatsAction looks up.
                    _UserAchievementDict = UserAchievementDao.GetAll().ToDictionary(x => x.AchievementType);
                    foreach (var userAchievement in _UserAchievementDict.Values) {
                        userAchievement.AchievementList = AchievementList;
                    }
                }
                return _UserAchievementDict;
            }
        }
        /// <summary>
        /// True when the amount reaches a tier above the rating.
        /// </summary>
        public bool CanCollectUserAchievementReward(UserAchievement userAchievement) {
            // Example: at rating 1, with a tier of rating 2 that needs 100, an amount of 120 gives
            // true and an amount of 90 gives false.
            return userAchievement.Rating < userAchievement.Achievement.Rating && userAchievement.Amount >= userAchievement.Achievement.Amount;
        }
        /// <summary>
        /// Raises the rating to the reached tier; the caller credits the reward.
        /// </summary>
        public void CollectUserAchievementReward(UserAchievement userAchievement) {
            lock (_achievementLock) {
                if (!CanCollectUserAchievementReward(userAchievement)) {
                    return;
                }
                userAchievement.Rating = userAchievement.Achievement.Rating;
                userAchievement.Save();
            }
        }
        /// <summary>
        /// Adds the value to the stat and to the achievement of that name.
        /// </summary>
        public void UpdateStatsAction(string statsType, long value) {
            lock (_statsLock) {
                // Only the AchievementGems type also adds to UserStats. Every type, that one
                // included, goes on to a matching achievement.
                if (statsType == "AchievementGems") {
                    UserStats.AchievementGems += value;
                    UserStatsDao.Save(UserStats);
                }
            }
            // The two locks are taken one after the other and never held together.
            lock (_achievementLock) {
                UserAchievement userAchievement;
                // A type with no achievement row changes nothing here.
                if (UserAchievementDict.TryGetValue(statsType, out userAchievement)) {
                    userAchievement.Amount += value;
                    userAchievement.Save();
                }
            }
        }
        #endregion

        #region Npc
        [Preload] public UserSalesman UserSalesman {
            get {
                if (_UserSalesman == null) {
                    // An empty table gives null. A null result is not cached, so every read
                    // queries the table again until a row exists.
                    _UserSalesman = UserSalesmanDao.GetAll().FirstOrDefault();
                }
                return _UserSalesman;
            }
        }
        [Preload] public UserRecommendHenchman UserRecommendHenchman {
            get {
                if (_UserRecommendHenchman == null) {
                    _UserRecommendHenchman = UserRecommendHenchmanDao.GetAll().FirstOrDefault();
                }
                return _UserRecommendHenchman;
            }
        }
        public void UpdateSalesmanAction(string actionType) {
            lock (_npcLock) {
                UserSalesman.ActionType = actionType;
                // Requires a salesman row; UserSalesman is null otherwise.
                UserSalesman.Save();
            }
        }
        public void UpdateRecommendHenchmanAction(string actionType) {
            lock (_npcLock) {
                UserRecommendHenchman.ActionType = actionType;
                UserRecommendHenchman.Save();
            }
        }
        /// <summary>
        /// The decoration's price times the visit's Discount, rounded.
        /// </summary>
        public long GetDecorationDiscountPrice(Decoration decoration) {
            // Example: a price of 500 with a Discount of 0.8 gives 400.
            return (long) System.Math.Round(decoration.CurrencyAmount * UserSalesman.Discount);
        }
        /// <summary>
        /// Pays the price, discounted when bought from the salesman, and owns the decoration.
        /// </summary>
        public void BuyDecoration(Decoration decoration, bool fromSalesman) {
            // The decoration is charged before ownership is set, so a shortfall leaves it unowned.
            if (!SpendCurrency(decoration.CurrencyType, fromSalesman ? GetDecorationDiscountPrice(decoration) : decoration.CurrencyAmount)) {
                return;
            }
            var userDecoration = GetUserDecoration(decoration.DecorationId);
            userDecoration.IsOwned = true;
            UserDecorationDao.Save(userDecoration);
        }
        #endregion

        #region Decoration
        [Preload] private Dictionary<int, Decoration> DecorationDict {
            get {
                if (_DecorationDict == null) {
                    _DecorationDict = DecorationDao.GetAll().ToDictionary(x => x.DecorationId);
                }
                return _DecorationDict;
            }
        }
        [Preload] public Dictionary<int, UserDecoration> UserDecorationDict {
            get {
                if (_UserDecorationDict == null) {
                    _UserDecorationDict = UserDecorationDao.GetAll().ToDictionary(x => x.DecorationId);
                    foreach (var userDecoration in _UserDecorationDict.Values) {
                        // Every saved decoration needs a row in the decoration table; the indexer
                        // throws otherwise.
                        userDecoration.Decoration = DecorationDict[userDecoration.DecorationId];
                    }
                }
                return _UserDecorationDict;
            }
        }
        [Preload] private List<UserDecorationSpot> UserDecorationSpotList {
            get {
                if (_UserDecorationSpotList == null) {
                    _UserDecorationSpotList = UserDecorationSpotDao.GetAll().ToList();
                }
                return _UserDecorationSpotList;
            }
        }
        public Decoration GetDecoration(int decorationId) {
            return DecorationDict[decorationId];
        }
        public UserDecoration GetUserDecoration(int decorationId) {
            return UserDecorationDict[decorationId];
        }
        public UserDecorationSpot GetUserDecorationSpot(string decorationType) {
            // The first spot of that decoration type, or null.
            return UserDecorationSpotList.FirstOrDefault(x => x.DecorationType == decorationType);
        }
        #endregion

        #region Mail
        [Preload] private List<Mail> MailList {
            get {
                if (_MailList == null) {
                    _MailList = MailDao.GetAll().ToList();
                }
                return _MailList;
            }
        }
        /// <summary>
        /// The mail waiting for the player, or null.
        /// </summary>
        [Preload] public UserMail UserMail {
            get {
                if (_UserMail == null) {
                    // Only the first row is used. With no rows the result is null, which is not
                    // cached, so every read queries again.
                    _UserMail = UserMailDao.GetAll().FirstOrDefault();
                    if (_UserMail != null) {
                        // First throws if the mail table has no row for this mail id.
                        _UserMail.Mail = MailList.First(x => x.MailId == _UserMail.MailId);
                    }
                }
                return _UserMail;
            }
        }
        public void RejectUserMail() {
            lock (_mailLock) {
                // Requires a pending mail. After the field is cleared, the next read of UserMail
                // loads the next stored mail, if there is one.
                UserMail.Remove();
                _UserMail = null;
            }
        }
        public void WatchAdsUserMail() {
            lock (_mailLock) {
                UserMail.AdsWatched = true;
                UserMail.Save();
            }
        }
        /// <summary>
        /// Grants the reward by mail type: the coin and gem drops credit the mail's amount, the
        /// AutoEarnCoin and MajorTrade buffs are saved with the mail's duration. The mail is then
        /// dropped.
        /// </summary>
        public void ActiveUserMail() {
            lock (_mailLock) {
                var mail = UserMail.Mail;
                switch (mail.MailType) {
                    // The drops credit the player's own UserMail.Amount, while the buffs below
                    // take the mail's own Amount and Duration.
                    case "CoinDrop": EarnCoin(UserMail.Amount); break;
                    case "GemDrop": EarnGem(UserMail.Amount); break;
                    case "AutoEarnCoin":
                    case "MajorTrade":
                        var userBuff = new UserBuff { BuffType = mail.MailType, Amount = mail.Amount, RemainTime = mail.Duration };
                        userBuff.Create();
                        // Also added to the cached list, so the new buff is seen without a reload.
                        UserBuffList.Add(userBuff);
                        break;
                }
                // RejectUserMail takes _mailLock again, which does not block. The mail is dropped
                // whatever its type, including unknown types that grant nothing.
                RejectUserMail();
            }
        }
        [Preload] private List<UserBuff> UserBuffList {
            get {
                if (_UserBuffList == null) {
                    // Read straight from the connection's table, with no DAO in between.
                    _UserBuffList = IDataAccessObjectExtensionMethods.Connection.Table<UserBuff>().ToList();
                }
                return _UserBuffList;
            }
        }
        #endregion

        #region Store
        [Preload] public List<StoreProduct> StoreProductList {
            get {
                if (_StoreProductList == null) {
                    _StoreProductList = StoreProductDao.GetAll().ToList();
                }
                return _StoreProductList;
            }
        }
        [Preload] private List<UserStoreProductBundle> UserStoreProductBundleList {
            get {
                if (_UserStoreProductBundleList == null) {
                    // Read straight from the connection's table, like the buff list.
                    _UserStoreProductBundleList = IDataAccessObjectExtensionMethods.Connection.Table<UserStoreProductBundle>().ToList();
                }
                return _UserStoreProductBundleList;
            }
        }
        /// <summary>
        /// The starter pack is the bundle product; it is bought once the player holds a bundle.
        /// </summary>
        public bool IsStarterPackBought() {
            return UserStoreProductBundleList.Count > 0;
        }
        #endregion

        #region News
        [Preload] private List<News> NewsList {
            get {
                if (_NewsList == null) {
                    _NewsList = NewsDao.GetAll().ToList();
                }
                return _NewsList;
            }
        }
        /// <summary>
        /// Queues a news item of the type for the ticker, keeping the last NEWS_RECORD_COUNT.
        /// </summary>
        public void PushNews(string newsType) {
            // Filtering first means a type with no news rows queues nothing.
            var newsList = NewsList.Where(x => x.NewsType == newsType).ToList();
            // When _enableNews is off, the item is dropped silently.
            if (!_enableNews || newsList.Count == 0) {
                return;
            }
            // The queue is created on the first push.
            NewsRecordQueue = NewsRecordQueue ?? new Queue<UserNewsRecord>();
            // One row of the type is picked at random and stamped with the current game time.
            NewsRecordQueue.Enqueue(new UserNewsRecord { NewsId = newsList[UnityEngine.Random.Range(0, newsList.Count)].NewsId, PublishGameTime = UserData.GameTime });
            // Records leave in arrival order, so the ones dropped are always the oldest.
            while (NewsRecordQueue.Count > NEWS_RECORD_COUNT) {
                NewsRecordQueue.Dequeue();
            }
        }
        #endregion
    }
}
