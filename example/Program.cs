using System;
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using Unity.Cinemachine;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: builds the scene that the scripts expect, runs its frames, turns typed commands
/// into input actions and prints what the screen shows.
/// </summary>
public class Program
{
    public const float FrameTime = 0.02f;

    public readonly InputActionAsset inputActions =
        new("ToggleMenu", "Option1", "Option2", "Option3", "Interact", "Move", "Jump");
    public readonly GameSettings gameSettings = ScriptableObject.CreateInstance<GameSettings>();
    public readonly ThoughtManager thoughtManager;
    public readonly EncountersManager encountersManager;
    public readonly TextMeshProUGUI prompt, npcLine, playerLine;
    public readonly TextMeshProUGUI[] thoughtLabels = new TextMeshProUGUI[3];
    public readonly GameObject settingsPopup;
    public readonly UI_GameSettings gameSettingsUI;
    public readonly Slider slider;
    public readonly Transform player, playerCamera, releaseSpot;
    public readonly CinemachineCamera startCamera, sitCamera;
    public readonly Interactable chair;

    /// <summary>
    /// Sets every serialized reference on inactive objects, then activates them, GameManager first,
    /// and lets the first frames pass.
    /// </summary>
    public Program()
    {
        var game = Inactive("Game");
        var gameManager = game.AddComponent<GameManager>();
        thoughtManager = game.AddComponent<ThoughtManager>();
        encountersManager = game.AddComponent<EncountersManager>();

        settingsPopup = Inactive("SettingsPopup");
        gameSettingsUI = settingsPopup.AddComponent<UI_GameSettings>();
        slider = settingsPopup.AddComponent<Slider>();
        slider.onValueChanged.AddListener(gameSettingsUI.SetCameraSensitivity);
        Host.Set(gameSettingsUI, ("sliderCameraSensitivity", slider));

        prompt = Label("Prompt");
        Host.Set(gameManager, ("settingsPopup", settingsPopup.AddComponent<RectTransform>()),
            ("promptInteractionText", prompt), ("gameSettings", gameSettings), ("inputActions", inputActions),
            ("thoughtManager", thoughtManager), ("encountersManager", encountersManager));
        Host.Set(thoughtManager, ("thoughtsData", Resources.Load<SO_Thoughts>("SO_Thoughts")), ("clarity", 0.8f));
        var schedule = new Number_PatientIDlist_Dictionary { [0] = new List<PATIENT_ID> { PATIENT_ID.Anna, PATIENT_ID.Boris } };
        Host.Set(encountersManager, ("AppointmentsSchedule", schedule),
            ("patientDatabase", Resources.Load<SO_PatientDatabase>("SO_PatientDatabase")));
        encountersManager.patients = new PatientID_Patient_Dictionary<PATIENT_ID, Patient>
        {
            [PATIENT_ID.Anna] = new Patient(),
            [PATIENT_ID.Boris] = new Patient()
        };

        var dialogue = Inactive("Dialogue");
        var dialogueUI = dialogue.AddComponent<UI_Dialogue>();
        var npcSpeach = dialogue.AddComponent<UI_NPCspeach>();
        Host.Set(npcSpeach, ("label", npcLine = Label("NpcLine")));
        var bubbles = new List<ThoughtBubbleUI>();
        for (int i = 0; i < thoughtLabels.Length; i++)
        {
            bubbles.Add(new ThoughtBubbleUI { label = thoughtLabels[i] = Label("Thought" + (i + 1)) });
        }
        Host.Set(dialogueUI, ("thoughtLabels", bubbles), ("playerSpeach", playerLine = Label("PlayerLine")),
            ("npcSpeach", npcSpeach), ("minTimerThoughtLabelUpdate", new Vector2(0.5f, 1.5f)));

        var playerObject = Inactive("Player");
        player = playerObject.transform;
        var controller = playerObject.AddComponent<PlayerController>();
        var look = playerObject.AddComponent<PlayerLook>();
        var motor = playerObject.AddComponent<PlayerMotor>();
        var interactor = playerObject.AddComponent<PlayerInteractor>();
        playerCamera = new GameObject("Camera").transform;
        playerCamera.parent = player;
        playerCamera.localPosition = new Vector3(0, 1.6f, 0);
        var startCameraObject = Inactive("StartCamera");
        startCamera = startCameraObject.AddComponent<CinemachineCamera>();
        startCameraObject.AddComponent<CinemachineInputAxisController>();
        startCameraObject.AddComponent<CinemachinePanTilt>();
        Host.Set(controller, ("playerLook", look), ("playerMotor", motor), ("playerInteractor", interactor),
            ("cameraTransform", playerCamera));
        Host.Set(look, ("player", controller), ("startCinemachineCamera", startCamera));
        Host.Set(motor, ("player", controller), ("characterController", playerObject.AddComponent<CharacterController>()),
            ("moveSpeed", 2f));
        Host.Set(interactor, ("player", controller), ("cameraTransform", playerCamera));

        var chairObject = Inactive("Chair");
        chairObject.transform.position = new Vector3(0, 1.2f, 1);
        chairObject.AddComponent<SphereCollider>().radius = 0.4f;
        var seat = chairObject.AddComponent<SittingObject>();
        chair = chairObject.AddComponent<Interactable>();
        var interacted = new UnityEvent();
        interacted.AddListener(seat.Sit);
        Host.Set(chair, ("OnInteracted", interacted), ("promptText", "сесть"));
        releaseSpot = new GameObject("ReleaseSpot").transform;
        releaseSpot.position = new Vector3(0, 0, 0.3f);
        var sitCameraObject = Inactive("SitCamera");
        sitCamera = sitCameraObject.AddComponent<CinemachineCamera>();
        sitCameraObject.AddComponent<CinemachineInputAxisController>();
        Host.Set(seat, ("releaseSpot", releaseSpot), ("sitCamera", sitCamera), ("interaction", chair), ("unlockCursor", true));

        // The scene's wiring of random thoughts: a looping timer that starts on load.
        var thoughtTimer = Inactive("ThoughtTimer");
        var timer = new Timer(8f);
        timer.OnTimerEnd.AddListener(thoughtManager.GenerateThought);
        Host.Set(timer, ("loop", true), ("startOnSceneLoad", true));
        Host.Set(thoughtTimer.AddComponent<TimerComponent>(), ("timer", timer));

        foreach (var part in new[] { game, dialogue, playerObject, startCameraObject, chairObject, sitCameraObject, thoughtTimer })
        {
            part.SetActive(true);
        }
        Pass(0.1f);
    }

    public static void Main()
    {
        var program = new Program();
        Console.WriteLine(program.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            program.Run(line);
            if (Host.QuitRequested) break;
            Console.WriteLine(program.Screen());
        }
    }

    /// <summary>
    /// One typed command; a press lasts one frame, and every command lets half a second pass, as long
    /// as the player takes to sit down.
    /// </summary>
    public void Run(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.Length > 0 ? words[0] : "")
        {
            case "w": Walk(new Vector2(0, 1)); break;
            case "a": Walk(new Vector2(-1, 0)); break;
            case "s": Walk(new Vector2(0, -1)); break;
            case "d": Walk(new Vector2(1, 0)); break;
            case "e": Press("Interact"); break;
            case "1": case "2": case "3": Press("Option" + words[0]); break;
            case "jump": Press("Jump"); break;
            case "esc": Press("ToggleMenu"); break;
            case "sens": slider.value = float.Parse(words[1], CultureInfo.InvariantCulture); break;
            case "quit": gameSettingsUI.QuitGame(); break;
            case "wait": Pass(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            default: Console.WriteLine("commands: w a s d, e, 1 2 3, jump, esc, sens X, wait X, quit"); break;
        }
        Pass(0.5f);
    }

    public static void Pass(float seconds)
    {
        for (int frame = 0; frame < MathF.Round(seconds / FrameTime); frame++) Host.Step(FrameTime);
    }

    public string Screen()
    {
        var npc = npcLine.text ?? "";
        return string.Join(Environment.NewLine,
            "prompt:   " + prompt.text,
            "patient:  " + npc.Substring(0, Math.Min(npc.Length, npcLine.maxVisibleCharacters)),
            "thoughts: " + string.Join(" | ", Array.ConvertAll(thoughtLabels, label => label.text)),
            "doctor:   " + playerLine.text,
            "menu:     " + (settingsPopup.activeSelf
                ? "open, sensitivity " + slider.value.ToString("0.00", CultureInfo.InvariantCulture) : "closed"),
            "cursor:   " + (Cursor.lockState == CursorLockMode.Locked ? "locked" : "free") + ", camera "
                + (CinemachineCamera.Live == sitCamera ? "seat" : "start"),
            "player:   " + player.position + (chair.enabled ? ", standing" : ", seated"),
            "");
    }

    private void Press(string action)
    {
        inputActions.FindAction(action).Press();
        Host.Step(FrameTime);
    }

    private void Walk(Vector2 direction)
    {
        inputActions.FindAction("Move").Hold(direction);
        Pass(0.5f);
        inputActions.FindAction("Move").Hold(default);
    }

    private static GameObject Inactive(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    private static TextMeshProUGUI Label(string name)
    {
        return new GameObject(name).AddComponent<TextMeshProUGUI>();
    }
}
