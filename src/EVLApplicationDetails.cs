namespace EVL {
    /// <summary>
    /// The game's own build settings. EnableCheat shows the debug buttons of the settings panel;
    /// it is off unless a setting turns it on.
    /// </summary>
    public class EVLApplicationDetails {
        public static EVLApplicationDetails CurrentDetails { get; set; } = new EVLApplicationDetails();

        public bool EnableCheat { get; set; }
    }
}
