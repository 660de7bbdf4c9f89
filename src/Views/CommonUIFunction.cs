using UnityEngine;
using UnityEngine.UI;

namespace EVL.Views
{
    /// <summary>
    /// Places a henchman's head and body pictures, which differ in size from one henchman to
    /// another.
    /// </summary>
    public static class CommonUIFunction
    {
        /// <summary>
        /// The head takes its sprite's size and stands offsetY above the portrait's centre.
        /// </summary>
        public static void AdjustCharacterHead(Image head, float offsetY)
        {
            Adjust(head, offsetY);
        }

        /// <summary>
        /// The body takes its sprite's size and stands offsetY above the portrait's centre.
        /// </summary>
        public static void AdjustCharacterBody(Image body, float offsetY)
        {
            Adjust(body, offsetY);
        }

        private static void Adjust(Image image, float offsetY)
        {
            image.SetNativeSize();
            var rectTransform = image.GetComponent<RectTransform>();
            rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, offsetY);
        }
    }
}
