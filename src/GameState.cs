/// <summary>
/// Serializable bundle of player, quest, item and chest data written to the save file.
/// </summary>
[System.Serializable]
public class GameState
{
    public static GameState instance;

    public PlayerData   playerStats;
    public QuestManagerData questManagerData;
    public ItemManagerData itemMngrData;
    public ChestManagerData chestData;
}
