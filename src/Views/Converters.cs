using System;
using System.Globalization;
using UnityEngine;

namespace EVL.Views
{
    /// <summary>
    /// Number and timer texts of the views.
    /// </summary>
    public static class Converters
    {
        private static readonly string[] Units = { "", "K", "M", "B", "T", "P", "E" };

        /// <summary>
        /// Rounded to two decimals in the largest unit that keeps the number at 1 or more:
        /// 999 gives "999", 1500 gives "1.5K", 999999 gives "1M".
        /// </summary>
        public static string ShortenNumberText(long number)
        {
            return UnitNumberText(number, x => Math.Round(x, 2));
        }

        /// <summary>
        /// As ShortenNumberText but cut down, so an amount short of a goal never reads as the
        /// goal: 999999 gives "999.99K".
        /// </summary>
        public static string FloorNumberText(long number)
        {
            return UnitNumberText(number, x => Math.Floor(x * 100) / 100);
        }

        private static string UnitNumberText(long number, Func<double, double> cut)
        {
            var unit = 0;
            while (unit < Units.Length - 1 && Math.Abs(number) >= Math.Pow(1000, unit + 1))
            {
                unit++;
            }
            var value = cut(number / Math.Pow(1000, unit));
            // Rounding may reach the next unit: 999.999K is shown as 1M.
            if (Math.Abs(value) >= 1000 && unit < Units.Length - 1)
            {
                unit++;
                value = cut(number / Math.Pow(1000, unit));
            }
            return value.ToString("0.##", CultureInfo.InvariantCulture) + Units[unit];
        }

        /// <summary>
        /// At most two decimals: 30.000002 gives "30".
        /// </summary>
        public static string FloatText(float number)
        {
            return Math.Round(number, 2).ToString("0.##", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Seconds as "45s", "12m 05s", or from an hour on "1h 02m".
        /// </summary>
        public static string UnitTimerText(int seconds)
        {
            if (seconds >= 3600)
            {
                return string.Format("{0}h {1:00}m", seconds / 3600, seconds % 3600 / 60);
            }
            if (seconds >= 60)
            {
                return string.Format("{0}m {1:00}s", seconds / 60, seconds % 60);
            }
            return seconds + "s";
        }

        /// <summary>
        /// The sprite's size scaled to fit a box of width by height, keeping its proportions.
        /// </summary>
        public static Vector2 GetSpriteResize(Sprite sprite, float width, float height)
        {
            var scale = Math.Min(width / sprite.rect.width, height / sprite.rect.height);
            return new Vector2(sprite.rect.width * scale, sprite.rect.height * scale);
        }
    }
}
