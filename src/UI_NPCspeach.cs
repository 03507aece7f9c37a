/*
 * Reveals an NPC message on a TextMeshPro label one character at a time, spread over the message's
 * write time; a new message stops the previous reveal.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class UI_NPCspeach : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI label;
    private string fullText;
    private float delay;

    private Coroutine appearingText;

    public void ShowText(DialogueRunner.ActorsMessage message)
    {
        fullText = message.text;
        // Example: a 40-character line with writeTime 2 gets 0.05 seconds per character.
        delay = message.writeTime / message.text.Length;

        if (appearingText != null) StopCoroutine(appearingText);
        appearingText = StartCoroutine(AppearText());
    }

    private IEnumerator AppearText()
    {
        label.text = fullText;
        label.maxVisibleCharacters = 0;

        // The bound includes Length so that the final step shows every character.
        for (int i = 0; i <= fullText.Length; i++)
        {
            label.maxVisibleCharacters = i;
            yield return new WaitForSeconds(delay);
        }
    }
}
