/*
 * A settings panel that shows camera sensitivity on a slider, saves changes to the game settings
 * and quits the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameSettings : MonoBehaviour
{
    [SerializeField] private Slider sliderCameraSensitivity;

    private void OnEnable()
    {
        // Sets the slider without firing its change listeners when the panel opens.
        sliderCameraSensitivity.SetValueWithoutNotify(GameManager.Instance.GameSettings.cameraSensitivity);
    }

    public void SetCameraSensitivity(float value)
    {
        GameManager.Instance.GameSettings.cameraSensitivity = value;
        GameManager.Instance.GameSettings.Save();
    }
    public void QuitGame()
    {
        Application.Quit();
    }
}
