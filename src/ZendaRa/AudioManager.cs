/*
 * Builds two AudioSources on its own object when it wakes. One plays short tones preloaded by name
 * from Resources/Sound, and the other loops a clip from Resources/Music. Both switches are read
 * from PlayerPrefs as 1 or 0 and written back on every change, and turning music on or off starts
 * or stops it at once. Awake needs ZendaRaData.Instance to exist already, and Instance holds the
 * most recently woken component.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Plays the tones of ZendaRaData.toneNameList and loops the first music of musicNameList.
    /// Both switches are kept in PlayerPrefs and are on at the first launch.
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        private const string KEY_MUSIC_STATUS = "music_status";
        private const string KEY_SOUND_STATUS = "sound_status";

        public static AudioManager Instance;

        private AudioSource musicSource;
        private AudioSource toneSource;
        private Dictionary<string, AudioClip> toneDictionary;
        private bool musicStatus;
        private bool soundStatus;

        public bool MusicStatus
        {
            get { return musicStatus; }
            set
            {
                musicStatus = value;
                PlayerPrefs.SetInt(KEY_MUSIC_STATUS, value ? 1 : 0);
                if (musicStatus)
                {
                    musicSource.Play();
                }
                else
                {
                    musicSource.Stop();
                }
            }
        }

        public bool SoundStatus
        {
            get { return soundStatus; }
            set
            {
                soundStatus = value;
                PlayerPrefs.SetInt(KEY_SOUND_STATUS, value ? 1 : 0);
            }
        }

        private void Awake()
        {
            Instance = this;

            toneSource = gameObject.AddComponent<AudioSource>();
            toneDictionary = new Dictionary<string, AudioClip>();
            foreach (string toneName in ZendaRaData.Instance.toneNameList)
            {
                // A repeated name overwrites the same entry, so each name keeps one clip.
                toneDictionary[toneName] = Resources.Load<AudioClip>("Sound/" + toneName);
            }

            musicSource = gameObject.AddComponent<AudioSource>();
            musicSource.loop = true;
            if (ZendaRaData.Instance.musicNameList.Count > 0)
            {
                musicSource.clip = Resources.Load<AudioClip>("Music/" + ZendaRaData.Instance.musicNameList[0]);
            }

            soundStatus = PlayerPrefs.GetInt(KEY_SOUND_STATUS, 1) == 1;
            // Sound is set through the field and music through the property, so the stored music
            // value is written back and playback starts. musicSource must already exist for that
            // Play call.
            MusicStatus = PlayerPrefs.GetInt(KEY_MUSIC_STATUS, 1) == 1;
        }

        /// <summary>
        /// Silent while sound is off; a name not in toneNameList plays nothing.
        /// </summary>
        public void PlayTone(string toneName)
        {
            AudioClip clip;
            if (soundStatus && toneName != null && toneDictionary.TryGetValue(toneName, out clip))
            {
                // PlayOneShot on the one shared source lets tones overlap instead of cutting each
                // other off.
                toneSource.PlayOneShot(clip);
            }
        }
    }
}
