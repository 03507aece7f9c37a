/*
 * Each test builds a fresh Program, drives it through Run with text commands, and checks the scene
 * it exposes: labels, prompt, live camera, cursor lock, player position and saved settings. Time
 * moves forward only where a test runs a "wait" command or calls Program.Pass, so the seconds in
 * the assertions add up along each test. The SceneTest constructor resets Host and deletes the
 * settings file before every test, so each test starts clean.
 */
using System;
using System.Collections.Generic;
using Unity.Cinemachine;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, through the example's scene and commands.
/// </summary>
public class JobTests : SceneTest
{
    [Fact]
    public void StartBringsUpTheSceneAndTheFirstAppointment()
    {
        var game = new Program();

        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.Same(game.startCamera, CinemachineCamera.Live);
        var anna = game.encountersManager.patients[PATIENT_ID.Anna].health;
        Assert.InRange(anna[MENTAL_STAT.Stress], -60, 60);
        Assert.InRange(game.encountersManager.patients[PATIENT_ID.Boris].health[MENTAL_STAT.Trust], -80, 20);
        // The expected opening line is node 3 offset by Anna's stress deviation, so the check
        // holds for whatever stress the start gave within the range asserted above.
        Assert.Equal(Line(3 + (int)anna.GetDeviation(MENTAL_STAT.Stress)), game.npcLine.text);
    }

    [Fact]
    public void DialogueTypesTheLineAndFollowsTheAnswers()
    {
        var game = new Program();
        var first = game.npcLine.text;
        // The line is typed out over time: it starts partly hidden and is fully visible after one
        // second.
        Assert.True(game.npcLine.maxVisibleCharacters < first.Length);
        game.Run("wait 1");
        Assert.True(game.npcLine.maxVisibleCharacters >= first.Length);
        Assert.StartsWith("[1] ", game.thoughtLabels[0].text);
        Assert.StartsWith("[2] ", game.thoughtLabels[1].text);

        // Answer 1 shows a player line and empties every thought label. The NPC line stays until
        // the one-second wait brings node 6.
        game.Run("1");
        Assert.False(string.IsNullOrEmpty(game.playerLine.text));
        Assert.All(game.thoughtLabels, label => Assert.Equal("", label.text));
        Assert.Equal(first, game.npcLine.text);
        game.Run("wait 1");
        Assert.Equal(Line(6), game.npcLine.text);

        // Answer 3 takes longer to lead on: node 6 is still shown 1.5 seconds later, and node 7 is
        // shown by 4 seconds.
        game.Run("3");
        game.Run("wait 1.5");
        Assert.Equal(Line(6), game.npcLine.text);
        game.Run("wait 2.5");
        Assert.Equal(Line(7), game.npcLine.text);
    }

    [Fact]
    public void TimerThoughtFillsAnEmptySlotAndFadesAndLabelsFollowTheNewestClarity()
    {
        var game = new Program();
        // A null label text counts as empty here, so the third slot starts free.
        Assert.Equal("", game.thoughtLabels[2].text ?? "");
        // At clarity 1 the glitch leaves text unchanged. The exact "[2] Расспросить" check below
        // therefore shows that labels are rewritten with the clarity set after they first
        // appeared.
        game.thoughtManager.Clarity = 1;

        // After 8 seconds a thought fills the free third slot. It is gone 2.5 seconds later.
        game.Run("wait 8");
        Assert.StartsWith("[3] ", game.thoughtLabels[2].text);
        game.Run("wait 2.5");
        Assert.Equal("", game.thoughtLabels[2].text);
        Assert.Equal("[2] Расспросить", game.thoughtLabels[1].text);
    }

    [Fact]
    public void FacingTheChairShowsItsPrompt()
    {
        var game = new Program();
        Assert.Equal("сесть", game.prompt.text);

        // "d" turns the player so that the chair's prompt clears.
        game.Run("d");
        Assert.Equal("", game.prompt.text);
    }

    [Fact]
    public void ChairSeatsThePlayerAndJumpStandsHimUp()
    {
        var game = new Program();
        game.startCamera.TryGetComponent(out CinemachinePanTilt panTilt);
        // A nonzero pan makes the reset to 0 after standing up visible.
        panTilt.PanAxis.Value = 40;

        game.Run("e");
        Assert.Equal(game.releaseSpot.position, game.player.position);
        Assert.Same(game.sitCamera, CinemachineCamera.Live);
        Assert.Equal("", game.prompt.text);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);

        // Jumping undoes the sitting: start camera, pan 0, locked cursor, and the chair prompt
        // again.
        game.Run("jump");
        Assert.Same(game.startCamera, CinemachineCamera.Live);
        Assert.Equal(0, panTilt.PanAxis.Value);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.Equal("сесть", game.prompt.text);
    }

    [Fact]
    public void WalkingFollowsTheCameraButNotWhileSeated()
    {
        var game = new Program();
        game.Run("e");
        // "w" while seated leaves the player on releaseSpot.
        game.Run("w");
        Assert.Equal(game.releaseSpot.position, game.player.position);

        game.Run("jump");
        game.Run("w");
        Assert.Equal(1.3f, game.player.position.z, 2);
        // (0, √0.5, 0, √0.5) is a 90° turn about the vertical axis, so the next step goes along x,
        // and y stays 0. The trailing 2 in the asserts is the decimal precision.
        game.playerCamera.localRotation = new Quaternion(0, MathF.Sqrt(0.5f), 0, MathF.Sqrt(0.5f));
        game.Run("w");
        Assert.Equal(1, game.player.position.x, 2);
        Assert.Equal(0, game.player.position.y);
    }

    [Fact]
    public void SettingsMenuSetsASensitivityThatSurvivesARestart()
    {
        var game = new Program();
        game.Run("esc");
        Assert.True(game.settingsPopup.activeSelf);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        // The slider starts at 0.75 when no saved value exists.
        Assert.Equal(0.75f, game.slider.value);

        game.Run("sens 0.4");
        Assert.Equal(0.4f, game.gameSettings.cameraSensitivity);
        game.Run("esc");
        Assert.False(game.settingsPopup.activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        game.Run("quit");
        Assert.True(Host.QuitRequested);

        // Unloading and building a new Program acts as a restart. The prefs file is deleted only
        // in the SceneTest constructor, so the saved 0.4 is read back.
        Host.Unload();
        game = new Program();
        game.Run("esc");
        Assert.Equal(0.4f, game.slider.value);
    }

    [Fact]
    public void TimerComponentPausesResumesAndResets()
    {
        var ends = 0;
        var timer = new Timer(1f);
        timer.OnTimerEnd.AddListener(() => ends++);
        var holder = new GameObject("Timer");
        // The timer is written into the component's "timer" field while the holder is inactive,
        // and the holder is then activated.
        holder.SetActive(false);
        var component = holder.AddComponent<TimerComponent>();
        Host.Set(component, ("timer", timer));
        holder.SetActive(true);

        // 0.5 s runs, the 1 s pause leaves 0.5 remaining, and the 0.6 s after resuming ends the
        // timer. Reset restores the full 1 s. Starting after a pause runs a full second again.
        component.StartTimer();
        Program.Pass(0.5f);
        component.PauseTimer();
        Program.Pass(1f);
        Assert.Equal(0.5f, timer.timeRemaining, 2);
        Assert.Equal(0, ends);
        component.ResumeTimer();
        Program.Pass(0.6f);
        Assert.Equal(1, ends);

        component.ResetTimer();
        Assert.Equal(1f, timer.timeRemaining);
        Program.Pass(1.1f);
        Assert.Equal(2, ends);

        component.PauseTimer();
        component.StartTimer();
        Program.Pass(1.1f);
        Assert.Equal(3, ends);
    }

    [Fact]
    public void LockIsHeldWhileAnySourceHoldsItAndReportsOnlyChanges()
    {
        var changes = new List<bool>();
        var capability = new CapabilityLock();
        capability.OnLockChange += changes.Add;

        // Sources form a set, not a count. "seat" was locked twice and unlocked once, yet only
        // "menu" keeps the lock. Repeated locks or unlocks raise no extra events.
        capability.Lock("seat");
        capability.Lock("menu");
        capability.Lock("seat");
        capability.Unlock("seat");
        Assert.True(capability.IsLocked);
        capability.Unlock("menu");
        capability.Unlock("menu");
        Assert.False(capability.IsLocked);
        Assert.Equal(new[] { true, false }, changes);
    }
}
