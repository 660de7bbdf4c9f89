using System;

namespace Melsatra {
    /// <summary>
    /// Marks a lazily loaded property that is read once while the game starts, so its table is
    /// loaded before the first frame.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PreloadAttribute : Attribute {
    }
}
