using UnityEngine;

/// <summary>
/// The level panel, shown from the garage's Play.
/// </summary>
public class LevelAndScenePanelControl : MonoBehaviour
{
    public static LevelAndScenePanelControl _instance;

    public GameObject panel;

    void Awake()
    {
        _instance = this;
    }

    public void Show()
    {
        panel.SetActive(true);
    }
}
