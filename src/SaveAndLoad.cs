/*
 * Stores any binary-serializable object in PlayerPrefs as a Base64 string under the given key and
 * reads it back. Load accepts only the exact type it is asked for.
 */
using UnityEngine;
using System.Runtime.Serialization;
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
        // A key that was never saved gives default(T), so reference types come back as null and
        // value types come back zeroed.
        if (!PlayerPrefs.HasKey(prefKey))
            return default(T);
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        // The binder limits which types deserialization may create to T.
        binaryFormatter.Binder = new SavedTypeBinder(typeof(T));
        string loadedFormula = PlayerPrefs.GetString(prefKey);
        MemoryStream memoryStream = new MemoryStream(System.Convert.FromBase64String(loadedFormula));
        T deserializedObject = (T)binaryFormatter.Deserialize(memoryStream);
        return deserializedObject;
    }

    //セーブした型の他は読み込まない
    class SavedTypeBinder : SerializationBinder
    {
        System.Type savedType;

        public SavedTypeBinder(System.Type savedType)
        {
            this.savedType = savedType;
        }

        public override System.Type BindToType(string assemblyName, string typeName)
        {
            // Only the full type name is compared, and assemblyName is ignored. Any other type
            // name found in the stream raises SerializationException, so the data must describe T
            // itself.
            if (typeName == savedType.FullName)
                return savedType;
            throw new SerializationException(typeName);
        }
    }
}
