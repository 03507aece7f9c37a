/*
 * Keeps three thought slots, which the player picks from with the Option1 to Option3 actions. Each
 * slot's set and clear events are raised again here with the slot's index, for listeners such as
 * the UI. Picking a slot raises OnThoughtActivated with its data and then clears every slot. New
 * thoughts go into the first empty slot, or into a random slot when replacement is allowed. A
 * Clarity value clamped to 0..1 is also kept here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using Random = UnityEngine.Random;

public class ThoughtManager : MonoBehaviour
{
    private  List<Thought> currentThoughts = new(3)
        {new Thought(), new Thought(), new Thought()};
    [SerializeField] private SO_Thoughts thoughtsData;

    public event Action<ThoughtEventArgs> OnThoughtActivated;
    public event Action<ThoughtEventArgs> OnThoughtAdded;
    public event Action<ThoughtEventArgs> OnThoughtRemoved;
    public event Action<float> OnClarityChanged;

    [SerializeField] private float clarity;
    private List<InputAction> optionInput;

    public float Clarity
    {
        get => clarity;
        set
        {
            float clamped = Mathf.Clamp01(value);
            Debug.Log("Clarity changed");
            // Listeners are called only when the clamped value actually changes; for example,
            // setting 1.4 while clarity is already 1 does nothing.
            if (Mathf.Approximately(clarity, clamped))
                return;
            clarity = clamped;
            OnClarityChanged?.Invoke(clarity);
        }
    }


    /// <summary>
    /// OrderNumber is the slot index, from 0 to 2.
    /// </summary>
    public readonly struct ThoughtEventArgs
    {
        public ThoughtData Data { get; }
        public int OrderNumber { get; }

        public ThoughtEventArgs(ThoughtData data,int index)
        {
            Data = data;
            OrderNumber = index;
        }
    }

    public void GenerateThought()
    {
        Debug.Log("GENERATING");
        // Adds a random thought at priority 1 that never replaces another and fades after 3
        // seconds; it is dropped when all slots are full.
        AddThought(thoughtsData.GetRandomThoughtData(), 1, false, 3f);
    }
    
    void Awake()
    {
        // Actions match slots by position, so Option1 picks slot 0. This reads
        // GameManager.Instance during Awake, so GameManager must already be enabled.
        optionInput = new List<InputAction>(3)
        {
            GameManager.Instance.InputActions.FindAction("Option1"),
            GameManager.Instance.InputActions.FindAction("Option2"),
            GameManager.Instance.InputActions.FindAction("Option3")
        };
        for (int i = 0; i < currentThoughts.Count; i++)
        {
            currentThoughts[i].OnThoughtSet += ThoughtAdded;
            currentThoughts[i].OnThoughtCleared += ThoughtRemoved;
        }
    }

    private void ThoughtAdded(Thought thought)
    {
        int index = currentThoughts.IndexOf(thought);
        ThoughtEventArgs eventArgs = new ThoughtEventArgs(thought.data, index);
        OnThoughtAdded?.Invoke(eventArgs);
    }
    private void ThoughtRemoved(Thought thought)
    {
        int index = currentThoughts.IndexOf(thought);
        // ClearThought has already reset the data, so Data here is ThoughtData.Empty and only the
        // index shows which slot emptied.
        ThoughtEventArgs eventArgs = new ThoughtEventArgs(thought.data, index);
        OnThoughtRemoved?.Invoke(eventArgs);
    }
    
    private void Update()
    {
        for (int i = 0; i < optionInput.Count; i++)
        {
            if (optionInput[i].WasPerformedThisFrame())
            {
                // An option picks its slot even when that slot is empty, in which case the event
                // carries empty data.
                ActivateThought(i);
            }
        }
    }

    private void ActivateThought(int index)
    {
        ThoughtEventArgs eventArgs = new ThoughtEventArgs(currentThoughts[index].data, index);
        // The event fires before the slots are cleared, so handlers such as
        // DialogueRunner.PlayerAnswered can still read the chosen data.
        OnThoughtActivated?.Invoke(eventArgs);
        ClearThoughts();
    }

    private void AddThought(ThoughtData newData, int priority = 1, bool canReplace = false, float fadeTimer = -1)
    {
        int index;
        if (canReplace)
        {
            // The integer overload of Random.Range excludes the upper bound, so this picks slot 0,
            // 1 or 2.
            index = Random.Range(0, currentThoughts.Count);
        }
        else
        {
            index = 0;
            for (; index < currentThoughts.Count; index++)
            {
                if (currentThoughts[index].IsEmpty)
                    break;
            }

            // When no slot is empty, the new thought is dropped without notice.
            if (index >= currentThoughts.Count)
                return;
        }
        currentThoughts[index].SetThought(newData, priority, fadeTimer);
    }

    public void AddThoughtByType(THOUGHT_TYPE t_type, int priority = 1, bool canReplace = false, float fadeTimer = -1)
    {
        AddThought(thoughtsData.GetThoughtDataByType(t_type), priority, canReplace, fadeTimer);
    }
    public void AddThoughtById(String id, int priority = 1, bool canReplace = false, float fadeTimer = -1)
    {
        AddThought(thoughtsData.GetThoughtDataById(id), priority, canReplace, fadeTimer);
    }

    public void ClearThoughts(int priority = 0)
    {
        foreach (var thought in currentThoughts)
        {
            // The default of 0 clears every slot whose priority is not negative; a higher value
            // keeps thoughts with lower priority.
            if (thought.priority >= priority)
            {
                thought.ClearThought();   
            }
        }
    }

}
