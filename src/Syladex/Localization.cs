/*
 * Keeps two fixed key-to-text tables, one English and one Russian. Each lookup picks the table by
 * checking the system language again. DetectLanguage gives "Russian" only for Russian; GetString
 * compares against that exact string, and every other language falls to English.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Syladex
{
	/// <summary>
	/// The game's texts in English and Russian, picked by the system's language.
	/// </summary>
	public static class Localization
	{
		/// <summary>
		/// GetString indexes the chosen table directly, so a key missing from it throws
		/// KeyNotFoundException instead of falling back to the other language.
		/// </summary>
		static readonly Dictionary<string, string> English = new Dictionary<string, string>
		{
			{"allpyramid", "All pyramids"},
			{"exitFromGame", "Exit the game?"},
			{"likeApp", "Do you like the game?"},
			{"rateAppPleaseText", "Please rate it in the store"},
			{"gameRules", "Rules"},
			{"rulesPart1", "Remove the tiles in pairs of the same picture.\nA tile is free when nothing lies on it from the side\nyou look at and its left or right neighbour is gone."},
			{"rulesPart2", "Double-side pyramids can be turned by a swipe\nto reach the tiles free from the other side."},
			{"newGame", "New game"},
			{"doubleSide", "Double-side"},
			{"singleSide", "Single-side"},
			{"bambooWoods", "Bamboo woods"},
			{"summerNignt", "Summer night"},
			{"loading", "Loading..."},
			{"backText", "Back"},
			{"playText", "Play"},
			{"exitToMenu", "Exit to the menu?"},
			{"ifYouStopGameText", "The pyramid will not be saved"},
			{"youWin", "You win!"},
			{"youLoose", "No more moves"},
			{"wantPlayAgain", "Play again?"},
			{"pyramidSolvedFor", "Pyramid solved in"},
		};

		/// <summary>
		/// These are the same 21 keys as English. A key added to one table must be added to the
		/// other, since a lookup never crosses tables.
		/// </summary>
		static readonly Dictionary<string, string> Russian = new Dictionary<string, string>
		{
			{"allpyramid", "Все пирамиды"},
			{"exitFromGame", "Выйти из игры?"},
			{"likeApp", "Вам нравится игра?"},
			{"rateAppPleaseText", "Пожалуйста, оцените её в магазине"},
			{"gameRules", "Правила"},
			{"rulesPart1", "Убирайте фишки парами с одинаковой картинкой.\nФишка свободна, если на ней ничего не лежит со стороны,\nс которой вы смотрите, и убран её левый или правый сосед."},
			{"rulesPart2", "Двусторонние пирамиды поворачиваются свайпом,\nчтобы открыть фишки, свободные с другой стороны."},
			{"newGame", "Новая игра"},
			{"doubleSide", "Двусторонняя"},
			{"singleSide", "Односторонняя"},
			{"bambooWoods", "Бамбуковый лес"},
			{"summerNignt", "Летняя ночь"},
			{"loading", "Загрузка..."},
			{"backText", "Назад"},
			{"playText", "Играть"},
			{"exitToMenu", "Выйти в меню?"},
			{"ifYouStopGameText", "Пирамида не сохранится"},
			{"youWin", "Победа!"},
			{"youLoose", "Ходов больше нет"},
			{"wantPlayAgain", "Сыграть ещё раз?"},
			{"pyramidSolvedFor", "Пирамида собрана за"},
		};

		/// <summary>
		/// "Russian" when the system's language is Russian, else "English".
		/// </summary>
		public static string DetectLanguage()
		{
			// Any language other than Russian, including Unknown, maps to English.
			return Application.systemLanguage == SystemLanguage.Russian ? "Russian" : "English";
		}

		public static string GetString(string key)
		{
			// For example, on a German system GetString("youWin") returns "You win!". A null key
			// throws ArgumentNullException from the dictionary.
			return (DetectLanguage() == "Russian" ? Russian : English)[key];
		}
	}
}
