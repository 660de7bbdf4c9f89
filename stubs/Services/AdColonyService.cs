// Stands in for the AdColony video ad SDK: no video is ever available, so nothing is played.
namespace EVL.Services
{
    public class AdColonyService
    {
        public void Configure()
        {
        }

        public void RequestAd()
        {
        }

        public bool IsVideoAvailable()
        {
            return false;
        }

        public void PlayVideo()
        {
        }
    }
}
