/*
 * Collects a player name and a choice of male or female before the game starts. The choice is held
 * only by which highlight object is active: picking one option hides its button, shows its
 * highlight and resets the other option. UpdateCanConfirm runs after every change and shows the
 * confirm button only when both inputs are present, with the block object shown in its place
 * otherwise. Confirming passes the name and a gender code to the user service and starts the first
 * intro tutorial.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace EVL.Views
{
    public class InitGamePanelView : BasePanelView
    {
        public InputField PlayerNameText;
        public Button MaleButton;
        public Button FemaleButton;
        public GameObject MaleHighlight;
        public GameObject FemaleHighlight;
        public Button ConfirmButton;
        public GameObject ConfirmBlock;
        public GameObject MaleRotateBg;
        public GameObject FemaleRotateBg;

        public void Init()
        {
            // Both buttons are shown and both highlights hidden, so no option starts selected and
            // confirmation stays blocked.
            MaleButton.gameObject.SetActive(true);
            MaleHighlight.SetActive(false);

            FemaleButton.gameObject.SetActive(true);
            FemaleHighlight.SetActive(false);
            UpdateCanConfirm();

            // Focus goes to the name field so that typing can begin at once.
            EventSystem.current.SetSelectedGameObject(PlayerNameText.gameObject);
            RefreshLanguage();
        }

        public void OnPlayerNameChanged()
        {
            UpdateCanConfirm();
        }

        public void OnMaleButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            MaleButton.gameObject.SetActive(false);
            MaleHighlight.SetActive(true);
            FemaleButton.gameObject.SetActive(true);
            FemaleHighlight.SetActive(false);
            UpdateCanConfirm();
        }
        
        public void OnFemaleButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            MaleButton.gameObject.SetActive(true);
            MaleHighlight.SetActive(false);
            FemaleButton.gameObject.SetActive(false);
            FemaleHighlight.SetActive(true);
            UpdateCanConfirm();
        }

        public void UpdateCanConfirm()
        {
            var canConfirm = true;
            // Only a null or empty name blocks confirmation; the text is not trimmed.
            if (string.IsNullOrEmpty(PlayerNameText.text))
            {
                canConfirm = false;
            }
            if (!MaleHighlight.activeSelf && !FemaleHighlight.activeSelf)
            {
                canConfirm = false;
            }
            ConfirmButton.gameObject.SetActive(canConfirm);
            ConfirmBlock.SetActive(!canConfirm);
        }

        public void OnConfirmButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            // 101 is sent when the male highlight is active and 201 otherwise, which
            // UpdateCanConfirm ensures means the female highlight.
            UserService.InitGame(PlayerNameText.text, MaleHighlight.activeSelf ? 101 : 201);
            UserService.CheckStartTutorial("IntroDialog1");
            Close();
        }

        public void Update()
        {
            if (MaleHighlight.gameObject.activeSelf)
            {
                // Turns the selected option's background by one degree per frame, so its speed
                // follows the frame rate, e.g. 60 degrees per second at 60 frames per second.
                MaleRotateBg.transform.localEulerAngles = new Vector3(0, 0, MaleRotateBg.transform.localEulerAngles.z - 1);
            }

            if (FemaleHighlight.gameObject.activeSelf)
            {
                FemaleRotateBg.transform.localEulerAngles = new Vector3(0, 0, FemaleRotateBg.transform.localEulerAngles.z - 1);
            }
        }
    }
}
