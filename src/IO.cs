using UnityEngine;

public class IO
{
    #region Format Data
    //Mostly static variables
    readonly string path = Application.persistentDataPath + "/";
    /// <summary>
    /// Every file sits directly in persistentDataPath as "&lt;name&gt;&lt;suffix&gt;", so the
    /// extension alone tells campaign, planet and system files apart.
    /// </summary>
    readonly string suffix = ".cmp";
    readonly string planetSuffix = ".pln";
    readonly string systemSuffix = ".sol";
    #endregion

    #region Directory Operations
    //Saving and loading methods, pass data being MASTER!!!
    public void Save(ushort slotNumber, SaveData dataIn)
    {
        //Generate a slot string dependent on the save slot ushort arguement
        string savePath = GetSavePath(slotNumber);
        // The campaign file is named after the player character, and CampaignExists looks it up by
        // that name; a renamed character writes a new file and leaves the old one.
        string characterName = dataIn.campaignMaster.playerCharacter.name;

        //Make sure the data that's passed in has a character as it's name - a string
        string filePath = path + characterName + suffix;

        // FileMode.Create below empties any file with the same name, so saving again overwrites
        // rather than appends.
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        using System.IO.FileStream fileStream = new System.IO.FileStream(filePath, System.IO.FileMode.Create);

        // Writes the whole object graph reachable from dataIn. Each type in it must be
        // [Serializable] and must pass SaveBinder, or loading throws; a Vector3 field, for
        // example, is rejected.
        bFormatter.Serialize(fileStream, dataIn);

        fileStream.Close();
    }

    public void SaveSolar(ushort slotNumber, SolarSystem systemIn)
    {
        string savePath = GetSavePath(slotNumber);
        // Systems are keyed only by name, so two systems with the same systemName overwrite one
        // file.
        string filePath = path + systemIn.systemName + systemSuffix;

        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        using System.IO.FileStream fileStream = new System.IO.FileStream(filePath, System.IO.FileMode.Create);

        bFormatter.Serialize(fileStream, systemIn);

        fileStream.Close();

        Debug.Log("Saving as file: " + filePath);
    }

    public void SavePlanet(ushort slotNumber, Planet planetIn)
    {
        //String filepath, the naming structure to save something under
        string filePath = path + planetIn.planetName + planetSuffix;

        //Formatter and filestream, enables file creation
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        using System.IO.FileStream fileStream = new System.IO.FileStream(filePath, System.IO.FileMode.Create);
        
        //Serialize the passed in file and push it to the desired directory
        bFormatter.Serialize(fileStream, planetIn);

        fileStream.Close();

        Debug.Log("Saving as file: " + filePath);
    }
    #endregion

    #region Cleanup Side Jobs
    //Build a string to reference the directory where binaryfiles are being created
    private string GetSavePath(ushort slot)
    {
        return System.IO.Path.Combine(Application.persistentDataPath);
    }

    //Load methods
    public void LoadCampaign()
    {
        //When it lands, we need to find what save the file is in
        string campaignName = "debugcharactername";

        // Without this check FileMode.Open throws on a missing file; with it, saveFile and
        // campaignMaster are left untouched.
        if(CampaignExists(campaignName))
        {
            string filepath = path + "debugcharactername" + suffix;

            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using System.IO.FileStream fileStream = new System.IO.FileStream(filepath, System.IO.FileMode.Open);

            // The binder must be set before Deserialize, since it limits which types the file can
            // create.
            bFormatter.Binder = new SaveBinder();
            Master.staticMaster.saveFile = (SaveData)bFormatter.Deserialize(fileStream);
            // Both fields now hold the same CampaignMaster, so a change made through one is seen
            // through the other and is written by the next Save of saveFile.
            Master.staticMaster.campaignMaster = Master.staticMaster.saveFile.campaignMaster;

            fileStream.Close();
        }
    }

    /// <summary>
    /// soughtFile is the bare name; ".cmp" is appended here.
    /// </summary>
    public bool CampaignExists(string soughtFile)
    {
        //My targeted Slot Path + SourceFileName + the file suffix extention
        if(System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, soughtFile + suffix)))
        {
            return true;
        }

        return false;
    }

    public void LoadSystem(ushort slotNumber, string systemName)
    {
        string savePath = GetSavePath(slotNumber);

        if(SystemExists(systemName))
        {
            string filepath = path + systemName + systemSuffix;

            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using System.IO.FileStream fileStream = new System.IO.FileStream(filepath, System.IO.FileMode.Open);

            bFormatter.Binder = new SaveBinder();
            // Replaces activeSystem outright; references held elsewhere still point at the
            // previous instance.
            Master.staticMaster.campaignMaster.activeSystem = (SolarSystem)bFormatter.Deserialize(fileStream);

            fileStream.Close();
        }
    }

    public bool SystemExists(string systemName)
    {
        if(System.IO.File.Exists(path + systemName + systemSuffix))
        {
            return true;
        }

        return false;
    }

    public void LoadPlanet(ushort slotNumber, string planetName)
    {
        string savePath = GetSavePath(slotNumber);

        if(PlanetExists(planetName))
        {
            string filepath = path + planetName + planetSuffix;

            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using System.IO.FileStream fileStream = new System.IO.FileStream(filepath, System.IO.FileMode.Open);

            bFormatter.Binder = new SaveBinder();
            // Replaces activePlanet outright; references held elsewhere still point at the
            // previous instance.
            Master.staticMaster.campaignMaster.activePlanet = (Planet)bFormatter.Deserialize(fileStream);

            fileStream.Close();
        }
    }

    public bool PlanetExists(string planetName)
    {
        if(System.IO.File.Exists(path + planetName + planetSuffix))
        {
            return true;
        }

        return false;
    }
    #endregion

    /// <summary>
    /// Lets a save file hold only the game's own types and the strings, values and collections
    /// they are built of, so a replaced file cannot make the formatter build any other type.
    /// </summary>
    class SaveBinder : System.Runtime.Serialization.SerializationBinder
    {
        /// <summary>
        /// Matched against the open generic definition, so List&lt;Weapon&gt; matches "List`1" and
        /// its type argument is checked separately. Dictionary writes its comparer, so the default
        /// comparers must pass as well.
        /// </summary>
        static readonly string[] collections = { "System.Collections.Generic.List`1", "System.Collections.Generic.Dictionary`2", "System.Collections.Generic.KeyValuePair`2", "System.Collections.Generic.GenericEqualityComparer`1", "System.Collections.Generic.EnumEqualityComparer`1" };

        public override System.Type BindToType(string assemblyName, string typeName)
        {
            // An unknown name gives null here instead of throwing and is rejected like a
            // disallowed type.
            System.Type type = System.Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !Allowed(type))
            {
                throw new System.Runtime.Serialization.SerializationException("A save file may not hold " + typeName);
            }
            return type;
        }

        static bool Allowed(System.Type type)
        {
            if (type.IsArray)
            {
                // Arrays pass or fail by element type: Weapon[] and int[] pass, object[] does not.
                return Allowed(type.GetElementType());
            }
            if (type.IsGenericType)
            {
                // A generic type must be a listed core-library collection, and every argument must
                // pass too. Dictionary<string, List<int>> passes; List<Vector3> does not.
                return type.Assembly == typeof(string).Assembly && System.Array.IndexOf(collections, type.GetGenericTypeDefinition().FullName) >= 0 && System.Array.TrueForAll(type.GetGenericArguments(), Allowed);
            }
            // Decimal and DateTime are not primitive, so a field of either type fails to load.
            return type.Assembly == typeof(IO).Assembly || type.IsPrimitive || type == typeof(string);
        }
    }
}
