// Stand-in for the Unity engine's scene manager: loading a scene clears the current one at once.
using System.Linq;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
}

public static class SceneManager
{
    static Scene active;

    public static void LoadScene(string name)
    {
        GameObject.scene.ToList().ForEach(Object.Kill);
        active.name = name;
    }

    public static Scene GetActiveScene() => active;
}
