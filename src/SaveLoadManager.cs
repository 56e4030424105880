using System.IO;

public static class SaveLoadManager {
    
    // method to serialize the data contained in the player class
    public static void SavePLayer(PlayerManager p) {
        // FileMode.Create overwrites any previous save file.
        FileStream stream = new FileStream(UnityEngine.Application.persistentDataPath + "/player.sav",FileMode.Create);
        BinaryWriter writer = new BinaryWriter(stream);

        PlayerData data = new PlayerData(p);

        // The count is written first so loading can reject a file whose layout does not have five
        // values.
        writer.Write(data.data.Length);
        foreach (int value in data.data) {
            writer.Write(value);
        }
        writer.Flush();
        stream.Close();
    }
    // method to deserialize the player data
    public static int[] LoadPlayer() {
        // checking if the data file exists
        // if it doesnt or cannot be read it returns default values
        if (File.Exists(UnityEngine.Application.persistentDataPath + "/player.sav")) {
            FileStream stream = new FileStream(UnityEngine.Application.persistentDataPath + "/player.sav", FileMode.Open);
            BinaryReader reader = new BinaryReader(stream);

            int[] data = null;
            try {
                int length = reader.ReadInt32();
                // Any length other than 5 leaves data null and the defaults are returned.
                if (length == 5) {
                    data = new int[length];
                    for (int i = 0; i < length; i++) {
                        data[i] = reader.ReadInt32();
                    }
                }
            }
            catch (IOException) {
                data = null;
            }
            stream.Close();
            if (data != null) {
                return data;
            }
        }
        // Defaults in save order: coins, BUBBLE, FIRE, FREEZE, high score.
        return new int[] { 1000, 5, 5, 5, 0 };
    }
}
