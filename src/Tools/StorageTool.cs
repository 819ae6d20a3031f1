/*
 * Saves and loads a whole object with BinaryFormatter, using a file named model.ToString() plus
 * ".data" in a folder that depends on the platform. It also guesses the player's region from a
 * stored country name or the system language. Load must receive a model whose ToString matches the
 * one used when saving, since that string alone names the file. During loading, a binder rejects
 * types outside T's assembly and the core library.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Tools
{
    public class StorageTool
    {
        private class LocalDataBinder : SerializationBinder
        {
            private readonly Assembly _modelAssembly;

            public LocalDataBinder(Assembly modelAssembly)
            {
                _modelAssembly = modelAssembly;
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                // A type that fails to resolve, or comes from another assembly, raises
                // SerializationException, which aborts Deserialize.
                if (type != null && (type.Assembly == _modelAssembly || type.Assembly == typeof(object).Assembly))
                {
                    return type;
                }
                throw new SerializationException("Type not allowed: " + typeName);
            }
        }

        private static string cfg_BasePath
        {
            get
            {
                // Windows standalone builds store data next to the game data; every other platform
                // uses the persistent data folder.
                if (Application.platform == RuntimePlatform.WindowsPlayer)
                {
                    return Application.dataPath;
                }
                else
                {
                    return Application.persistentDataPath;
                }
            }
        }

        public static void LoadClassFromLocal<T> (ref T model)
        {
            // model is read before it is replaced, so a reference-type model must be non-null;
            // with no file, it is left as passed.
            string dataPath = cfg_BasePath + "/" + model.ToString() + ".data";

            if (File.Exists(dataPath))
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new LocalDataBinder(typeof(T).Assembly);
                using FileStream file = File.Open(dataPath, FileMode.Open);

                model = (T)bf.Deserialize(file);

                file.Close();
            }
        }

        public static void SaveClassToLocal<T> (T model)
        {
            string dataPath = cfg_BasePath + "/" + model.ToString() + ".data";

            if (File.Exists(dataPath))
            {
                // The old file is deleted before a new one is created, so the saved data replaces
                // it entirely.
                File.Delete(dataPath);    
            }
            using FileStream file = File.Create(dataPath);

            BinaryFormatter bf = new BinaryFormatter();

            bf.Serialize(file, model);
            file.Close();
        }

        public static string g_Country = string.Empty;
        public static string CountryCode()
        {
            return string.Empty;
        }

        public static LocalAreaType GetLocalAreaType()
        {
            // A non-empty g_Country decides alone: containing the Chinese name for China gives
            // China, anything else gives Other.
            if(g_Country != string.Empty)
            {
                if(g_Country.Contains("中国") )
                {
                    return LocalAreaType.China;
                }
                else
                {
                    return LocalAreaType.Other;
                }
            }
            else
            {
                if(GetCurLanguage() == SystemLanguage.Chinese)
                {
                    return LocalAreaType.China;
                }
                else
                {
                    // CountryCode returns an empty string, so this never matches and a non-Chinese
                    // language gives Other.
                    if(CountryCode().Contains("CN") )
                    {
                        return LocalAreaType.China;
                    }
                    else
                    {
                        return LocalAreaType.Other;
                    }
                }
            }
        }

        public static SystemLanguage GetCurLanguage()
        {
            Debug.Log("curLanguage = " + Application.systemLanguage + " IP=" + Network.player.ipAddress + " GUid=" + Network.player.guid);

            // Generic, simplified and traditional Chinese collapse to Chinese; French and Russian
            // pass through; every other language is reported as English.
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Chinese:
                case SystemLanguage.ChineseSimplified:
                case SystemLanguage.ChineseTraditional:
                    return SystemLanguage.Chinese;
                case SystemLanguage.French:
                    return SystemLanguage.French;
                case SystemLanguage.Russian:
                    return SystemLanguage.Russian;
                default:
                    return SystemLanguage.English;
            }
        }
    }
}
