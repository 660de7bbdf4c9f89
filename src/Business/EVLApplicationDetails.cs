using System;

namespace EVL {
    /// <summary>
    /// The game's own build settings. EnableCheat shows the debug buttons of the settings panel;
    /// it is off unless the environment sets EVL_ENABLE_CHEAT=1 or the host sets it.
    /// </summary>
    public class EVLApplicationDetails {
        public static EVLApplicationDetails CurrentDetails { get; set; } = new EVLApplicationDetails();

        public bool EnableCheat { get; set; } = Environment.GetEnvironmentVariable("EVL_ENABLE_CHEAT") == "1";
    }
}
