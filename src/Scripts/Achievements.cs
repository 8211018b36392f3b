/*
 * Names a sparse set of achievement numbers: the values skip, with 4 and 5 absent here and 5 being
 * AchIndeksit.MovieDate, so each member's explicit number, not its position, is what gets sent.
 */
using System;

// Achievement numbers for PeliController.AsetaAchievement(int), as its numeric twin
// TarkistaAchievementit (PeliController.CameraPrestigeAndAchievements.cs) sends them.
[Serializable]
public enum Achievements {
    /// <summary>
    /// Because every value is explicit, members can be reordered without changing the numbers sent.
    /// </summary>
    IM_RICH = 0,
    DOLLAR_CLUB = 1,
    NICE_VIEW = 2,
    HOME_DWELLER = 3,
    RICH_SOCIETY = 6,
    COINS_X4 = 7,
    COINS_X40 = 8,
    COINS_X200 = 9,
    COINS_X1K = 10,
    TASK_ACCONPLISHER = 11,
    ALL_SIDETASKS_DONE = 12,
    FLOOR_UPGRADE = 15,
    SECOND_FLOOR_UPGRADE = 16,
    SPENDER = 17,
    SIM_CITY = 18,
    MONOPOLY = 19,
    I_CHEAT = 20,
    MONEY_PRINTER = 21,
    LEVEL_10 = 30,
    LEVEL_25 = 31,
    LEVEL_40 = 32,
    THE_1_PERCENT = 34,
    GET_PRESTIGED = 36,
    IM_RICHER = 38,
    IM_RICHEST = 39,
    COUNTDOWN_TO_ZERO = 42
}
