// Stand-in for UnityEngine.SceneManagement: scenes are built by the host's builders (Engine.Scenes);
// and the namespace UnityEngine.SocialPlatforms, which the game imports.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene }; }
        public static void LoadScene(string name) { Engine.RequestScene(name); }
        public static AsyncOperation LoadSceneAsync(string name)
        {
            AsyncOperation op = new AsyncOperation(name);
            Engine.pendingAsync = op;
            return op;
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { }
}

