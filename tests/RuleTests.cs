/*
 * Each test checks one rule directly on a class the game uses: DialogueRunner's branching and
 * delays, ThoughtManager's slots and clarity, HealthSystem's bounds, Timer looping, text glitching
 * and typed speech. Several tests create a Program only to bring the scene up, then call the
 * classes themselves and advance time with Program.Pass. The dialogue tests share the messages
 * list through StartDialogue and Answer, and clear it before each case.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : SceneTest
{
    /// <summary>
    /// Loaded once and shared by every test. Answer and the table checks look thoughts up here.
    /// </summary>
    private static readonly SO_Thoughts thoughts = Resources.Load<SO_Thoughts>("SO_Thoughts");
    private readonly List<DialogueRunner.ActorsMessage> messages = new();

    /// <summary>
    /// Only stress is set on the new health. The runner walks Anna's first graph unless another
    /// graph is given. The handler is attached before StartDialogue so the opening message is
    /// caught too.
    /// </summary>
    private DialogueRunner StartDialogue(float stress, DialogueGraph graph = null)
    {
        var health = new HealthSystem();
        health[MENTAL_STAT.Stress] = stress;
        var runner = new DialogueRunner(graph ?? anna.graphs[0], health);
        runner.OnMessage += messages.Add;
        runner.StartDialogue();
        return runner;
    }

    private static void Answer(DialogueRunner runner, string thoughtId)
    {
        // The order number 0 is fixed because the runner here only needs the thought data.
        runner.PlayerAnswered(new ThoughtManager.ThoughtEventArgs(thoughts.GetThoughtDataById(thoughtId), 0));
    }

    [Fact]
    public void DialogueBranchesOnTheStatsDeviation()
    {
        new Program();
        // The boundaries are inclusive in the middle: -31 picks node 3, both -30 and 30 pick node
        // 4, and 31 picks node 5. Single also proves that exactly one message is sent at the
        // start.
        foreach (var (stress, node) in new[] { (-31f, 3), (-30f, 4), (30f, 4), (31f, 5) })
        {
            messages.Clear();
            StartDialogue(stress);
            Assert.Equal(Line(node), messages.Single().text);
        }
    }

    [Fact]
    public void AnswerByTypeOrByIdLeadsOnAfterTheDelayWithTheNodesWriteTime()
    {
        new Program();
        // Both answers lead to node 6. The delay lies between 1.4 and 1.6 seconds, and the message
        // carries node 6's write time of 3.
        foreach (var thoughtId in new[] { "greeting_hello", "special_ask" })
        {
            messages.Clear();
            var runner = StartDialogue(0);
            Answer(runner, thoughtId);
            Program.Pass(1.4f);
            Assert.Single(messages);
            Program.Pass(0.2f);
            Assert.Equal(Line(6), messages.Last().text);
            Assert.Equal(3, messages.Last().writeTime);
        }
    }

    [Fact]
    public void AnswerStopsAPendingAutoskipAndAnUnconnectedAnswerOrAutoskipEndsTheWalk()
    {
        new Program();
        var runner = StartDialogue(0);
        Answer(runner, "greeting_day");
        Program.Pass(1.6f);
        Answer(runner, "continue_listen");
        Program.Pass(5.6f);
        // Node 6 arrives at 1.6 s. The answer given then stops its pending autoskip, so only node
        // 7 follows.
        Assert.Equal(new[] { Line(4), Line(6), Line(7) }, messages.Select(m => m.text));

        // From node 7 neither answer leads anywhere: the count stays at 3.
        Answer(runner, "special_calm");
        Program.Pass(1.6f);
        Answer(runner, "goodbye_take_care");
        Program.Pass(1.6f);
        Assert.Equal(3, messages.Count);

        // With stress 0 the walk opens on node 4. Giving node 4 a one-second autoskip with nothing
        // connected ends the walk there, so 2.5 seconds bring no second message.
        var graph = Resources.Load<SO_PatientDatabase>("SO_PatientDatabase").Get(PATIENT_ID.Anna).graphs[0];
        ((DialogueNode)graph.nodes[4]).autoskipTimer = 1;
        messages.Clear();
        StartDialogue(0, graph);
        Program.Pass(2.5f);
        Assert.Equal(new[] { Line(4) }, messages.Select(m => m.text));
    }

    [Fact]
    public void ThoughtsFillTheFirstEmptySlotAndAreDroppedWhenAllAreFull()
    {
        var manager = new Program().thoughtManager;
        // Clearing first leaves all three slots empty. The fourth add then finds no slot and is
        // dropped, and canReplace: true lets it in.
        manager.ClearThoughts();
        var added = new List<(int, string)>();
        manager.OnThoughtAdded += args => added.Add((args.OrderNumber, args.Data.ID));

        manager.AddThoughtById("enter_come_in");
        manager.AddThoughtById("special_ask");
        manager.AddThoughtById("special_calm");
        manager.AddThoughtById("goodbye_take_care");
        Assert.Equal(new[] { (0, "enter_come_in"), (1, "special_ask"), (2, "special_calm") }, added);

        manager.AddThoughtById("goodbye_take_care", canReplace: true);
        Assert.Equal("goodbye_take_care", added.Last().Item2);
    }

    [Fact]
    public void ClearThoughtsTakesTheGivenPriorityAndAbove()
    {
        var manager = new Program().thoughtManager;
        manager.ClearThoughts();
        manager.AddThoughtById("enter_come_in", 1);
        manager.AddThoughtById("special_ask", 2);
        var removed = new List<(int, THOUGHT_TYPE)>();
        manager.OnThoughtRemoved += args => removed.Add((args.OrderNumber, args.Data.type));

        // Only the priority-2 thought in slot 1 is removed. Clearing with no argument then reports
        // slots 0, 1 and 2, including slot 1, which was already emptied.
        manager.ClearThoughts(2);
        Assert.Equal(new[] { (1, THOUGHT_TYPE.none) }, removed);
        manager.ClearThoughts();
        Assert.Equal(new[] { 1, 0, 1, 2 }, removed.Select(r => r.Item1));
    }

    [Fact]
    public void ClarityStaysWithinZeroAndOneAndReportsOnlyChanges()
    {
        var manager = new Program().thoughtManager;
        var changes = new List<float>();
        manager.OnClarityChanged += changes.Add;

        // 1.5 is clamped to 1 and reported. Setting 1 again reports nothing, and -1 is clamped to
        // 0.
        manager.Clarity = 1.5f;
        manager.Clarity = 1f;
        manager.Clarity = -1f;
        Assert.Equal(new[] { 1f, 0f }, changes);
    }

    [Fact]
    public void ThoughtTablesMergeWithTheirIdsAndAreFoundByIdOrType()
    {
        Assert.Equal(7, thoughts.playerLine.Count);
        Assert.All(thoughts.playerLine, pair => Assert.Equal(pair.Key, pair.Value.ID));
        Assert.Equal("Расспросить", thoughts.GetThoughtDataById("special_ask").GetShortText());
        Assert.Equal(THOUGHT_TYPE.greeting, thoughts.GetThoughtDataByType(THOUGHT_TYPE.greeting).type);
        // Type none returns the shared Empty instance rather than a table entry.
        Assert.Same(ThoughtData.Empty, thoughts.GetThoughtDataByType(THOUGHT_TYPE.none));
    }

    [Fact]
    public void HealthStaysWithinItsBoundsAndStartsWithinItsRanges()
    {
        var health = new HealthSystem();
        // Mood is clamped to ±100: 0 + 150 gives 100, and 100 - 250 gives -100.
        health.Add(MENTAL_STAT.Mood, 150);
        Assert.Equal(100, health[MENTAL_STAT.Mood]);
        health.Add(MENTAL_STAT.Mood, -250);
        Assert.Equal(-100, health[MENTAL_STAT.Mood]);

        // Fifty draws make it likely that any value outside the start ranges would show up.
        for (int i = 0; i < 50; i++)
        {
            var initHealth = anna.GetInitHealth();
            Assert.InRange(initHealth[MENTAL_STAT.Stress], -60, 60);
            Assert.InRange(initHealth[MENTAL_STAT.Mood], -20, 10);
            Assert.Equal(0, initHealth[MENTAL_STAT.Trust]);
        }
    }

    [Fact]
    public void LoopingTimerRestartsUntilStoppedAndStopCanDropItsListeners()
    {
        var ends = 0;
        var timer = new Timer(1f);
        Host.Set(timer, ("loop", true));
        timer.OnTimerEnd.AddListener(() => ends++);
        timer.parent = new GameObject("Parent").AddComponent<MonoBehaviour>();

        // A looping one-second timer ends at 1 and 2 s within 2.1 s. After StopTimer, pausing and
        // resuming do not restart it. StopTimer(true) also drops the listener, so a new start adds
        // no ends.
        timer.StartTimer();
        Program.Pass(2.1f);
        Assert.Equal(2, ends);
        timer.StopTimer();
        timer.PauseTimer();
        timer.ResumeTimer();
        Program.Pass(1.5f);
        Assert.Equal(2, ends);

        timer.StopTimer(true);
        timer.StartTimer();
        Program.Pass(1.1f);
        Assert.Equal(2, ends);
    }

    [Fact]
    public void GlitchReplacesByPurityAndKeepsWhitespace()
    {
        // Purity 1 keeps the text. At purity 0, with "#", every non-space character is replaced.
        // At 0.5, exactly two of four characters are replaced. Null and empty input come back as
        // they are.
        Assert.Equal("ab cd", TextGlitchUtility.BuildPartiallyRandomText("ab cd", 1));
        Assert.Equal("## ##", TextGlitchUtility.BuildPartiallyRandomText("ab cd", 0, "#"));
        Assert.Equal(2, TextGlitchUtility.BuildPartiallyRandomText("abcd", 0.5f, "#").Count(c => c == '#'));
        Assert.Null(TextGlitchUtility.BuildPartiallyRandomText(null, 0));
        Assert.Equal("", TextGlitchUtility.BuildPartiallyRandomText("", 0));
    }

    [Fact]
    public void SpeechTypesOutOverItsWriteTimeAndANewLineCancelsTheOld()
    {
        var label = new Program().npcLine;
        var speech = Object.FindAnyObjectByType<UI_NPCspeach>();

        // Twenty characters over 2 s is about ten per second, so 8 to 11 are visible after 1 s.
        speech.ShowText(new DialogueRunner.ActorsMessage("abcdefghijklmnopqrst", 2));
        Program.Pass(1f);
        Assert.InRange(label.maxVisibleCharacters, 8, 11);

        // The new line replaces the old one at once. Three characters over 3 s show 1 after 1.5 s
        // and all 3 by 3.5 s.
        speech.ShowText(new DialogueRunner.ActorsMessage("xyz", 3));
        Program.Pass(1.5f);
        Assert.Equal("xyz", label.text);
        Assert.Equal(1, label.maxVisibleCharacters);
        Program.Pass(2f);
        Assert.Equal(3, label.maxVisibleCharacters);
    }
}
