/// <summary>
/// On-screen words by language, indexed by PlayerPrefs "LanguageNum"; 0 is English, the only
/// language anything sets.
/// </summary>
public static class LocalizeData
{
    /// <summary>
    /// Each array holds a single entry at index 0, so a lookup by LanguageNum finds a word only
    /// while LanguageNum is 0.
    /// </summary>
    public static string[] BestLocal = { "Best" };
    public static string[] LevelLocal = { "Level" };
    public static string[] NewRecordLocal = { "New Record!" };
    public static string[] GoLocal = { "Go!" };
    public static string[] ReadyLocal = { "Ready" };
    public static string[] BestScoreLocal = { "Best Score" };
    public static string[] ClearLocal = { "Clear" };
    public static string[] BonusLocal = { "Bonus" };
    public static string[] CompleteLocal = { "Complete" };

    /// <summary>
    /// Six combo words from Cool to Marvelous, the same count as the six step colours BuildGame
    /// gives ScoreFxCtrl.
    /// </summary>
    public static string[] CoolLocal = { "Cool" };
    public static string[] GreatLocal = { "Great" };
    public static string[] AwesomeLocal = { "Awesome" };
    public static string[] AmazingLocal = { "Amazing" };
    public static string[] FantasticLocal = { "Fantastic" };
    public static string[] MarvelousLocal = { "Marvelous" };
}
