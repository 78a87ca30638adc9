/// <summary>
/// The interface messages, in the order of the lines of the text files that Language reads.
/// </summary>
public enum TextMessage
{
    crystalTask,
    crystalCommentLeft,
    noInternet,
    crystallWaits,
    Play10min,
    left,
    min,
    TaskCompleted,
    taskTimePlayCompletedText,
    play20Games,
    gamesToPlayLeft,
    taskCompletedCountPlay,
    taskDayPlay_play5daysAndGetBonus,
    taskDayPlay_DaysLeft,
    taskDayPlay_TaskCompleted,
    taskCrystalFound,
    crystalsHave,
    crystalsNeed,
    notEnoughMoney,
    notEnoughCrystals,
    price,
    GetFree,
    collect100Keys,
    keysHave,
    of,
    TaskFreePony,
    Attention
}
