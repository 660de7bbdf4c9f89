/*
 * Holds one agent visit as read by UserAgentDao. ActionType and CurrentHealth assign through
 * SetProperty on ObservableObject, and the other properties are plain setters. UserAgentDao never
 * fills CombatDamage or IsCriticalDamage, so after a load they are 0 and false.
 */
using Melsatra;

namespace EVL.Business {
    /// <summary>
    /// The visiting agent. CombatDamage and IsCriticalDamage hold the last hit it dealt.
    /// </summary>
    public class UserAgent : ObservableObject {
        private string _actionType;
        private int _currentHealth;

        public int UserAgentId { get; set; }
        public int AgentId { get; set; }
        public string ActionType { get { return _actionType; } set { SetProperty(ref _actionType, value); } }
        public int ActionRemainTime { get; set; }
        public int CurrentHealth { get { return _currentHealth; } set { SetProperty(ref _currentHealth, value); } }
        public int TotalHealth { get; set; }
        public int CombatMin { get; set; }
        public int CombatMax { get; set; }

        public int CombatDamage { get; set; }
        public bool IsCriticalDamage { get; set; }
    }
}
