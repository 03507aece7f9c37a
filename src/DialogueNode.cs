/*
 * Node for one spoken line: its text and timings feed DialogueRunner, and its answer lists name
 * the thoughts offered to the player. Each answer entry has its own output port, named by the list
 * field and the entry's index, so the second answerIDs entry is looked up as "answerIDs 1".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using XNode;

[Node.NodeWidth(300)]
public class DialogueNode : BaseNode
{
    public THOUGHT_TYPE entry;
    
    [Header("Речь персонажа:")]
    [TextArea]
    public string speach;
    [Header("Ответ игрока:")]
    public List<THOUGHT_TYPE> answerTypes;
    [FormerlySerializedAs("answersID")]
    public List<string>       answerIDs;

    public THOUGHT_TYPE       Next;
    public float              writeTime = 1;
    public float              holdTime = -1;
    /// <summary>
    /// A value above zero makes DialogueRunner move on along the "Next" port by itself after that
    /// many seconds.
    /// </summary>
    public float              autoskipTimer = -1;

    public override BaseNode GetNextNode(string t)
    {
        // An ID not in the list gives index -1, which is looked up as "answerIDs -1"; for a
        // duplicate ID, IndexOf picks the first entry's port.
        var index = answerIDs.IndexOf(t);
        var connection = GetPort("answerIDs " + index)?.Connection;
        return connection?.node as BaseNode;
    }
    
    public BaseNode GetNextNode(THOUGHT_TYPE t)
    {
        var index = answerTypes.IndexOf(t);
        var connection = GetPort("answerTypes " + index)?.Connection;
        return connection?.node as BaseNode;
    }
}
