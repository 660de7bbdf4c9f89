/*
 * Holds the state behind UserService: tuning constants, game-definition records, the player's own
 * "User"-prefixed records, bonus values, feature switches, timing stamps and database handles.
 * Definitions and user records sit side by side per area, as lists or as dictionaries keyed by int
 * or string. Bonuses are kept per int key in dictionaries, as single scalars, or both. Each area
 * that needs it has its own lock object. Fields without initializers start at their type's default
 * (null, 0 or false) until other members of the partial class assign them.
 */
using DG.Tweening;
using EVL.Business;
using EVL.Managers;
using Melsatra.Data;
using SQLite4Unity3d;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using UnityEngine;
using Random = System.Random;

namespace EVL.Services
{
    public partial class UserService
    {
        /// <summary>
        /// Public constants are read through the type as UserService.BASE_USER_COIN and cannot be
        /// changed at run time.
        /// </summary>
        public const int BASE_USER_COIN = 100;
        public const int NEWS_RECORD_COUNT = 10;
        public const int QUEST_TASK_COUNT = 4;

        #region achievement
        /// <summary>
        /// Definitions are kept as a list, while the player's progress is a dictionary keyed by
        /// string, so looking up progress by key does not need a scan.
        /// </summary>
        private List<Achievement> _AchievementList;
        private Dictionary<string, UserAchievement> _UserAchievementDict;
        /// <summary>
        /// A private instance of its own, so code locking on it contends only with other locks on
        /// this same object and not with the other locks declared here.
        /// </summary>
        private object _achievementLock = new object();

        private Dictionary<int, Agent> _AgentDict;
        private UserAgent _UserAgent;

        /// <summary>
        /// Bonuses come in up to three forms: an int-keyed dictionary, an underscore-prefixed
        /// scalar and a scalar of the same name without the underscore. The scalars are separate
        /// fields, so writing one leaves the other unchanged.
        /// </summary>
        private Dictionary<int, float> _earnBoostUp;
        private float _earnBoostUpGroup;
        private float earnBoostUpGroup;
        private Dictionary<int, float> _earnCoinPeriodDown;
        private float _earnCoinPeriodDownGroup;
        private float earnCoinPeriodDownGroup;
        private Dictionary<int, float> _earnIntelPeriodDown;
        private float _earnIntelPeriodDownGroup;
        private float earnIntelPeriodDownGroup;

        private float _bossTapUp;
        private float bossTapUp;

        private float _offlineCoinCapUp;
        private float offlineCoinCapUp;
        private float _mailCoinAmountUp;
        private float mailCoinAmountUp;

        private Dictionary<int, float> _accuracyUp;

        private Dictionary<int, float> _missionCostDown;
        private Dictionary<int, float> _questCostDown;

        private float _combatUpGroup;
        private float combatUpGroup;
        /// <summary>
        /// Combat and health keep both a per-key dictionary and group scalars.
        /// </summary>
        private Dictionary<int, float> _combatUp;
        private float _healthUpGroup;
        private float healthUpGroup;
        private Dictionary<int, float> _healthUp;
        private Dictionary<int, float> _defenceChanceUp;
        private Dictionary<int, float> _frenzyUp;
        private int _heatAddition;
        private int heatAddition;

        private float _agentPeriodDown;
        private float agentPeriodDown;

        private float _rank4ChanceUp;
        private float rank4ChanceUp;
        private float _rank5ChanceUp;
        private float rank5ChanceUp;
        private float _rank6ChanceUp;
        private float rank6ChanceUp;

        private Dictionary<int, float> _gemChanceUp;

        private float _stockRefreshPeriodDown;
        private float stockRefreshPeriodDown;

        private float _resourceRefreshPeriodDown;
        private float resourceRefreshPeriodDown;

        private Dictionary<int, float> _movementSpeedUp;

        private float _bossSkillCooldownDown;
        private float bossSkillCooldownDown;

        /// <summary>
        /// Henchman recovery uses int values, unlike the float bonuses above, so any fractional
        /// reduction has to be rounded before it is stored here.
        /// </summary>
        private Dictionary<int, int> _henchmanRecoveryDown;
        private int _henchmanRecoveryDownGroup;
        private int henchmanRecoveryDownGroup;

        private float _evilLeaderCooldownDown;
        private float evilLeaderCooldownDown;

        private int _evilLeaderDurationUp;
        private int evilLeaderDurationUp;

        

        private object _buffLock = new object();
        /// <summary>
        /// An instance field rather than a const, initialized to 42, so each UserService instance
        /// carries its own copy.
        /// </summary>
        private int BUFF_COUNT = 42;
        private List<UserBuff> _UserBuffList;

        #endregion

        #region decoration
        private Dictionary<int, Decoration> _DecorationDict;
        private Dictionary<int, UserDecoration> _UserDecorationDict;
        private List<UserDecorationSpot> _UserDecorationSpotList;

        #endregion
        
        #region event
        /// <summary>
        /// HashSet keeps each id at most once per string key, so adding a duplicate reference id
        /// changes nothing.
        /// </summary>
        private Dictionary<string, HashSet<int>> _AllEventReferenceId;
        private Dictionary<int, EventData> _EventDataDict;
        private List<UserEvent> _UserEventList;

        #endregion
        
        #region Henchman
        /// <summary>
        /// These are public fields, so other classes can read and write them directly, without
        /// going through a method.
        /// </summary>
        public int WakeUpHenchmanPeriod;
        public bool HasQuestReturn;
        public bool HasQuestStarted;
        public bool CanStartMission;
        public bool CanFinishMission;
        public bool HasIdleActiveHenchman;
        private object _henchmanLock = new object();
        private Dictionary<int, HenchmanCountConfig> _HenchmanCountConfigDict;
        private Dictionary<int, Henchman> _HenchmanDict;
        private List<HenchmanUpgrade> _HenchmanUpgradeList;
        private ObservableDictionary<int, UserHenchman> _UserHenchmanDict;
        /// <summary>
        /// Active and idle henchmen are tracked in two separate lists next to the full per-id
        /// dictionary above.
        /// </summary>
        private List<UserHenchman> _ActiveHenchmanList;
        private List<UserHenchman> _IdleHenchmanList;
        /// <summary>
        /// Left null until assigned. Once assigned it hands out ids in the order they were
        /// enqueued.
        /// </summary>
        public Queue<int> HenchmanIdQueue;
        private object _questReturnLock = new object();

        #endregion

        #region henchmanGacha
        private Dictionary<int, CoinGachaConfig> _CoinGachaConfigDict;
        private Dictionary<int, HenchmanRankConfig> _HenchmanRankConfigDict;
        private List<HenchmanSkill> _HenchmanSkillList;
        private List<HenchmanSkillLevel> _HenchmanSkillLevelList;
        private List<UserHenchmanSpot> _UserHenchmanSpotList;

        #endregion

        #region playerInvestment
        private List<PlayerInvestment> _PlayerInvestmentList;
        private object _playerInvestmentLock = new object();
        private List<UserPlayerInvestment> _UserPlayerInvestmentList;
        /// <summary>
        /// ObservableCollection raises CollectionChanged on each add, remove or replace, so
        /// subscribers see ownership changes as they happen.
        /// </summary>
        private ObservableCollection<UserPlayerInvestment> _OwnedPlayerInvestmentList;
        private List<PlayerInvestmentPattern> _PlayerInvestmentPatternList;

        /// <summary>
        /// Stored as int, not float like the time stamps further down.
        /// </summary>
        private int _initTime;
        #endregion

        #region textResource
        /// <summary>
        /// Each text category keeps both a list and a single selected entry.
        /// </summary>
        private string _CurrentLanguage = "";
        private List<HenchmanText> _HenchmanTextList;
        private HenchmanText _henchmanText;
        private List<AgentText> _AgentTextList;
        private AgentText _agentText;
        private List<NpcText> _NpcTextList;
        private NpcText _npcText;
        private Dictionary<string, UIText> _UITextDict;
        private List<OtherText> _OtherTextList;
        private OtherText _otherText;
        private List<TutorialText> _TutorialTextList;
        private TutorialText _tutorialText;
        #endregion

        #region touchActions
        private List<News> _NewsList;

        #endregion
        
        #region scheduleNotification
        private List<ScheduleNotification> _ScheduleNotificationList;
        private ScheduleNotification _scheduleNotification;
        private bool _adsEnabled;
        #endregion

        #region mail
        private List<Mail> _MailList;
        private object _mailLock = new object();
        private UserMail _UserMail;
        private int _lastMailId;

        #endregion

        #region mission
        private List<MissionZone> _MissionZoneList;
        private List<Mission> _MissionList;
        private List<UserMission> _UserMissionList;
        /// <summary>
        /// Random resolves to System.Random through the using alias at the top, not to
        /// UnityEngine.Random.
        /// </summary>
        private Random _random;

        #endregion

        #region newsTicker
        private List<NewsConfig> _NewsConfigList;
        private List<UserNewsRecord> _UserNewsRecordList;
        /// <summary>
        /// Public and null until assigned. NEWS_RECORD_COUNT (10) is the constant declared for news
        /// records.
        /// </summary>
        public Queue<UserNewsRecord> NewsRecordQueue;

        #endregion

        #region npc
        private List<EvilLeader> _EvilLeaderList;
        private UserEvilLeader _UserEvilLeader;
        private object _npcLock = new object();
        private UserSalesman _UserSalesman;
        private UserRecommendHenchman _UserRecommendHenchman;
        
        #endregion

        #region playerSkill
        private object _playerLock = new object();
        private UserPlayer _UserPlayer;
        private List<PlayerSkill> _PlayerSkillList;
        private List<PlayerSkillUpgrade> _PlayerSkillUpgradeList;
        private Dictionary<int, UserPlayerSkill> _UserPlayerSkillDict;
        private object _playerSkillLock = new object();
        /// <summary>
        /// Boss taps and held coins use long, so counts can go past the int limit of 2,147,483,647,
        /// up to about 9.22e18.
        /// </summary>
        private long _currentBossTap;
        private long _currentCoinHold;

        #endregion

        #region quest
        private object _questLock = new object();
        private List<QuestTaskType> _QuestTaskTypeList;
        private Dictionary<int, QuestTask> _QuestTaskDict;
        private List<UserQuestTask> _UserQuestTaskList;
        private Dictionary<int, Quest> _QuestDict;
        private Dictionary<int, UserQuest> _UserQuestDict;
        private Dictionary<int, DynamicQuest> _DynamicQuestDict;
        private Dictionary<int, QuestSlot> _QuestSlotDict;
        private Dictionary<int, UserQuestSlot> _UserQuestSlotDict;

        #endregion
        
        #region storeProduct
        private List<StoreProduct> _StoreProductList;
        private List<StoreProductBundle> _StoreProductBundleList;
        private List<UserStoreProductBundle> _UserStoreProductBundleList;

        #endregion

        #region tutorial
        private Dictionary<string, UserTutorial> _UserTutorialDictionary;
        private object _tutorialLock = new object();
        
        #endregion
        
        /// <summary>
        /// Only news is switched on at construction. Mail, NPCs, evil leader, agents and missions
        /// start disabled.
        /// </summary>
        private bool _enableNews = true;
        private bool _enableMail = false;
        private bool _enableNpc = false;
        private bool _enableEvilLeader = false;
        private bool _enableAgent = false;
        private bool _enableMission = false;

        private StatisticsService _StatisticsService;
        private TapjoyService _TapjoyService;
        private SoundManager _SoundManager;
        
        /// <summary>
        /// Both a unit-of-work abstraction and a raw SQLite connection are held, each guarded
        /// separately from the game-data locks by _dbLock.
        /// </summary>
        private IUnitOfWork _UnitOfWork;
        private SQLiteConnection _Connection;

        #region db
        private object _dbLock = new object();

        #endregion

        #region gameProgress
        private object _gameProgressLock = new object();
        /// <summary>
        /// Float time stamps recording the last unit-of-work commit, database commit and stats
        /// send.
        /// </summary>
        public float LastCommitUnitOfWorkTime;
        public float LastCommitDatabaseTime;
        public float LastSendStatsTime;

        /// <summary>
        /// These request flags all start false, so nothing is marked pending at construction.
        /// </summary>
        private bool _ShouldCommitUnitOfWork;
        private bool _ShouldCommitDatabase;
        private bool _ShouldSendStats;
        private bool _ShouldTopoSort;

        #endregion

        #region preload
        /// <summary>
        /// PropertyInfo entries from System.Reflection, used as a list of properties.
        /// </summary>
        private List<PropertyInfo> _PreloadPropertyList;
        #endregion

        private UserStats _UserStats;
        private object _statsLock = new object();

        #region userData
        
        private UserData _UserData;
        private object _currencyLock  = new object();

        #endregion

        /// <summary>
        /// _massiveCount starts at 0, which is also the int default, so the initializer only makes
        /// the start value explicit.
        /// </summary>
        private int _massiveCount = 0;
        private int _tapCountPerSecond = 0;

        private float _lastMassiveEarnCoinUpdateTime;
        /// <summary>
        /// The massive-earn division and stack are long, like the coin and tap counters above,
        /// which keeps large coin totals within range.
        /// </summary>
        private long _massiveEarnCoinDivision;
        private long _massiveEarnCoinStack;

        #region adsRewardHenchmanSleep
        private object _henchmanSleepLock = new object();
        #endregion

        /// <summary>
        /// General config entries are looked up by string key, while rush-gem configs are kept as a
        /// plain list.
        /// </summary>
        private Dictionary<string, GeneralConfig> _GeneralConfigDict;
        private InitialConfig _InitialConfig;
        private List<RushGemConfig> _RushGemConfigList;

        private bool _fingerDown;

        private int _lastBuyRecommendHenchmanId;
    }
}
