using UnityEngine;
using ELNOVO.Global;

namespace ELNOVO.Manager
{
    /// <summary>
    /// Plays the clips that SOUND names. The settings slide's sound toggle (GLOBAL.bBGM) switches all
    /// of the game's sound; GLOBAL.bSFX switches the effects as well.
    /// </summary>
    public class SoundMgr : MonoBehaviour
    {
        /// <summary>
        /// Singleton
        /// </summary>
        public static SoundMgr Inst = null;

        public AudioSource bgmSource;
        public AudioSource sfxSource;
        public AudioClip[] clips;

        void Awake()
        {
            Inst = this;
        }

        AudioClip FindClip(string _name)
        {
            foreach (AudioClip clip in clips)
            {
                if (clip.name == _name)
                    return clip;
            }
            return null;
        }

        public void PlaySFX(string _name)
        {
            // Several SOUND names are empty; they play nothing.
            if (!GLOBAL.bBGM || !GLOBAL.bSFX || string.IsNullOrEmpty(_name))
                return;

            AudioClip clip = FindClip(_name);
            if (clip != null)
                sfxSource.PlayOneShot(clip);
        }

        public void PlayBGM(string _name, bool _bLoop = true)
        {
            if (!GLOBAL.bBGM || string.IsNullOrEmpty(_name))
                return;

            AudioClip clip = FindClip(_name);
            if (clip == null)
                return;
            bgmSource.clip = clip;
            bgmSource.loop = _bLoop;
            bgmSource.Play();
        }

        public void StopBGM()
        {
            bgmSource.Stop();
        }

        /// <summary>
        /// Faster spins play the later spin sounds, one step for each 20 of speed: below 20 gives
        /// SFX_SPIN1, 60 and over SFX_SPIN4.
        /// </summary>
        public void PlaySpin(float _fSpeed)
        {
            int iStep = (int)(_fSpeed / 20);
            if (iStep <= 0)
                PlaySFX(SOUND.SFX_SPIN1);
            else if (iStep == 1)
                PlaySFX(SOUND.SFX_SPIN2);
            else if (iStep == 2)
                PlaySFX(SOUND.SFX_SPIN3);
            else
                PlaySFX(SOUND.SFX_SPIN4);
        }
    }
}
