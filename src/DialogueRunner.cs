/*
 * Walks a DialogueGraph for one appointment. Starting at the StartNode, it passes straight through
 * start, complaint and health-check nodes until it reaches a DialogueNode. It then announces that
 * line through OnMessage, offers the node's answers as thoughts and stops to wait. The player's
 * choice arrives through PlayerAnswered, which moves currentNode along the matching answer port
 * and resumes the walk after a timer; starting a new timer stops the previous one. The walk ends
 * when a port has no connection, leaving currentNode null.
 */
using System;

public class DialogueRunner
{
    private readonly HealthSystem partnerHealth;
    private ThoughtManager           thoughtManager;
    
    private DialogueGraph            graph;
    private BaseNode                 currentNode;
    private Timer                    waitBeforeNextSpeach;


    public event Action<ActorsMessage> OnMessage;

    public DialogueRunner(DialogueGraph newGraph, HealthSystem health)
    {
        graph = newGraph;
        partnerHealth = health;
        
        // The thought manager comes from the GameManager singleton, so that singleton must exist
        // before a runner is built.
        thoughtManager = GameManager.Instance.ThoughtManager;
    }

    public void StartDialogue()
    {
        currentNode = graph.StartNode;
        ProcessCurrentNode();
    }

    private void ProcessCurrentNode()
    {
        // Nodes that need no input end with continue, so several can be passed in one call; only a
        // DialogueNode or an unknown node type returns.
        while (currentNode != null)
        {
            switch (currentNode)
            {
                case StartNode start:
                    currentNode = start.GetNextNode();
                    UnityEngine.Debug.Log("START DIALOGUE");
                    continue;
                case StartComplaintNode complaint:
                    currentNode = complaint.GetNextNode();
                    UnityEngine.Debug.Log("COMPLAINT");
                    continue;
                case HealthCheckNode healthCheck:
                    // Example: a stat at 45 gives High, which is the third entry of the node's
                    // result list, so the walk follows "result 2".
                    var deviation = partnerHealth.GetDeviation(healthCheck.mentalStat);
                    currentNode = healthCheck.GetNextNode(deviation);
                    UnityEngine.Debug.Log(deviation);
                    continue;
                case DialogueNode dialogue:
                    ActorsMessage msg = new(dialogue.speach, dialogue.writeTime);
                    OnMessage?.Invoke(msg);
                    UnityEngine.Debug.Log(dialogue.autoskipTimer);
                    // With autoskip, the line moves on along its "Next" port unless an answer
                    // arrives first, because PlayerAnswered starts a new timer in place of this
                    // one.
                    if (dialogue.autoskipTimer > 0)
                    {
                        DelayedProcessNode(dialogue.autoskipTimer, dialogue.GetNextNode());
                    }

                    // ThoughtManager only fills empty slots here, so once its three slots are
                    // full, further answers from this node are dropped.
                    foreach (var ans in dialogue.answerTypes)
                    {
                        thoughtManager.AddThoughtByType(ans);
                    }
                    foreach (var ans in dialogue.answerIDs)
                    {
                        thoughtManager.AddThoughtById(ans);
                    }

                    return;
                default:
                {
                    return;
                }
            }
        }
    }

    public void PlayerAnswered(ThoughtManager.ThoughtEventArgs args)
    {
        // Nothing happens once the walk has ended.
        if (currentNode == null)
        {
            return;
        }

        var success = false;
        if (currentNode is DialogueNode node)
        {
            foreach (var answerType in node.answerTypes)
            {
                // If a type and an ID both match, the ID loop runs last and its port wins.
                if (answerType == args.Data.GetThoughtType())
                {
                    success = true;
                    currentNode = node.GetNextNode(answerType);
                }
            }
            
            foreach (var answerID in node.answerIDs)
            {
                if (answerID == args.Data.ID)
                {
                    success = true;
                    currentNode = node.GetNextNode(answerID);
                }
            }
        }

        // A thought that matches no answer leaves currentNode unchanged, so the same line keeps
        // waiting.
        if (success)
        {
            // Uses the default 1.5 second pause before the next node is processed.
            DelayedProcessNode(nextNode: currentNode);
        }
        
    }

    /// <summary>
    /// The callback goes on from nextNode; a null one, an unconnected port, ends the walk.
    /// </summary>
    private void DelayedProcessNode(float delay = 1.5f, BaseNode nextNode = null)
    {
        waitBeforeNextSpeach?.StopTimer(true);
        waitBeforeNextSpeach = new Timer(delay);
        UnityEngine.Debug.Log(nextNode == null);
        waitBeforeNextSpeach.OnTimerEnd.AddListener(() =>
        {
            UnityEngine.Debug.Log(nextNode == null);
            // For an autoskip, currentNode stays on the spoken line until this point, so an answer
            // given during the wait can still match it.
            currentNode = nextNode;
            
            ProcessCurrentNode();
        });
        waitBeforeNextSpeach.parent = GameManager.Instance.EncountersManager;
        waitBeforeNextSpeach.StartTimer();
    }

    /// <summary>
    /// Payload for OnMessage: the line's text and its writeTime.
    /// </summary>
    public readonly struct ActorsMessage
    {
        public string text { get; }
        public float  writeTime { get; }

        public ActorsMessage(string messageText, float _writeTime)
        {
            text = messageText;
            writeTime = _writeTime;
        }
    }
}
