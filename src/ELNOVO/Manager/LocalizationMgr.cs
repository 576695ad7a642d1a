/*
 * Picks the UI language at startup and tracks the current language's keys and font. Start first
 * applies the device culture if SmartLocalization supports it. Then, if GLOBAL.sLocale names one
 * of six languages, it switches to that language's code. Subscribing to OnChangeLanguage lets
 * OnLanguageChanged refresh the key list and the cached "Font" asset whenever the language
 * changes. OnDestroy removes that subscription.
 */
using System;
using System.Collections.Generic;
using ELNOVO.Global;
using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ELNOVO.Manager
{
public class LocalizationMgr : MonoBehaviour
{
    #region Singleton

    public static LocalizationMgr Inst = null;

    #endregion

    #region Variables

    LanguageManager languageManager = null;
    List<string> currentLanguageKeys = null;
    List<SmartCultureInfo> availableLanguages = null;

    private Font myFont;

    #endregion

    #region Mono Methods

    void Start()
    {
        // Inst is assigned in Start, not Awake, so it stays null for other scripts until this
        // Start has run.
        Inst = this;
        languageManager = LanguageManager.Instance;

        //Auto change Language
        SmartCultureInfo recievedLanguage = languageManager.GetDeviceCultureIfSupported();
        Debug.Log("deviceCulture : " + recievedLanguage);
        if (recievedLanguage != null)
        {
            languageManager.ChangeLanguage(recievedLanguage);
        }
        else
        {
            Debug.Log(
                "The device language is not available in the current application. Loading default.");
        }

        // With no supported languages, the key and language lists stay null.
        if (languageManager.NumberOfSupportedLanguages > 0)
        {
            currentLanguageKeys = languageManager.GetAllKeys();
            availableLanguages = languageManager.GetSupportedLanguages();
        }
        else
        {
            Debug.LogError(
                "No languages are created!, Open the Smart Localization plugin at Window->Smart Localization and create your language!");
        }
        // GetFont returns the font captured here; OnLanguageChanged refreshes it with the keys.
        SetFont();
        // The handler is subscribed before the sLocale switches below, so those language changes
        // also refresh the keys and font.
        SmartLocalization.LanguageManager.Instance.OnChangeLanguage += OnLanguageChanged;

        // Any sLocale value not listed here keeps the device culture or the default chosen above.
        if(GLOBAL.sLocale.Equals("Korean"))
        {
            Debug.Log("kr");
            SmartLocalization.LanguageManager.Instance.ChangeLanguage ("kr"); 
        }
        else if(GLOBAL.sLocale.Equals("German"))
        {
            Debug.Log("de");
            SmartLocalization.LanguageManager.Instance.ChangeLanguage ("de"); 
        }
        else if(GLOBAL.sLocale.Equals("French"))
        {
            Debug.Log("fr");
            SmartLocalization.LanguageManager.Instance.ChangeLanguage ("fr"); 
        }
        else if(GLOBAL.sLocale.Equals("Portuguese"))
        {
            Debug.Log("pt");
            SmartLocalization.LanguageManager.Instance.ChangeLanguage ("pt"); 
        }
        else if(GLOBAL.sLocale.Equals("Russian"))
        {
            Debug.Log("ru");
            SmartLocalization.LanguageManager.Instance.ChangeLanguage ("ru"); 
        }
        else if(GLOBAL.sLocale.Equals("Spanish"))
        {
            Debug.Log("es");
            SmartLocalization.LanguageManager.Instance.ChangeLanguage ("es"); 
        }

    }
    void OnDestroy()
    {
        Debug.Log("LocalizationMgr OnDestroy");
        // HasInstance is checked before Instance is touched during teardown.
        if (LanguageManager.HasInstance)
        {
            SmartLocalization.LanguageManager.Instance.OnChangeLanguage -= OnLanguageChanged;
        }
    }

    void OnLanguageChanged(LanguageManager languageManager)
    {
        Debug.Log("OnLanguageChanged");
        currentLanguageKeys = languageManager.GetAllKeys();
        SetFont();
    }
    #endregion

    #region font handling

    void SetFont()
    {
        // The font is looked up under the localization key "Font" in whatever language is current.
        myFont = LanguageManager.Instance.GetFont("Font");
    }

    public Font GetFont() {
        return myFont;
    }
    #endregion
}
}
