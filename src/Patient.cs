/*
 * Declares concrete serializable dictionary subclasses over the SerializableDictionary library,
 * along with ThoughtData, which holds a thought's type, text, short form and ID, and
 * ThoughtBubbleUI, which pairs a text label with its undistorted text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class String_String_Dictionary : SerializableDictionary.SerializableDictionary<string, string> { }

[Serializable]
public class PatientID_Definition_Dictionary<TKey, TValue> : SerializableDictionary.SerializableDictionary<TKey, TValue> { }

[Serializable]
public class PatientID_Patient_Dictionary<TKey, TValue> : SerializableDictionary.SerializableDictionary<TKey, TValue> { }

/// <summary>
/// List values go through this storage subclass, which the three-argument dictionary form below
/// takes as its third type argument.
/// </summary>
[Serializable]
public class PatientID_List_Storage : SerializableDictionary.SerializableDictionary.Storage<List<PATIENT_ID>> { }

[Serializable]
public class Number_PatientIDlist_Dictionary : SerializableDictionary.SerializableDictionary<int, List<PATIENT_ID>, PatientID_List_Storage> { }

[Serializable]
public class MENTALSTAT_Vec2_Dictionary : SerializableDictionary.SerializableDictionary<MENTAL_STAT, Vector2> { }


[Serializable]
public class ThoughtData
{
    public THOUGHT_TYPE type;
    [SerializeField] private string text;
    [SerializeField] private string short_form;
    private string id;

    public string ID
    {
        get => id;
        // The ID can be set only while it is null or empty, and later assignments are silently
        // ignored.
        set { if (string.IsNullOrEmpty(id)) id = value; }
    }

    public THOUGHT_TYPE GetThoughtType()
    {
        return type;
    }

    public string GetText()
    {
        return text;
    }
    
    public string GetShortText()
    {
        return short_form;
    }

    /// <summary>
    /// Shared sentinel with type none, which SO_Thoughts returns for a none request instead of
    /// searching.
    /// </summary>
    public static readonly ThoughtData Empty = new ThoughtData()
    {
        type = THOUGHT_TYPE.none,
        id = ""
    };
}


[Serializable]
public class String_Thought_Dictionary : SerializableDictionary.SerializableDictionary<string, ThoughtData> { }

[Serializable]
public class ThoughtBubbleUI
{
    public TMPro.TextMeshProUGUI label;
    public string pureText;
}
