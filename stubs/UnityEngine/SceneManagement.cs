// Stand-in for UnityEngine.SceneManagement: a load takes effect at the end of the frame, with the
// scene that the host registered under that build index (Engine.RegisterScene).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex);
    }
}
