/*
 * Branching node that maps a stat's deviation to one of its result output ports.
 */
using System.Collections.Generic;
using XNode;

public class HealthCheckNode : BaseNode
{
    public MENTAL_STAT mentalStat;
    public DEVIATION checkAnotherStat;
    public THOUGHT_TYPE entry;
    public List<DEVIATION> result;

    private void OnValidate()
    {
        // Each validation rebuilds the list as Low, Medium, High, so ports "result 0" to "result
        // 2" follow that order.
        result = new List<DEVIATION> { DEVIATION.Low, DEVIATION.Medium, DEVIATION.High };
    }

    public BaseNode GetNextNode(DEVIATION actualMentality)
    {
        var index = result.IndexOf(actualMentality);
        var port = GetPort("result " + index);
        var connection = port?.Connection;
        return connection?.node as BaseNode;
    }
}
