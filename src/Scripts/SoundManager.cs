/*
 * Plays looping music and one-shot sounds by clip name, with music and sound switched on or off
 * through PlayerPrefs flags. Each music track gets its own child AudioSource named after its clip
 * and kept in musicList, so later calls find and reuse it by name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Rooster
{
    public class SoundManager : MonoBehaviour
    {
        public static SoundManager ins;
        public bool debugLevel;
        
        public List<AudioClip> musics;
        public List<AudioClip> sounds;

        [Range(0f, 1f)]
        public float volume = 1.0f;
        [Range(0f, 1f)]
        public float volumeMusic = 1.0f;

        private List<AudioSource> musicList = new List<AudioSource> ();

        public static SoundManager Instance 
        {
            get {
                if (ins == null) {
                    ins = GameObject.FindObjectOfType<SoundManager> ();
                }
               
                return ins;
            }
        }
        #region Music
        public void PlayMusic (string musicName) {
            PlayMusic (musicName, false);
        }

        public void PlayMusic (string musicName, bool isReload) {
            if(!IsMusicOn)
            {
                if(debugLevel)
                    Debug.Log("[SoundManager.class] - Is Music Off : " + musicName);

                return;
            }
           
            // SingleOrDefault throws if two clips share the name.
            var clipMusic = musics.SingleOrDefault (d => d.name == musicName);

            // Unless isReload is true, every tracked track is stopped first, so passing true lets
            // the new track play alongside the others.
            if (musicList.Count > 0 && !isReload) {
                foreach (AudioSource m in musicList) {
                    m.Stop ();
                }
            }

            // AudioSource.name is its GameObject's name, which is set to the clip name below, so
            // this finds the source created earlier for this clip.
            var music = musicList.SingleOrDefault (d => d.name == clipMusic.name);
            if (music != null) {
                // A reused source keeps its earlier volume and is restarted only if it is stopped.
                if(!music.isPlaying)
                {
                    music.Play();
                    music.loop = true;
                }
            } else {
                GameObject go = new GameObject (clipMusic.name);
                go.AddComponent<AudioSource> ();
                go.transform.parent = transform;
                AudioSource source = go.GetComponent<AudioSource> ();
                source.clip = clipMusic;
                source.loop = true;
                source.volume = volumeMusic;
                source.Play ();
                musicList.Add (source);
            }
        }

        public void StopMusic (string music) {
            if (musicList.Count > 0) {
                var m = musicList.SingleOrDefault (d => d.name == music);

                if (m != null) {
                    m.Stop ();   
                }
            }
        }

        public void StopAllMusic () {
           
            if (musicList.Count > 0) {
                foreach (AudioSource m in musicList) {
                    m.Stop ();
                }
            }
        }

        public void MusicOn () {
            // Only stores the flag; music starts on the next PlayMusic call.
            PlayerPrefs.SetInt ("music", 1);
        }

        public void MusicOff () {
            this.StopAllMusic();
            PlayerPrefs.SetInt ("music", 0);
        }

        /// <summary>
        /// PlayerPrefs.GetInt returns 0 for a missing key, so music stays off until MusicOn has
        /// been called once; the same holds for sound.
        /// </summary>
        public bool IsMusicOn {
            get { return PlayerPrefs.GetInt ("music") == 1; }
        }
        #endregion

        #region Sound

        public void PlaySound (string soundName) {
            PlaySound (soundName, Vector3.zero, volume);
        }

        public void PlaySound (string soundName, float volume) {
            PlaySound (soundName, Vector3.zero, volume);
        }

        /// <summary>
        /// PlayClipAtPoint plays the clip from a temporary object at position, so overlapping calls
        /// do not cut each other off; the shorter overloads use the origin and the volume field.
        /// </summary>
        public void PlaySound (string soundName, Vector3 position, float volume) {
            if(!IsSoundOn){
                if(debugLevel)
                    Debug.Log("[SoundManager.class] - Is Sound Off : " + soundName);
                
                return;
            }
           
            var clip = sounds.SingleOrDefault (d => d.name == soundName);
            AudioSource.PlayClipAtPoint (clip, position, volume);
        }

        public void SoundOn () {
            PlayerPrefs.SetInt ("sound", 1);
        }

        public void SoundOff () {
            // Unlike MusicOff, this does not stop sounds that are already playing.
            PlayerPrefs.SetInt ("sound", 0);
        }

        public bool IsSoundOn {
            get { return PlayerPrefs.GetInt ("sound") == 1; }
        }
        #endregion
    }
}
