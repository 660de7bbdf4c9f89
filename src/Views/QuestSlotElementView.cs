/*
 * Shows one quest slot. Init creates a QuestTaskElementView per task under the task grid, then
 * RefreshHenchman sets the henchman head and the visibility of the head and switch button and ends
 * in RefreshLanguage, which redraws the task rows and the henchman name. Dispose also clears the
 * task rows' disposables, and Resubscribe restores the task rows' subscriptions and redraws the
 * henchman. The switch button opens the switch menu for this slot.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using EVL.Business;

namespace EVL.Views
{
    /// <summary>
    /// One quest slot: its henchman, who can be switched for another, and a row per task.
    /// </summary>
    public class QuestSlotElementView : BaseElementView
    {
        public Image HenchmanHead;
        public Text HenchmanNameText;
        public Button SwitchButton;
        public LayoutGroup QuestTaskElementGrid;
        public GameObject QuestTaskElementPrefab;
        public List<QuestTaskElementView> List = new List<QuestTaskElementView>();

        public UserQuestSlot UserQuestSlot { get; set; }

        public void Init(UserQuestSlot userQuestSlot, IEnumerable<UserQuestTask> userQuestTasks)
        {
            UpdateScrollRect();
            UserQuestSlot = userQuestSlot;
            // CreateElementView passes UserQuestSlot to each task row, so the slot must be set
            // before the rows are built.
            List = userQuestTasks.Select(x => CreateElementView(x)).ToList();
            RefreshHenchman();
        }

        public QuestTaskElementView CreateElementView(UserQuestTask userQuestTask)
        {
            var go = Instantiate(QuestTaskElementPrefab);
            go.transform.SetParent(QuestTaskElementGrid.transform);
            go.transform.localScale = Vector3.one;
            var elementView = go.GetComponent<QuestTaskElementView>();
            elementView.Init(UserQuestSlot, userQuestTask);
            return elementView;
        }

        public void Resubscribe()
        {
            foreach (var view in List)
            {
                view.Resubscribe();
            }
            // RefreshHenchman reads the slot's current henchman, so a switch made while the rows
            // were unsubscribed still shows.
            RefreshHenchman();
        }

        /// <summary>
        /// A slot without a henchman has nobody to switch.
        /// </summary>
        public void RefreshHenchman()
        {
            var userHenchman = UserQuestSlot.UserHenchman;
            SwitchButton.gameObject.SetActive(userHenchman != null);
            HenchmanHead.gameObject.SetActive(userHenchman != null);
            // The head sprite is only set when there is a henchman; an empty slot keeps its old
            // sprite, hidden.
            if (userHenchman != null)
            {
                HenchmanHead.sprite = ViewManager.GetHeadSprite(userHenchman.Henchman);
            }
            RefreshLanguage();
        }

        public void OnSwitchButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            ViewManager.QuestSwitchHenchmanMenuPanelView.Show();
            ViewManager.QuestSwitchHenchmanMenuPanelView.Init(UserQuestSlot);
        }

        /// <summary>
        /// The task rows' subscriptions go with the slot's.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            foreach (var view in List)
            {
                view.ClearDisposables();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The task rows read their descriptions again too.
        /// </summary>
        public override void RefreshLanguage()
        {
            foreach (var view in List)
            {
                view.OnQuestTaskIdChanged();
            }
            // An empty slot clears the name, so no stale name stays after its henchman leaves.
            HenchmanNameText.text = UserQuestSlot.UserHenchman != null ? UserService.GetHenchmanText("Name", UserQuestSlot.UserHenchman.HenchmanId) : string.Empty;
            base.RefreshLanguage();
        }
    }
}
