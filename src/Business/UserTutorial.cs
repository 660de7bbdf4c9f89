using Melsatra;

namespace EVL.Business {
    /// <summary>
    /// One tutorial step by name; ActionType is "None", "Started" or "Finished".
    /// </summary>
    public class UserTutorial : ObservableObject {
        private string _actionType;

        public string TutorialName { get; set; }
        public string ActionType { get { return _actionType; } set { SetProperty(ref _actionType, value); } }
    }
}
