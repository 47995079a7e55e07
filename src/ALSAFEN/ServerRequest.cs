/*
 * Downloads the word data file, starting from Awake on every instance. GetText fetches
 * serverAddress plus the file name plus ".json" and parses it with LitJson into DataFromJsonFile.
 * It then caches the raw text under Application.persistentDataPath and records that path and a
 * loaded flag in PlayerPrefs. Success raises the static OnDataRecived event, while failure calls
 * the failure handler directly. Either outcome loads build scene 1, and HasServerData tells later
 * code whether fresh data arrived.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using LitJson;

namespace ALSAFEN
{
    public class ServerRequest : MonoBehaviour
    {
        //Singleton
        public static ServerRequest Instance { get; private set; }

        private string content_Find;
        string serverContent;
        /// <summary>
        /// Parsed root of the downloaded file. It stays null until a download parses.
        /// </summary>
        public JsonData DataFromJsonFile;
        /// <summary>
        /// The word server's address; GetText asks it for the named file.
        /// </summary>
        public string serverAddress = "http://wordsdata.example/";

        public delegate void DataRecived();
        /// <summary>
        /// Static, so when any instance raises it, the handlers of every subscribed instance run.
        /// </summary>
        public static event DataRecived OnDataRecived;

        public delegate void DataReciveFailed();
        public static event DataReciveFailed OnDataFailedToRecive;

        /// <summary>
        /// Set true only after parsing and caching succeed, and set false on a network or HTTP
        /// error.
        /// </summary>
        private bool _isDataRecived; 
        public bool HasServerData
        {
            get { return _isDataRecived; }
        }

        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            // Every instance starts a download here, including one that does not become Instance.
            RequestServerData();
        }

        void Start()
        {
            // Handlers are added every time Start runs and removed in OnDestroy, so the static
            // events keep none of an object that is gone.
            OnDataRecived += Server_OnDataRecived;
            OnDataFailedToRecive += Server_OnDataFailedToRecive;
        }

        void OnDestroy()
        {
            OnDataRecived -= Server_OnDataRecived;
            OnDataFailedToRecive -= Server_OnDataFailedToRecive;
        }

        void Server_OnDataFailedToRecive()
        {
            // Loads build scene 1 only while this object holds no downloaded data.
            if (!HasServerData)
                SceneManager.LoadScene(1);
        }

        void Server_OnDataRecived()
        {
            // Loads the same scene as the failure path, so only HasServerData distinguishes the
            // two outcomes.
            if (HasServerData)
                SceneManager.LoadScene(1);
        }

        void RequestServerData()
        {
            // The file name is fixed, so the SpanishWords file is always the one requested.
            StartCoroutine(GetText("SpanishWords"));
        }

        IEnumerator GetText(string file_name)
        {
            // Example: the name "SpanishWords" requests serverAddress followed by
            // "SpanishWords.json", so serverAddress needs its trailing slash.
            string url = serverAddress + file_name + ".json";
            using (UnityWebRequest www = UnityWebRequest.Get(url))
            {
                yield return www.Send();
                // Network and HTTP errors are handled alike: the error is logged and the scene
                // moves on without new data.
                if (www.isNetworkError || www.isHttpError)
                {
                    Debug.Log(www.error);
                    _isDataRecived = false;
                    // Called directly rather than through OnDataFailedToRecive, so only this
                    // object's handler runs.
                    Server_OnDataFailedToRecive();
                }
                else
                {
                    // The path and its PlayerPrefs entry are written before parsing, so the key is
                    // set even when the body fails to parse.
                    string filePath = string.Format("{0}/{1}.json", Application.persistentDataPath, file_name);
                    PlayerPrefs.SetString("JsonFilePath", filePath);
                    Debug.Log("sent link Request To WWW *** rowan!" + filePath);
                    // The text is parsed before it is cached, so a body that is not JSON fails
                    // like a network error and leaves the earlier cached copy as it was.
                    serverContent = www.downloadHandler.text;
                    try
                    {
                        DataFromJsonFile = JsonMapper.ToObject(serverContent);
                    }
                    catch (JsonException e)
                    {
                        Debug.Log(e.Message);
                        // After a parse failure _isDataRecived keeps its earlier value, so the
                        // handler loads scene 1 only if this object had no data yet.
                        Server_OnDataFailedToRecive();
                        yield break;
                    }
                    // WriteAllText replaces any earlier cached copy at the same path.
                    File.WriteAllText(filePath, serverContent);
                    PlayerPrefs.SetInt("JsonDataLoaded", 1);
                    // Writes PlayerPrefs out now instead of waiting for application quit.
                    PlayerPrefs.Save();
                    _isDataRecived = true;
                    // Raised through the static event, so every subscribed ServerRequest's handler
                    // runs, and each one checks its own HasServerData.
                    OnDataRecived();
                }
            }
        }
    }
}
