/*
 * Names the sound clips and the store and social links the game uses, as static strings that other
 * scripts pass along, such as BackKeyMgr handing SFX_BTN1 to SoundMgr.PlaySFX.
 */
using UnityEngine;

namespace ELNOVO.Global
{
    public class SOUND
    { 
        /// <summary>
        /// Static fields rather than consts, so these names can be swapped at runtime.
        /// </summary>
        public static string BGM_GAME = string.Empty;
        public static string SFX_BTN0 = "btn";
        public static string SFX_BTN1 = string.Empty;
        public static string SFX_POPUP0 = "popupin";
        public static string SFX_POPUP1 = string.Empty;
        public static string SFX_SLIDE0 = "slidein";
        public static string SFX_SLIDE1 = "slideout";
        public static string SFX_LEVELUP = "levelup";
        public static string SFX_COIN = "coin";
        public static string SFX_SELECT = "select";
        public static string SFX_SPIN1 = "spin11";
        public static string SFX_SPIN2 = "spin1";
        public static string SFX_SPIN3 = "spin2";
        public static string SFX_SPIN4 = "spin3";
    }


    /// <summary>
    /// Store pages for rating the app and for other games, split into iOS and Android entries, plus
    /// a social page; the caller picks the entry for the current platform.
    /// </summary>
    public class URLs
    {
        public static string RATE_IOS = "https://itunes.apple.com/us/app/example-spinner/id1000000001?l=ko&ls=1&mt=8";
        public static string RATE_AND = "https://play.google.com/store/apps/details?id=com.example.spinner";

        public static string MORE_GAME_IOS = "https://itunes.apple.com/us/app/example-game/id1000000002?l=ko&ls=1&mt=8";
        public static string MORE_GAME_AND = "https://play.google.com/store/apps/dev?id=1000000000000000000";

        public static string CROSS_GAME_AND = "https://play.google.com/store/apps/details?id=com.example.ballgame";

        public static string FACEBOOK = "https://www.facebook.com/examplestudiogames";
    }

}
