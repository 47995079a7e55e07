using UnityEngine;
using UnityEngine.SceneManagement;

namespace ALSAFEN
{
    public class Splash : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {
            // After 3 seconds, loads the scene at build index 1. Invoke finds the method by its
            // name string, so renaming loadlevel silently stops the load.
            Invoke("loadlevel", 3);

        }
        void loadlevel()
        {

            SceneManager.LoadScene(1);
        }
        // Update is called once per frame
        void Update()
        {

        }
    }
}
