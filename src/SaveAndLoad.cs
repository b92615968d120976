using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class SaveAndLoad
{
    public static void Save<T>(string prefKey, T serializableObject)
    {
        MemoryStream memoryStream = new MemoryStream();
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        binaryFormatter.Serialize(memoryStream, serializableObject);
        string savedFormula = System.Convert.ToBase64String(memoryStream.ToArray());
        PlayerPrefs.SetString(prefKey, savedFormula);
    }

    public static T Load<T>(string prefKey)
    {
        if (!PlayerPrefs.HasKey(prefKey))
            return default(T);
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        string loadedFormula = PlayerPrefs.GetString(prefKey);
        MemoryStream memoryStream = new MemoryStream(System.Convert.FromBase64String(loadedFormula));
        T deserializedObject = (T)binaryFormatter.Deserialize(memoryStream);
        return deserializedObject;
    }
}
