using UnityEngine;

namespace EVL.Managers
{
    /// <summary>
    /// Plays the music and the button sounds at the volumes the settings give.
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        public AudioSource MusicSource;
        public AudioSource SoundSource;
        public AudioClip ButtonGeneralClip;
        public AudioClip ButtonGemClip;
        public AudioClip ButtonNegativeClip;
        public AudioClip ButtonBuyClip;

        /// <summary>
        /// The saved volumes hold from the start; one never saved is 0.
        /// </summary>
        public void Start()
        {
            MusicVolume = PlayerPrefs.GetFloat("music_volume");
            SoundVolume = PlayerPrefs.GetFloat("sound_volume");
        }

        public float MusicVolume
        {
            get { return MusicSource.volume; }
            set { MusicSource.volume = value; }
        }

        public float SoundVolume
        {
            get { return SoundSource.volume; }
            set { SoundSource.volume = value; }
        }

        public void PlayButtonGeneral()
        {
            SoundSource.PlayOneShot(ButtonGeneralClip);
        }

        public void PlayButtonGem()
        {
            SoundSource.PlayOneShot(ButtonGemClip);
        }

        public void PlayButtonNegative()
        {
            SoundSource.PlayOneShot(ButtonNegativeClip);
        }

        public void PlayButtonBuy()
        {
            SoundSource.PlayOneShot(ButtonBuyClip);
        }
    }
}
