// Stand-in for Unity's scene manager: the start program registers how to build each scene (Engine.scenes).
namespace UnityEngine.SceneManagement;

public struct Scene
{
	public int buildIndex;
}

public static class SceneManager
{
	public static Scene GetActiveScene() => new Scene { buildIndex = Engine.current };
	// The scene is replaced once the message that asked for it has returned
	public static void LoadScene(int sceneBuildIndex) => Engine.next = sceneBuildIndex;
}
