/*
 * Sets up a loading screen by showing one of two loading visuals at random and filling in a
 * loading label. The label's language comes from the saved "language" preference when one exists:
 * "zhTW" and "zhCN" map to traditional and simplified Chinese text and any other value to English.
 * Without a saved preference, the device's system language decides in the same way.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EVL.Views
{
    public class LoadingScreenView : BasePanelView
    {
        public GameObject Loading1, Loading2;
        public Text LoadingText;

        public void Init()
        {
            var randNumber = Random.value;
            // Random.value lies between 0 and 1, so each visual has an even chance and exactly one
            // of them is active.
            Loading1.SetActive(randNumber <= 0.5f);
            Loading2.SetActive(randNumber > 0.5f);
            if (!PlayerPrefs.HasKey("language"))
            {
                if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
                {
                    LoadingText.text = "載入中...";
                }
                else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
                {
                    LoadingText.text = "载入中...";
                }
                else
                {
                    LoadingText.text = "Loading...";
                }
            }
            else
            {
                var lang = PlayerPrefs.GetString("language");
                if (lang == "zhTW")
                {
                    LoadingText.text = "載入中...";
                }
                else if (lang == "zhCN")
                {
                    LoadingText.text = "载入中...";
                }
                else
                {
                    LoadingText.text = "Loading...";
                }
            }
        }
    }
}
