using Melsatra;

namespace EVL.Business {
    /// <summary>
    /// The progress of one task of a quest slot. UserService sets QuestTask (null hides the task)
    /// when it loads the task, and before QuestTaskId when the task is replaced.
    /// </summary>
    public class UserQuestTask : ObservableObject {
        private int _questTaskId;
        private long _value;

        public int UserQuestTaskId { get; set; }
        public int Slot { get; set; }
        public int QuestTaskId { get { return _questTaskId; } set { SetProperty(ref _questTaskId, value); } }
        public long Value { get { return _value; } set { SetProperty(ref _value, value); } }

        public QuestTask QuestTask { get; set; }
    }
}
