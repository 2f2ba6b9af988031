using UnityEngine;

public class ChangeScene
{
    /// <summary>
    /// Loads the scene; type names the transition, which has no effect here.
    /// </summary>
    public static void StartChange(string scene, int type)
    {
        Application.LoadLevel(scene);
    }
}
