/*
 * Serves localized strings and sprites from two tables, keyed first by language and then by a
 * string key. The static constructor fills both tables once, on first use of the class.
 * GetTextValue picks the language from the device's system language on every call (Russian versus
 * everything else) and stores it in activeLanguage. GetSpriteValue reuses that stored value
 * without checking the system language. Failed lookups are logged and become an empty string or
 * null instead of an exception.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Localizator
{
    /// <summary>
    /// Written by every GetTextValue call and read by GetSpriteValue; it can be assigned directly,
    /// but the next GetTextValue overwrites it with the system-language choice.
    /// </summary>
    public static Language activeLanguage;

    /// <summary>
    /// Text table: language, then key, then display string. A key missing from the active language
    /// ends in the empty-string result, so both languages need the same keys.
    /// </summary>
    private static Dictionary<Language, Dictionary<string, string>> _localizedTexts;
    /// <summary>
    /// Sprite table with the same shape; its entries are Sprite assets loaded from Resources when
    /// the class initializes.
    /// </summary>
    private static Dictionary<Language, Dictionary<string, Sprite>> _localizedSprites;

    static Localizator()
    {
        _localizedTexts = new Dictionary<Language, Dictionary<string, string>>
        {
            {
                Language.RUS, new Dictionary<string, string>
                {
                    {"yes","Да"},
                    {"no","Нет"},
                    {"later","Позже"},
                    {"send","Отправить"},
                    {"сomment","Ваш комментарий..."},
                    {"rate2","Ты играешь на 5"},
                    {"rate3","А как ты оценишь игру?"},
                    {"thanks","Спасибо!"},

                    {"start","СТАРТ"},
                    {"rate","ОЦЕНИТЬ"},
                    {"more","ЕЩЕ ИГРЫ"},
                    {"market","Посмотреть короткое видео, чтобы разозлиться?"},
                    {"market2","Посмотреть короткое видео, чтобы зарядить батарею?"},
                    {"market3","Посмотреть короткое видео, чтобы открыть разноцветный мяч?"},
                    
                    {"day1","День 1"},
                    {"day2","День 3"},

                    {"sound","Звук "},
                    {"open","Откроется через: "},
                    {"choose","Выбери уровень\nярости"},
                    {"calm","Спокоен"},
                    {"angry","Агресивный"},
                    {"evil","Ты само зло"},

                    {"charge20", "20 зарядов"},
                    {"charge30", "30 зарядов"},
                    {"charge40", "40 зарядов"},

                    {"pack","Это приложение не установлено"},
                }
            },
            {
                Language.ENG, new Dictionary<string, string>
                {
                    {"yes","Yes"},
                    {"no","No"},
                    {"later","Later"},
                    {"сomment","Your comment..."},
                    {"send","Commit"},
                    {"rate2","5 out of 5 for your playing!"},
                    {"rate3","And how do you rate the game?"},
                    {"thanks","Thanks!"},

                    {"start","START"},
                    {"rate","RATE"},
                    {"more","MORE"},
                    {"market","Watch a short video to get angry?"},
                    {"market2","Watch a short video to charge the battery?"},
                    {"market3","Watch a short video to unlock the multicolour ball?"},
                    
                    {"day1","Day 1"},
                    {"day2","Day 3"},

                    {"sound","Sound "},
                    {"open","Open in: "},
                    {"choose","Choose your\nangry level"},
                    {"calm","Calm"},
                    {"angry","Аngry"},
                    {"evil","You're evil"},

                    {"charge20", "20 charges"},
                    {"charge30", "30 charges"},
                    {"charge40", "40 charges"},

                    {"pack","This App is not installed"},
                }
            }
        };

        // All sprites for both languages are loaded here up front, so each GetSpriteValue call is
        // only a dictionary read. Resources.Load returns null for a path with no matching Sprite,
        // and that null is stored and later returned like a found value.
        _localizedSprites = new Dictionary<Language, Dictionary<string, Sprite>>
        {
           {
                Language.RUS, new Dictionary<string, Sprite>
                {
                    {"play_btn",Resources.Load<Sprite>("Images/btn_start_ru")},
                    {"logo",Resources.Load<Sprite>("Sprites/buttons/name_ru")},
                    {"grac",Resources.Load<Sprite>("Sprites/results/new_record_ru")},
                    {"more_games_btn",Resources.Load<Sprite>("Images/btn_start_ru_1")},
                    {"no_btn",Resources.Load<Sprite>("Images/btn_advert_2_ru")},
                    {"ads_text",Resources.Load<Sprite>("Images/advert_ru")},
                    {"yes_btn",Resources.Load<Sprite>("Images/btn_advert_1_ru")},
                    {"background",Resources.Load<Sprite>("Sprites/Drawable/mipmap-ru-hdpi/bg_startscreen")}
                }
            },
            {
                Language.ENG, new Dictionary<string, Sprite>
                {
                    {"play_btn",Resources.Load<Sprite>("Images/btn_start_eng")},
                    {"logo",Resources.Load<Sprite>("Sprites/buttons/name_eng")},
                    {"grac",Resources.Load<Sprite>("Sprites/results/new record_eng")},
                    {"more_games_btn",Resources.Load<Sprite>("Images/bbtn_start_eng_2")},
                    {"no_btn",Resources.Load<Sprite>("Images/btn_advert_2_eng")},
                    {"ads_text",Resources.Load<Sprite>("Images/advert_eng")},
                    {"yes_btn",Resources.Load<Sprite>("Images/btn_advert_1_eng")},
                    {"background",Resources.Load<Sprite>("Sprites/Drawable/mipmap-hdpi/bg_startscreen")}
                }
            }
        };
    }

    /// <summary>
    /// Returns the string for key in the system-derived language; for example, "start" on a
    /// Russian-language device reads the RUS table. An unknown key or a null key ends in the catch
    /// and yields an empty string.
    /// </summary>
    public static string GetTextValue(string key)
    {
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            activeLanguage = Language.RUS;
        }
        else
        {
            activeLanguage = Language.ENG;
        }

        // Default returned when the lookup throws.
        string result = string.Empty;
        try
        {
            result = _localizedTexts[activeLanguage][key];
            
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.StackTrace.ToString());
        }

        return result;
    }

    /// <summary>
    /// Reads the sprite for key using whatever activeLanguage holds. On a Russian device the
    /// Russian sprites come back only after GetTextValue has run once or activeLanguage was set;
    /// before that, the field's default enum value decides.
    /// </summary>
    public static Sprite GetSpriteValue(string key)
    {
        try
        {
            return _localizedSprites[activeLanguage][key];
        }
        catch (System.Exception ex)
        {
            // A missing key or language is logged with its stack trace and reported to the caller
            // as null.
            Debug.Log(ex.StackTrace.ToString());
            return null;
        }
    }
}
