/*
 * Shows the player's thought options as numbered, partly garbled labels, along with the spoken
 * lines of the player and the NPC. Thought-manager events set each label's clean text, and clarity
 * changes ease a shared purity value. Three coroutines each redraw one label at random intervals,
 * so the garbling keeps changing.
 */
using PrimeTween;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class UI_Dialogue : MonoBehaviour
{
    [SerializeField] private List<ThoughtBubbleUI> thoughtLabels;

    [SerializeField] private TextMeshProUGUI playerSpeach;
    [SerializeField] private UI_NPCspeach npcSpeach;

    /// <summary>
    /// x and y are the lower and upper bounds of the random wait between redraws of one label.
    /// </summary>
    [SerializeField] private Vector2 minTimerThoughtLabelUpdate;

    private float purity;
    private Tween purityAnimation;
    private Coroutine[] labelUpdaters;

    private void UpdateLabelText(int thoughtIndex)
    {
        var thoughtLabel = thoughtLabels[thoughtIndex];

        // A label with no clean text is blanked, without its number prefix.
        if (string.IsNullOrEmpty(thoughtLabel.pureText))
        {
            thoughtLabel.label.text = "";
            return;
        }

            // Index 0 is shown as "[1] " followed by the distorted text.
            thoughtLabel.label.text = "[" + (thoughtIndex + 1).ToString() + "] "
                + TextGlitchUtility.BuildPartiallyRandomText(thoughtLabel.pureText, purity);
    }

    private void Awake()
    {
        var thoughtManager = GameManager.Instance.ThoughtManager;
        thoughtManager.OnThoughtAdded += UpdateThoughtLabel;
        thoughtManager.OnThoughtRemoved += UpdateThoughtLabel;
        thoughtManager.OnThoughtActivated += PlayerSayThought;
        thoughtManager.OnClarityChanged += UpdatePurity;

        // The NPC line display is wired only to the encounter that is current at Awake.
        GameManager.Instance.EncountersManager.GetCurrentEncounter().OnActorSpeak += npcSpeach.ShowText;

        // Starts easing purity toward the current clarity, from its initial value of zero.
        UpdatePurity(thoughtManager.Clarity);

        // One routine runs per index 0 to 2, so thoughtLabels needs at least three entries.
        labelUpdaters = new Coroutine[3];
        labelUpdaters[0] = StartCoroutine(LabelUpdaterRoutine(0));
        labelUpdaters[1] = StartCoroutine(LabelUpdaterRoutine(1));
        labelUpdaters[2] = StartCoroutine(LabelUpdaterRoutine(2));
    }

    public void UpdateThoughtLabel(ThoughtManager.ThoughtEventArgs args)
    {
        // OrderNumber is the index into thoughtLabels; the label gets the short form, while the
        // full text is used when the thought is spoken.
        thoughtLabels[args.OrderNumber].pureText = args.Data.GetShortText();
        UpdateLabelText(args.OrderNumber);
    }

    public void PlayerSayThought(ThoughtManager.ThoughtEventArgs args)
    {
        playerSpeach.text = args.Data.GetText();
    }

    public void UpdatePurity(float newPurity)
    {
        float animationDuration = 10f;
        // A running tween is stopped, so the newest clarity is the one that purity eases to.
        if (purityAnimation.isAlive) purityAnimation.Stop();

        // Eases purity from where it is to the new value over 10 seconds; labels pick it up on
        // their next refresh.
        purityAnimation = Tween.Custom(purity, newPurity, animationDuration, newVal =>
        {
            purity = newVal;
        });
    }

    private IEnumerator LabelUpdaterRoutine(int id)
    {
        while (true)
        {
            float timer = Random.Range(minTimerThoughtLabelUpdate.x, minTimerThoughtLabelUpdate.y);
            yield return new WaitForSeconds(timer);

            UpdateLabelText(id);
        }
    }
}
