/*
 * Panel that shows the message passed to Init and closes with a button sound when the player
 * confirms; Init only sets the text.
 */
using DG.Tweening;
using Melsatra;
using UnityEngine;
using UnityEngine.UI;
using EVL.Managers;
using EVL.Business;

namespace EVL.Views {
    public class AlertPanelView : BasePanelView {
        public Text AlertText;

        public void Init(string alertText) {
            AlertText.text = alertText;
        }
        
        public void OnConfirmButtonClick() {
            SoundManager.PlayButtonGeneral();
            Close();
        }
    }
}
