/*
 * Holds the game's shared constants and enums: platform and version values, scene and popup
 * identifiers with their name tables, popup and slide animation timings and positions, spinner
 * limits, background colours and ad reward kinds. Each enum starts at NONE = -1, so its first real
 * member is 0. Each ends with NUM, whose value equals the count of real members, which lets the
 * members index the parallel arrays below.
 */
using UnityEngine;
using ELNOVO.Manager;

namespace ELNOVO.Global {
    public class DEFINE
    {
        public enum VERSION
        {
            NONE = -1,
            ANDROID,
            IOS,
            NUM,
        }

        /// <summary>
        /// The numeric and display versions are separate fields and must be edited together.
        /// </summary>
        public static int APP_VERSION_IOS       =  114;
        public static int APP_VERSION_ANDROID   =  114;

        public static string APP_VERSION_IOS_S      =  "Ver 1.1.4";
        public static string APP_VERSION_ANDROID_S  = "Ver 1.1.4";

        /// <summary>
        /// A static field rather than a const, so it can be reassigned at runtime.
        /// </summary>
        public static DEFINE.VERSION PLATFORM = DEFINE.VERSION.ANDROID;


        public enum SCENE
        {
            NONE = -1,
            FIRST,
            GAME,
            NUM,
        }

        /// <summary>
        /// Indexed by SCENE: FIRST is 0 and maps to the first name, GAME to the second, so a new
        /// scene needs its name added at the matching position.
        /// </summary>
        public static readonly string[] SCENE_NAME =
        {
          "FirstScene",
          "GameScene"
        };


        public enum POPUP
        {
            NONE = -1,
            POPUP_RESULT,
            POPUP_EXIT,
            POPUP_LOGIN,
            POPUP_DAILY,
            POPUP_CROSS,
            POPUP_DAILY_VIEW,
            NUM,
        }

        /// <summary>
        /// Indexed by POPUP, with six names for the six members before NUM; for example,
        /// POPUP_LOGIN is 2 and maps to the third entry.
        /// </summary>
        public static readonly string[] POPUP_NAME =
        {
          "Result",
          "Popup_Exit",
          "Popup_Login",
          "Popup_DailyBonus",
          "CrossPromo",
          "Popup_DailyBonus_Info"
        };


        public static float POPUP_SCALE_MIN = 0.01f;
        public static float POPUP_SCALE_MAX = 1f;
        public static float POPUP_PUNCH_SCALE = 0.15f;
        public static float POPUP_ANI_TIME = 0.1f;
        public static float POPUP_ANI_TIME2 = 0.1f;
        public static Vector3 POPUP_STARTPOS = new Vector3(0, 0, 0);


        public static Vector3 STARTPOS = new Vector3(0, 40f, 0);

        public static float SLIDE_IN_TIME = 0.2f;
        public static float SLIDE_OUT_TIME = 0.1f;
        public static Vector3 SLIDE_STARTPOS = new Vector3(0, 50, 0);
        public static Vector3 SLIDE_ENDPOS = new Vector3(0, 450, 0);
        public static Vector3 SLIDE_ANI_ENDPOS = new Vector3(0, 380f, 0);


        public static Vector2 STARTPOS_SIDE = new Vector2(-120, 0);
        public static Vector2 SIDE_ENDPOS = new Vector2(0f, 0f);


        public static float SPEED_AMOUND = 4.5f;
        public static int MAX_SPINNER = 65;

        public static int MAX_SPECIAL_SPINNER = 5;

        /// <summary>
        /// Holds six colours, so any index into it must stay within 0 to 5.
        /// </summary>
        public static Color[] BG_COLOR = 
        {
             new Color(0.023f,0.411f,0.658f,1),
             new Color(0f, 0.564f, 0.470f, 1f),
             new Color(0.164f,0.58f,0f,1),
             new Color(0.698f, 0.333f, 0f, 1f),
             new Color(0.67f, 0.07f, 0, 1f),
             new Color(0.282f, 0, 0.572f, 1f),
        };



        public enum SLIDE
        {
            NONE = -1,
            SLIDE_LEVEL, //레벨 슬라이드
            SLIDE_SPEED, //속도 슬라이드
            SLIDE_SWIPE, //스와이프 슬라이드
            SLIDE_TIME, //시간 슬라이드
            SLIDE_FUNCTION ,//기능 슬라이드 (도움말, 설정)
            NUM,
        }

        public static float FEVER_TIME = 120f;

        public enum VISITOR
        {
            NONE = -1,
            NORMAL,
            ENEMY,
            FRIEND,
            NUM,
        }


        /// <summary>
        /// Chosen by the caller of AdsMgr.TouchShowVideo and read there to decide which reward a
        /// finished ad grants.
        /// </summary>
        public enum AD
        {
            NONE = -1,
            AD_COIN,
            AD_FEVER,
            AD_RESULT,
            AD_LOGIN,
            NUM,
        }



        /// <summary>
        /// Compile-time constants, unlike the static fields above, so they can appear in switch
        /// cases and attribute arguments.
        /// </summary>
        public const string PREF_KEY_BGM = "prefkeybgm";
        public const string PREF_KEY_SFX = "prefkeysfx";
    }
}
