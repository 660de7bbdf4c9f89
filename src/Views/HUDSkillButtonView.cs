/*
 * Shows an active skill's icon and level: Init takes the sprite from the icon atlas and subscribes
 * OnLevelChanged to the skill's Level through AddDisposable. It then calls OnLevelChanged once, so
 * the label shows the current level without waiting for a change.
 */
using Melsatra;
using UnityEngine.UI;
using EVL.Business;

namespace EVL.Views
{
    /// <summary>
    /// A HUD button of an active player skill, with the skill's level.
    /// </summary>
    public class HUDSkillButtonView : BaseView
    {
        public Image SkillIcon;
        public Text SkillLevelText;

        public UserPlayerSkill UserPlayerSkill { get; set; }

        public void Init(UserPlayerSkill userPlayerSkill)
        {
            UserPlayerSkill = userPlayerSkill;
            SkillIcon.sprite = ViewManager.IconAtlas.GetSprite(UserPlayerSkill.PlayerSkill.Icon);
            AddDisposable(PropertyWeakSubscription.Subscribe(UserPlayerSkill, () => UserPlayerSkill.Level, OnLevelChanged));
            OnLevelChanged();
        }

        public void OnLevelChanged()
        {
            SkillLevelText.text = UserService.GetUIText("LevelText") + " " + UserPlayerSkill.Level;
        }
    }
}
