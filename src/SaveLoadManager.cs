/*
 * Writes the game state to one binary file under the persistent data path and reads it back into
 * saveSlot. Save gathers data from the live player, quest, item and chest managers; Load only
 * replaces saveSlot and leaves it to other code to apply.
 */
using UnityEngine;


using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine.SceneManagement;

public static class SaveLoadManager
{
    public static GameState saveSlot = new GameState();

    public static void Save()
    {
        saveSlot.playerStats = PlayerBehaviour.instance.playerData;
        // Stores the player's position and the active scene name in playerData before serializing.
        saveSlot.playerStats.SavePosition(PlayerBehaviour.instance.transform.position, SceneManager.GetActiveScene().name);

        saveSlot.questManagerData = QuestManager.instance.qmData;

        saveSlot.itemMngrData = ItemManager.instance.imData;

        saveSlot.chestData = ChestBehaviour.chestData;
        

        //BinaryFormatter manipulate binary
        BinaryFormatter bf = new BinaryFormatter();
        //open file in the persistent data path
        FileStream file = File.Create(Application.persistentDataPath + "/save.sv");
        //serialize
        bf.Serialize(file, saveSlot);
        file.Close();
    }


    public static void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/save.sv"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            using FileStream file = File.Open(Application.persistentDataPath + "/save.sv", FileMode.Open);

            //unserialize on the file
            saveSlot = bf.Deserialize(file) as GameState;
            file.Close();
        }
    }


}
