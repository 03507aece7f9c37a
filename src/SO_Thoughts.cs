/*
 * Asset holding player thought lines in five inspector-filled category dictionaries, which are
 * merged on enable into one playerLine dictionary; thoughts are then drawn from it at random, by
 * key or by type.
 */
using System.Collections.Generic;
using System.Linq;
using Unity.VisualScripting;
using UnityEngine;

[CreateAssetMenu(fileName = "SO_Thoughts", menuName = "Scriptable Objects/SO_Thoughts")]
public class SO_Thoughts : ScriptableObject
{
    public String_Thought_Dictionary playerLine;

    public String_Thought_Dictionary playerLine_enter;
    public String_Thought_Dictionary playerLine_greeting;
    public String_Thought_Dictionary playerLine_continue;
    public String_Thought_Dictionary playerLine_goodbye;
    public String_Thought_Dictionary playerLine_special;

    private void OnEnable()
    {
        playerLine = new String_Thought_Dictionary();
        playerLine.AddRange(playerLine_enter);
        playerLine.AddRange(playerLine_greeting);
        playerLine.AddRange(playerLine_continue);
        playerLine.AddRange(playerLine_goodbye);
        playerLine.AddRange(playerLine_special);

        // Each thought's ID becomes its dictionary key, unless that ThoughtData already carries
        // one, because the ID setter accepts only the first value.
        foreach (var (key, value) in playerLine) value.ID = key;
    }

    public ThoughtData GetRandomThoughtData()
    {
        // The int Range excludes its upper bound, so the index runs from 0 to Count − 1.
        int index = UnityEngine.Random.Range(0, playerLine.Count);
        return playerLine.ElementAt(index).Value;
    }

    public ThoughtData GetThoughtDataById(string id)
    {
        return playerLine[id];
    }

    public ThoughtData GetThoughtDataByType(THOUGHT_TYPE t_type)
    {
        if (t_type == THOUGHT_TYPE.none) return ThoughtData.Empty;

        // Gathers every thought of the requested type, then returns one at random using the same
        // exclusive-range index.
        HashSet<ThoughtData> matches = new HashSet<ThoughtData>();
        foreach (var (key, value) in playerLine)
        {
            if (value.type == t_type) matches.Add(value);
        }

        int index = UnityEngine.Random.Range(0, matches.Count);
        return matches.ElementAt(index);
    }
}
