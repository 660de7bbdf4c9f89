/*
 * String constants naming the three language codes: English and two Chinese locales.
 */
using Melsatra;
using UnityEngine;
using UnityEngine.UI;
using EVL.Models;

namespace EVL.Business
{
    public class Language {
        public const string EN = "EN";
        public const string zhTW = "zhTW";
        public const string zhCN = "zhCN";
    }
}
