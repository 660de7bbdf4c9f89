/*
 * Displays one quest task: icon, localized description, progress text and a completed marker. Init
 * stores the slot and task and calls Resubscribe. Resubscribe drops old subscriptions, hides the
 * view when the task has no definition, and subscribes to the slot's ActionType and the task's
 * QuestTaskId and Value. It then runs both handlers once so the view is current before any change
 * arrives. OnQuestTaskIdChanged rebuilds the icon and description from the task type, and
 * UpdateTaskCompleted recomputes progress and the completed state.
 */
using EVL.Business;
using Melsatra;
using System;
using UnityEngine;
using UnityEngine.UI;
namespace EVL.Views {
    public class QuestTaskElementView : BaseElementView
    {
        public Image QuestTaskIcon;
        public Image QuestTaskBg;
        public Text QuestTaskDescriptionText;
        public Text QuestTaskText;
        public GameObject TaskCompleted;
        public UserQuestSlot UserQuestSlot
        {
            get;
            set;
        }
        public UserQuestTask UserQuestTask
        {
            get;
            set;
        }
        public QuestTaskType QuestTaskType
        {
            get;
            set;
        }
        public void Init(UserQuestSlot userQuestSlot, UserQuestTask userQuestTask)
        {
            // The slot may be null. In that case Resubscribe skips the ActionType subscription,
            // and completion is judged from the task alone.
            this.UserQuestSlot = userQuestSlot;
            this.UserQuestTask = userQuestTask;
            this.Resubscribe();
        }
        public void Resubscribe()
        {
            // Clearing first stops repeated Resubscribe calls from stacking duplicate handlers on
            // the same properties.
            this.ClearDisposables();
            // Visibility is set here only, from the task definition at subscribe time; the id
            // handler does not change it.
            base.gameObject.SetActive(this.UserQuestTask.QuestTask != null);
            if (this.UserQuestSlot != null)
            {
                // ActionType affects completion because any slot not in "Active" shows its tasks
                // as completed.
                this.AddDisposable(PropertyWeakSubscription.Subscribe(this.UserQuestSlot, () => this.UserQuestSlot.ActionType, this.UpdateTaskCompleted));
            }
            this.AddDisposable(PropertyWeakSubscription.Subscribe(this.UserQuestTask, () => this.UserQuestTask.QuestTaskId, this.OnQuestTaskIdChanged));
            // Value changes drive the counter-type progress computed in UpdateTaskCompleted.
            this.AddDisposable(PropertyWeakSubscription.Subscribe(this.UserQuestTask, () => this.UserQuestTask.Value, this.UpdateTaskCompleted));
            this.OnQuestTaskIdChanged();
            this.UpdateTaskCompleted();
        }
        public void OnQuestTaskIdChanged()
        {
            if (this.UserQuestTask.QuestTask != null)
            {
                // The looked-up type supplies the default icon and the id used to fetch the
                // description template.
                this.QuestTaskType = UserService.GetQuestTaskType(this.UserQuestTask.QuestTask.TaskType);
                string taskType = this.UserQuestTask.QuestTask.TaskType;
                switch (taskType)
                {
                    case "GiveResource":
                    case "HaveStock":
                        {
                            // For stock and resource tasks, ReferenceValue cast to int is the
                            // investment id whose icon is shown.
                            this.QuestTaskIcon.sprite = ViewManager.IconAtlas.GetSprite(UserService.GetPlayerInvestment((int) this.UserQuestTask.QuestTask.ReferenceValue).Icon);
                            break;
                        }
                    case "HaveDecoration":
                        {
                            // If the decoration's image name has no sprite, the "_chair" variant
                            // is tried: a missing "throne" falls back to "throne_chair".
                            Sprite decorationSprite = ViewManager.DecorationAtlas.GetSprite(UserService.GetDecoration((int) this.UserQuestTask.QuestTask.ReferenceValue).Image);
                            if (decorationSprite == null)
                            {
                                decorationSprite = ViewManager.DecorationAtlas.GetSprite(UserService.GetDecoration((int) this.UserQuestTask.QuestTask.ReferenceValue).Image + "_chair");
                            }
                            this.QuestTaskIcon.sprite = decorationSprite;
                            break;
                        }
                    case "HaveHenchman":
                        // ReferenceValue is used as a henchman id, and that henchman's head sprite
                        // becomes the icon.
                        this.QuestTaskIcon.sprite = ViewManager.GetHeadSprite(UserService.GetHenchman((int) this.UserQuestTask.QuestTask.ReferenceValue));
                        break;
                    default:
                        // Every other type shows the icon named on its QuestTaskType.
                        this.QuestTaskIcon.sprite = ViewManager.IconAtlas.GetSprite(this.QuestTaskType.Icon);
                        break;
                }
                // Tasks about one henchman, decoration, stock or resource put its name in [NAME];
                // every other type fills [VALUE] with the target amount.
                switch (taskType)
                {
                    case "HaveHenchman":
                        // The template is fetched by QuestTaskTypeId. Each named case returns
                        // early so the generic [VALUE] line below is skipped.
                        this.QuestTaskDescriptionText.text = UserService.GetOtherText("QuestTaskDescription", this.QuestTaskType.QuestTaskTypeId).Replace("[NAME]", UserService.GetHenchmanText("Name", (int) this.UserQuestTask.QuestTask.ReferenceValue));
                        return;
                    case "HaveDecoration":
                        this.QuestTaskDescriptionText.text = UserService.GetOtherText("QuestTaskDescription", this.QuestTaskType.QuestTaskTypeId).Replace("[NAME]", UserService.GetOtherText("DecorationName", (int) this.UserQuestTask.QuestTask.ReferenceValue));
                        return;
                    case "HaveStock":
                    case "GiveResource":
                        this.QuestTaskDescriptionText.text = UserService.GetOtherText("QuestTaskDescription", this.QuestTaskType.QuestTaskTypeId).Replace("[NAME]", UserService.GetOtherText("PlayerInvestmentName", (int) this.UserQuestTask.QuestTask.ReferenceValue));
                        return;
                }
                // With a reference value of 5, a template "Win [VALUE] missions" becomes "Win 5
                // missions".
                this.QuestTaskDescriptionText.text = UserService.GetOtherText("QuestTaskDescription", this.QuestTaskType.QuestTaskTypeId).Replace("[VALUE]", this.UserQuestTask.QuestTask.ReferenceValue.ToString());
            }
        }
        public void UpdateTaskCompleted()
        {
            // Nothing updates while the task has no definition, so the labels keep whatever they
            // last showed.
            if (this.UserQuestTask.QuestTask != null)
            {
                // Any non-"Active" slot forces completed regardless of progress. A null slot falls
                // through to the per-type checks.
                if (this.UserQuestSlot != null && this.UserQuestSlot.ActionType != "Active")
                {
                    this.TaskCompleted.SetActive(true);
                }
                else
                {
                    // Task types with no case here leave the progress text and completed marker as
                    // they were before.
                    switch (this.UserQuestTask.QuestTask.TaskType)
                    {
                        case "GiveResource":
                        case "HaveStock":
                            {
                                UserPlayerInvestment userPlayerInvestment = UserService.GetUserPlayerInvestment((int) this.UserQuestTask.QuestTask.ReferenceValue);
                                // Progress is in units, not shares: 3 shares at 10 units per share
                                // with a maximum of 8 shows "30/80", and completes only when
                                // ShareCount reaches 8.
                                this.QuestTaskText.text = (userPlayerInvestment.ShareCount * userPlayerInvestment.PlayerInvestment.UnitPerShare).ToString() + "/" + (UserService.GetMaxShareCount(userPlayerInvestment.PlayerInvestment) * userPlayerInvestment.PlayerInvestment.UnitPerShare).ToString();
                                this.TaskCompleted.SetActive(userPlayerInvestment.ShareCount >= UserService.GetMaxShareCount(userPlayerInvestment.PlayerInvestment));
                                break;
                            }
                        case "HaveHenchman":
                            // The text is the fixed "0/1"; completion comes only from whether the
                            // referenced henchman is owned.
                            this.QuestTaskText.text = "0/1";
                            this.TaskCompleted.SetActive(UserService.IsHenchmanOwned((int) this.UserQuestTask.QuestTask.ReferenceValue));
                            break;
                        case "HaveHenchmanRank1":
                            // The six rank cases call GetOwnedHenchmanCount with the digit from
                            // the type name and compare it to ReferenceValue cast to int: a count
                            // of 2 against 3 shows "2/3" and is not complete.
                            this.QuestTaskText.text = UserService.GetOwnedHenchmanCount(1).ToString() + "/" + this.UserQuestTask.QuestTask.ReferenceValue.ToString();
                            this.TaskCompleted.SetActive(UserService.GetOwnedHenchmanCount(1) >= (int) this.UserQuestTask.QuestTask.ReferenceValue);
                            break;
                        case "HaveHenchmanRank2":
                            this.QuestTaskText.text = UserService.GetOwnedHenchmanCount(2).ToString() + "/" + this.UserQuestTask.QuestTask.ReferenceValue.ToString();
                            this.TaskCompleted.SetActive(UserService.GetOwnedHenchmanCount(2) >= (int) this.UserQuestTask.QuestTask.ReferenceValue);
                            break;
                        case "HaveHenchmanRank3":
                            this.QuestTaskText.text = UserService.GetOwnedHenchmanCount(3).ToString() + "/" + this.UserQuestTask.QuestTask.ReferenceValue.ToString();
                            this.TaskCompleted.SetActive(UserService.GetOwnedHenchmanCount(3) >= (int) this.UserQuestTask.QuestTask.ReferenceValue);
                            break;
                        case "HaveHenchmanRank4":
                            this.QuestTaskText.text = UserService.GetOwnedHenchmanCount(4).ToString() + "/" + this.UserQuestTask.QuestTask.ReferenceValue.ToString();
                            this.TaskCompleted.SetActive(UserService.GetOwnedHenchmanCount(4) >= (int) this.UserQuestTask.QuestTask.ReferenceValue);
                            break;
                        case "HaveHenchmanRank5":
                            this.QuestTaskText.text = UserService.GetOwnedHenchmanCount(5).ToString() + "/" + this.UserQuestTask.QuestTask.ReferenceValue.ToString();
                            this.TaskCompleted.SetActive(UserService.GetOwnedHenchmanCount(5) >= (int) this.UserQuestTask.QuestTask.ReferenceValue);
                            break;
                        case "HaveHenchmanRank6":
                            this.QuestTaskText.text = UserService.GetOwnedHenchmanCount(6).ToString() + "/" + this.UserQuestTask.QuestTask.ReferenceValue.ToString();
                            this.TaskCompleted.SetActive(UserService.GetOwnedHenchmanCount(6) >= (int) this.UserQuestTask.QuestTask.ReferenceValue);
                            break;
                        case "HaveHenchmanTypeCombat":
                            // The three type cases pass the type word to GetOwnedHenchmanCount and
                            // follow the same count-versus-reference rule.
                            this.QuestTaskText.text = UserService.GetOwnedHenchmanCount("Combat").ToString() + "/" + this.UserQuestTask.QuestTask.ReferenceValue.ToString();
                            this.TaskCompleted.SetActive(UserService.GetOwnedHenchmanCount("Combat") >= (int) this.UserQuestTask.QuestTask.ReferenceValue);
                            break;
                        case "HaveHenchmanTypeCoin":
                            this.QuestTaskText.text = UserService.GetOwnedHenchmanCount("Coin").ToString() + "/" + this.UserQuestTask.QuestTask.ReferenceValue.ToString();
                            this.TaskCompleted.SetActive(UserService.GetOwnedHenchmanCount("Coin") >= (int) this.UserQuestTask.QuestTask.ReferenceValue);
                            break;
                        case "HaveHenchmanTypeIntel":
                            this.QuestTaskText.text = UserService.GetOwnedHenchmanCount("Intel").ToString() + "/" + this.UserQuestTask.QuestTask.ReferenceValue.ToString();
                            this.TaskCompleted.SetActive(UserService.GetOwnedHenchmanCount("Intel") >= (int) this.UserQuestTask.QuestTask.ReferenceValue);
                            break;
                        case "HaveDecoration":
                            {
                                this.QuestTaskText.text = "0/1";
                                UserDecoration userDecoration = UserService.GetUserDecoration((int) this.UserQuestTask.QuestTask.ReferenceValue);
                                // The task completes only when the spot for the decoration's
                                // DecorationType holds this decoration's id; owning it elsewhere
                                // does not count.
                                this.TaskCompleted.SetActive(UserService.GetUserDecorationSpot(userDecoration.Decoration.DecorationType).DecorationId == userDecoration.DecorationId);
                                break;
                            }
                        case "GetIntel":
                        case "GetEvilLeader":
                        case "GetAgentDefend":
                        case "GetPlayerTradeProfitCount":
                        case "GetMissionSuccess":
                        case "GetBossTap":
                        case "GetGachaCount":
                        case "UpgradeStock":
                        case "UpgradeResource":
                        case "UpgradeHenchman":
                        case "UpgradeBossTap":
                            // Counter tasks compare the task's own Value with ReferenceValue: a
                            // Value of 7 against 10 shows "7/10" and completes at 10 or more.
                            this.QuestTaskText.text = this.UserQuestTask.Value.ToString() + "/" + this.UserQuestTask.QuestTask.ReferenceValue.ToString();
                            this.TaskCompleted.SetActive(this.UserQuestTask.Value >= this.UserQuestTask.QuestTask.ReferenceValue);
                            break;
                    }
                }
                // Both lines read TaskCompleted.activeSelf, so the progress text hides and the
                // green box appears for whichever branch set completion.
                this.QuestTaskText.gameObject.SetActive(!this.TaskCompleted.activeSelf);
                this.QuestTaskBg.sprite = (this.TaskCompleted.activeSelf ? ViewManager.UIAtlas.GetSprite("quest_task_box_green") : ViewManager.UIAtlas.GetSprite("quest_task_box_normal"));
            }
        }
    }
}
