/*
 * Scene-wide hub reached through the static Instance. It exposes the settings, the input asset,
 * the thought and encounter managers and the player, shows the interaction prompt, and toggles the
 * settings popup together with cursor lock. Instance is set in OnEnable, so any component that
 * reads it in Awake or Start needs this object to be enabled first.
 */
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;

public class GameManager : MonoBehaviour
{
    // Тут всякие глобальные настройки/переменные/etc
    [SerializeField] private RectTransform settingsPopup;
    [SerializeField] private TextMeshProUGUI promptInteractionText;
    [SerializeField] private GameSettings gameSettings;
    public GameSettings GameSettings => gameSettings;
    [SerializeField] private InputActionAsset inputActions;
    public InputActionAsset InputActions => inputActions;
    
    [SerializeField] private ThoughtManager thoughtManager;
    public ThoughtManager ThoughtManager => thoughtManager;
    [SerializeField] private EncountersManager encountersManager;
    public EncountersManager EncountersManager => encountersManager;

    PlayerController player;
    
    public PlayerController Player => player;
    
    private InputAction menuAction;

    private bool CursorLock;
    public static GameManager Instance { get; private set; }

    private void OnEnable()
    {
        Instance = this;
    }

    private void Start()
    {
        // The player is found once here, so Player is null until this Start has run.
        player = FindAnyObjectByType<PlayerController>();
        
        SetCursorLock();
        gameSettings.Load();
        
        menuAction = inputActions.FindAction("ToggleMenu");
        menuAction.performed += ToggleMenu;
    }

    private void ToggleMenu(InputAction.CallbackContext context)
    {
        // Showing the popup unlocks the cursor; hiding it locks the cursor again.
        var active = !settingsPopup.gameObject.activeSelf;
        settingsPopup.gameObject.SetActive(active);
        SetCursorLock(!active);
    }

    public void ShowPromptText(string textToShow)
    {
        promptInteractionText.text = textToShow;
    }

    public void SetCursorLock(bool isLocked = true)
    {
        CursorLock = isLocked;
        // Locking also hides the cursor, and unlocking shows it.
        Cursor.lockState = isLocked ? CursorLockMode.Locked : CursorLockMode.None;
        Cursor.visible = !isLocked;
    }
}
