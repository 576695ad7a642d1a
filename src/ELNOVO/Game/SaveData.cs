/*
 * Keeps eight integer counters in memory and passes each one to ES2.Save under its own fixed key
 * as soon as it is set. Awake registers the instance and loads every counter, using 0 for any key
 * that ES2.Exists does not report. Each property reads and writes the fields of the static Inst,
 * not its own fields, so access through any SaveData component reaches one shared instance.
 * checkInstance falls back to the calling object when Inst is still null.
 */
using UnityEngine;
using ELNOVO.Global;

namespace ELNOVO.Game
{
    public class SaveData : MonoBehaviour
    {

        public static SaveData Inst;

        /// <summary>
        /// Storage keys: Awake loads values only by these strings, so changing one leaves the value
        /// saved under the old key unread.
        /// </summary>
        private static readonly string I_LIKE_IT = "I_LIKE_IT" ;
        private static readonly string LATE_RATE = "LATE_RATE" ;
        private static readonly string THIS_IS_COMPETITION = "THIS_IS_COMPETITION" ;
        private static readonly string HOLE_OF_FAME = "HOLE_OF_FAME" ;
        private static readonly string SHARING_IS_CARING = "SHARING_IS_CARING" ;
        private static readonly string SCORE_ACHIEVEMENT = "SCORE_ACHIEVEMENT" ;
        private static readonly string VIDEO = "VIDEO" ;
        private static readonly string PLAYCOUNT = "PLAYCOUNT" ;
        

        public int like {
            get {
                checkInstance ();
                return Inst._like;
            }
            set {
                checkInstance ();
                Inst._like = value;
                // The value is saved on every set, so a loop that increments it saves once per
                // step.
                ES2.Save (Inst._like, I_LIKE_IT);
            }
        }

        private int _like;

        public int rate {
            get {
                checkInstance ();
                return Inst._rate;
            }
            set {
                checkInstance ();
                Inst._rate = value;
                ES2.Save (Inst._rate, LATE_RATE);
            }
        }

        private int _rate;

        public int ranking {
            get {
                checkInstance ();
                return Inst._ranking;
            }
            set {
                checkInstance ();
                Inst._ranking = value;
                ES2.Save (Inst._ranking, THIS_IS_COMPETITION);
            }
        }

        private int _ranking;
        public int achivement {
            get {
                checkInstance ();
                return Inst._achivement;
            }
            set {
                checkInstance ();
                Inst._achivement = value;
                ES2.Save (Inst._achivement, HOLE_OF_FAME);
            }
        }

        private int _achivement;

        public int share {
            get {
                checkInstance ();
                return Inst._share;
            }
            set {
                checkInstance ();
                Inst._share = value;
                ES2.Save (Inst._share, SHARING_IS_CARING);
            }
        }

        private int _share;

        public int score {
            get {
                checkInstance ();
                return Inst._score;
            }
            set {
                checkInstance ();
                Inst._score = value;
                ES2.Save (Inst._score, SCORE_ACHIEVEMENT);
            }
        }

        private int _score;

        public int ad {
            get {
                checkInstance ();
                return Inst._ad;
            }
            set {
                checkInstance ();
                Inst._ad = value;
                ES2.Save (Inst._ad, VIDEO);
            }
        }

        private int _ad;

        public int playCount
        {
            get
            {
                checkInstance();
                return Inst._playCount;
            }
            set
            {
                checkInstance();
                Inst._playCount = value;
                ES2.Save(Inst._playCount, PLAYCOUNT);
            }
        }

        private int _playCount;

        private void Awake() {
            // Inst is registered before loading; a second SaveData that wakes later replaces Inst
            // with its own freshly loaded values.
            Inst = this;

            _like = loadInt (I_LIKE_IT, 0);
            _rate = loadInt (LATE_RATE, 0);
            _ranking = loadInt (THIS_IS_COMPETITION, 0);
            _achivement = loadInt (HOLE_OF_FAME, 0);
            _share = loadInt (SHARING_IS_CARING, 0);
            _score = loadInt (SCORE_ACHIEVEMENT, 0);
            _ad = loadInt (VIDEO, 0);
            _playCount = loadInt(PLAYCOUNT, 0);
        }

        /// <summary>
        /// Returns _default when the key has never been saved; on a first launch, for example,
        /// score starts at 0.
        /// </summary>
        int loadInt(string _key,int _default = 0)
        {
            if (ES2.Exists(_key))
                return ES2.Load<int>(_key);
            else
                return _default;
        }

        void checkInstance()
        {
            // Fills Inst only when no instance has woken yet, so properties used before any Awake
            // act on this object's unloaded fields.
            if (Inst == null)
                Inst = this;
        }

    }



}
