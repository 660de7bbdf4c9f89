using UnityEngine;

namespace EVL.Views
{
    /// <summary>
    /// The characters of the lair: the fight spots, the visitors and the mail, and the stage that
    /// shows one character in the henchman and salesman panels. Tapping a visitor or the mail opens
    /// its panel while it is there; a visitor sent away is leaving.
    /// </summary>
    public class CharacterListView : BaseView
    {
        public GameObject AgentFightSpot;
        public GameObject HenchmanFightSpot;
        public GameObject RenderHenchman;
        public GameObject RenderSalesman;

        /// <summary>
        /// The stage shows the henchman's body model playing the animation, turned by
        /// eulerAngles; the model is named after them.
        /// </summary>
        public void ShowRenderHenchman(int henchmanId, string body, string animation, Vector3 eulerAngles)
        {
            RenderSalesman.SetActive(false);
            RenderHenchman.SetActive(true);
            RenderHenchman.name = body + " " + animation;
            RenderHenchman.transform.localEulerAngles = eulerAngles;
        }

        public void ShowRenderSalesman()
        {
            RenderHenchman.SetActive(false);
            RenderSalesman.SetActive(true);
        }

        public void OnSalesmanClick()
        {
            if (UserService.UserSalesman != null && UserService.UserSalesman.ActionType != "LeaveTransition")
            {
                SoundManager.PlayButtonGeneral();
                ViewManager.SalesmanPanelView.Show();
                ViewManager.SalesmanPanelView.Init(UserService.GetDecoration(UserService.UserSalesman.DecorationId));
            }
        }

        public void OnRecommendHenchmanClick()
        {
            if (UserService.UserRecommendHenchman != null && UserService.UserRecommendHenchman.ActionType != "LeaveTransition")
            {
                SoundManager.PlayButtonGeneral();
                ViewManager.RecommendHenchmanPanelView.Show();
                ViewManager.RecommendHenchmanPanelView.Init(UserService.GetHenchman(UserService.UserRecommendHenchman.HenchmanId));
            }
        }

        public void OnMailClick()
        {
            if (UserService.UserMail != null)
            {
                SoundManager.PlayButtonGeneral();
                ViewManager.MailRewardPanelView.Show();
                ViewManager.MailRewardPanelView.Init();
            }
        }
    }
}
