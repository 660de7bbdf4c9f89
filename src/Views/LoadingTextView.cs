/*
 * Shows a loading label whose trailing dots cycle while the object stays active. Init picks the
 * base word from the saved "language" preference, or from the system language when none is saved,
 * using the same mapping as the loading screen. It then starts the LoadingAnimation coroutine,
 * which rewrites the text every half second.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace EVL.Views
{
    public class LoadingTextView : BasePanelView
    {
        private string _loading;
        public Text LoadingText;
        /// <summary>
        /// Kept between Init calls, so a restarted animation continues from the last dot count.
        /// </summary>
        private int _loadAnimationFrame;

        public void Init()
        {
            var randNumber = Random.value;
            if (!PlayerPrefs.HasKey("language"))
            {
                if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
                {
                    _loading = "載入中";
                }
                else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
                {
                    _loading = "载入中";
                }
                else
                {
                    _loading = "Loading";
                }
            }
            else
            {
                var lang = PlayerPrefs.GetString("language");
                if (lang == "zhTW")
                {
                    _loading = "載入中";
                }
                else if (lang == "zhCN")
                {
                    _loading = "载入中";
                }
                else
                {
                    _loading = "Loading";
                }
            }
            StartCoroutine(LoadingAnimation());
        }

        public IEnumerator LoadingAnimation()
        {
            // The loop checks the object's active flag on each pass and ends once the object is
            // deactivated.
            while (gameObject.activeSelf)
            {
                switch (_loadAnimationFrame)
                {
                    case 0:
                        LoadingText.text = string.Format("{0}.", _loading);
                        break;
                    case 1:
                        LoadingText.text = string.Format("{0}..", _loading);
                        break;
                    case 2:
                        LoadingText.text = string.Format("{0}...", _loading);
                        break;
                }
                // Frames cycle 0, 1, 2 and back to 0, showing one, two and three dots in turn,
                // e.g. "Loading." then "Loading.." then "Loading...", each for half a second.
                _loadAnimationFrame = (_loadAnimationFrame + 1) % 3;
                yield return new WaitForSeconds(0.5f);
            }
        }
    }
}
