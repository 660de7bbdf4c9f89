using Melsatra;

namespace EVL.Business {
    /// <summary>
    /// A place for an active henchman. UserService sets UserHenchman (null for an empty spot) when
    /// it loads the spot, and sets it before HenchmanId whenever the spot changes hands, so the
    /// views that watch HenchmanId find the new henchman.
    /// </summary>
    public class UserHenchmanSpot : ObservableObject {
        private int _henchmanId;
        private bool _show;

        public int UserHenchmanSpotId { get; set; }
        public int HenchmanId { get { return _henchmanId; } set { SetProperty(ref _henchmanId, value); } }
        public int Spot { get; set; }
        public bool Show { get { return _show; } set { SetProperty(ref _show, value); } }

        public UserHenchman UserHenchman { get; set; }
    }
}
