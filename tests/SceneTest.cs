using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene, with the saved settings in a file of its own.
/// </summary>
public abstract class SceneTest
{
    protected static readonly PatientDefinition anna =
        Resources.Load<SO_PatientDatabase>("SO_PatientDatabase").Get(PATIENT_ID.Anna);

    protected static string Line(int node)
    {
        return ((DialogueNode)anna.graphs[0].nodes[node]).speach;
    }

    protected SceneTest()
    {
        Host.Unload();
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "scene-test-prefs.txt");
        File.Delete(PlayerPrefs.path);
    }
}
