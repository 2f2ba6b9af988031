using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene, fresh game data and prefs, and keeps the log lines.
/// </summary>
public abstract class Scene : IDisposable
{
    protected readonly List<string> logs = new List<string>();

    protected Scene()
    {
        Host.Clear();
        PlayerPrefs.DeleteAll();
        GameDataEditor.GDEDataManager.Init("gde_data");
        ZallalinSDK.Instance().videoReady = true;
        Application.logMessageReceived += Keep;
    }

    private void Keep(string condition, string stackTrace, LogType type)
    {
        logs.Add(condition);
    }

    public void Dispose()
    {
        Application.logMessageReceived -= Keep;
    }

    protected static T Make<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }
}
