// Stand-in for Unity's scene management (UnityEngine.SceneManagement): scenes as names, no scene files.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    /// <summary>A loaded scene; each load makes a new one, so it serves as a dictionary key.</summary>
    public readonly record struct Scene(string name, int handle);

    public static class SceneManager
    {
        private static int loaded;
        private static Scene active = new Scene("SampleScene", ++loaded);

        internal static readonly Scene dontDestroyOnLoad = new Scene("DontDestroyOnLoad", 0);

        public static Scene GetActiveScene() => active;

        /// <summary>Destroys the active scene's objects and makes a new scene of that name active.</summary>
        public static void LoadScene(string sceneName)
        {
            GameObject[] roots;
            lock (GameObject.all) roots = GameObject.all.Where(g => g.parent == null && g.scene == active).ToArray();
            foreach (var root in roots) Object.Destroy(root);
            active = new Scene(sceneName, ++loaded);
        }
    }
}
