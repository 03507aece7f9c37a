/*
 * Dialogue graph asset; StartNode returns the graph's first StartNode and throws if there is none.
 */
using System.Linq;
using UnityEngine;
using XNode;

[CreateAssetMenu(menuName = "Dialogue/Graph")]
public class DialogueGraph : NodeGraph
{
    public StartNode StartNode =>
        nodes.OfType<StartNode>().First();
}
