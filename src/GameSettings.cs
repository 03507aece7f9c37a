/*
 * Holds player options in an asset and keeps camera sensitivity in PlayerPrefs under one key.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "GameSettings", menuName = "Scriptable Objects/GameSettings")]
public class GameSettings : ScriptableObject
{
    [SerializeField, Range(0.05f, 1.5f)]
    public float cameraSensitivity = 0.75f;

    private const string KeyCameraSense  = "settings.cameraSens";

    public void Load()
    {
        // A missing key yields 0.75; a stored value is used as it is, because Range only limits
        // the Inspector slider.
        cameraSensitivity = PlayerPrefs.GetFloat(KeyCameraSense, 0.75f);
    }
    public void Save()
    {
        PlayerPrefs.SetFloat(KeyCameraSense, cameraSensitivity);
        PlayerPrefs.Save();
    }
}
