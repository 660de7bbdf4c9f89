namespace Melsatra {
    /// <summary>
    /// Names the build: the game and its version, as the support mail quotes them.
    /// </summary>
    public class ApplicationDetails {
        public static ApplicationDetails CurrentDetails { get; set; } = new ApplicationDetails();

        public string SkinName { get; set; } = "EVL";
        public string ApplicationVersion { get; set; } = "1.0";
    }
}
