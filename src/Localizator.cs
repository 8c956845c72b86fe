/*
 * Serves per-language UI text and sprites from two fixed lookup tables, keyed first by Language
 * and then by a string key. activeLanguage chooses which inner table GetTextValue and
 * GetSpriteValue read. A missing key is logged and gives an empty string or null rather than an
 * exception. LocalizedText and LocalizedSprite call these getters to fill their UI elements.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// English is 0, so it is the value activeLanguage holds until something assigns it.
/// </summary>
public enum Language
    {
        Russian =1,English = 0
    };

public static class Localizator
    {
        /// <summary>
        /// Both languages list the same keys. The tables are built when the class is first used,
        /// and a duplicate key inside one initializer makes Add throw, so the class fails to
        /// initialize. Some values are fragments with a trailing or leading space, so
        /// "buy_text_bow" + 50 + "buy_text" reads "Buy a bow for 50 coins?". The share_2 values
        /// take Application.identifier at that moment.
        /// </summary>
        private static Dictionary<Language, Dictionary<string, string>> _localizedTexts = new Dictionary<Language, Dictionary<string, string>>()
        {
            {
                Language.Russian, new Dictionary<string, string>
                {
                //main
                    {"Start","СТАРТ"},
                    {"MoreGames","ЕЩЕ ИГРЫ"},
                    {"Rate","ОЦЕНИТЬ"},
                    {"yes","ДА"},
                    {"no","НЕТ"},
                    {"later","ПОЗЖЕ"},
                    {"no_money","Недостаточно монет. " },
                    {"ads_text","Посмотреть рекламу, чтобы добавить монет?" },
                    {"buy_text_bow","Купить лук за " },
                    {"buy_text_arrow","Купить стрелу за " },
                    {"buy_text_hero","Купить героя за " },
                    {"buy_text_resurect","Воскресить героя за " },
                    {"buy_text_live","Купить 1 жизнь за " },
                    {"buy_text"," монет?" },
                    {"rate_text","Есть идеи новых фич? Расскажи в отзывах, что нам добавить!" },
                    {"lock_text","Для доступа пройдите предыдущий уровень" },
                    {"load","Реклама загружается..." },
                    {"send","Спасибо за комментарий!" },
                    {"comment","Ваш отзыв..." },
                    {"connecting_no_load","Реклама загружается..." },
                    
                //game          
                    {"score","СЧЁТ: " },
                    {"score_final","Количество убитых орков: " },
                    {"win","Поздаравляем. Вы прошли уровень!" },
                    {"share","#Толстый эльф и арбалет - отличная игра! #Norrelia Мой результат " },
                    {"share_2"," Скачать https://play.google.com/store/apps/details?id="+Application.identifier},
                    {"save","Фото сохранено" },
                    {"run","БЕГИ!" },
                    {"Start_Map","НАЧАТЬ" },
                    {"pause","ПАУЗА" },
                    {"tutorial","КАК ИГРАТЬ" },
                    {"limit_adv","Предел просмотров достигнут, зайдите позже" },
                }
            },
            {
                Language.English, new Dictionary<string, string>
                {
                    //main
                    {"Start","START"},
                    {"MoreGames","MORE GAMES"},
                    {"Rate","RATE"},
                    {"yes","YES"},
                    {"no","NO"},
                    {"later","LATER"},
                    {"no_money","Not enought coins. " },
                    {"ads_text","View ads to add coins?" },
                    {"buy_text_bow","Buy a bow for " },
                    {"buy_text_arrow","Buy a arrow for " },
                    {"buy_text_hero","Buy a hero for " },
                    {"buy_text_resurect","Resurrect the hero for " },
                    {"buy_text_live","Buy 1 life for " },
                    {"buy_text"," coins?" },
                    {"rate_text","Any ideas of new features? Tell us in the reviews of what should be added!" },
                    {"lock_text","To access, go through the previous level" },
                    {"load","Advertising is loading..." },
                    {"send","Thanks for your feedback!" },
                    {"comment","Leave your comment..." },
                    {"connecting_no_load","Advertising is loading..." },
                    //game
                    {"score","SCORE: " },
                    {"score_final","Number of killed orcs: " },
                    {"win","Congratulations. You passed the level!" },
                    {"share","#Help Fat Elf - great game! #Norrelia My result " },
                    {"share_2"," Download https://play.google.com/store/apps/details?id="+Application.identifier},
                    {"save","Picture saved" },
                    {"run","RUN!" },
                    {"Start_Map","START" },
                    {"pause","PAUSE" },
                    {"tutorial","HOW TO PLAY" },
                    {"limit_adv","View limit reached, check back later" },
                }
            }
        };

        /// <summary>
        /// Sprites are loaded with Resources.Load during the same one-time initialization. A path
        /// that finds no asset is stored as null and later returned as null.
        /// </summary>
        private static Dictionary<Language, Dictionary<string, Sprite>> _localizedSprites = new Dictionary<Language, Dictionary<string, Sprite>>()
        {
            {
                Language.Russian,new Dictionary<string,Sprite>
                {
                    {"start_back",Resources.Load<Sprite>("Sprites/bg_statscreen")},
                    {"adv_window",Resources.Load<Sprite>("Sprites/Selected/window_ads_2")},
                    {"adv_yes",Resources.Load<Sprite>("Sprites/Selected/btn_yes_2")},
                    {"adv_course",Resources.Load<Sprite>("Sprites/Selected/btn_yes_of_course_2")}
                }
            },
            {
                Language.English,new Dictionary<string,Sprite>
                {
                    {"start_back",Resources.Load<Sprite>("Sprites/Main/bg_statscreen")},
                    {"adv_window",Resources.Load<Sprite>("Sprites/Selected/window_ads")},
                    {"adv_yes",Resources.Load<Sprite>("Sprites/Selected/btn_yes")},
                    {"adv_course",Resources.Load<Sprite>("Sprites/Selected/btn_yes_of_course")}
                }
            }
        };
        /// <summary>
        /// Must be set before the first lookup; Initializer.Awake sets it from the system language.
        /// </summary>
        public static Language activeLanguage;

        public static string GetTextValue(string key)
        {
            // Kept as the fallback, so a failed lookup returns an empty string rather than null.
            string result = string.Empty;
            try
            {
                // An unknown key, or a language with no table, throws KeyNotFoundException, which
                // is caught below and only its stack trace is logged.
                result = _localizedTexts[activeLanguage][key];
            }
            catch (Exception err) { Debug.Log(err.StackTrace); }
            return result;
        }
        /// <summary>
        /// Works like GetTextValue but returns null on any failure, so an Image given the result
        /// loses its sprite.
        /// </summary>
        public static Sprite GetSpriteValue(string key)
        {
            try
            {
                return _localizedSprites[activeLanguage][key];
            }
            catch (Exception err)
            {
                Debug.Log(err.StackTrace);
                return null;
            }
        }
    }
