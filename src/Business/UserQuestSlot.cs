using Melsatra;

namespace EVL.Business {
    /// <summary>
    /// A quest slot. UserService sets Quest (null for a dynamic quest) and UserHenchman (null when
    /// no henchman is chosen) when it loads the slot or changes its quest or henchman.
    /// </summary>
    public class UserQuestSlot : ObservableObject {
        private string _actionType;

        public int Slot { get; set; }
        public int QuestId { get; set; }
        public int DynamicQuestId { get; set; }
        public int HenchmanId { get; set; }
        public string ActionType { get { return _actionType; } set { SetProperty(ref _actionType, value); } }
        public int ActionRemainTime { get; set; }

        public Quest Quest { get; set; }
        public UserHenchman UserHenchman { get; set; }
    }
}
