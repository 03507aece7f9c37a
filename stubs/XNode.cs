// Stand-in for xNode (XNode): graphs of nodes linked through named ports, as the graph's data lays them out.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace XNode
{
    public abstract class Node : ScriptableObject
    {
        public NodeGraph graph;
        /// <summary>
        /// A connected port's name and the index in graph.nodes of the node that it leads to.
        /// </summary>
        [SerializeField] private Dictionary<string, int> ports = new();

        /// <summary>
        /// An unconnected port is null.
        /// </summary>
        public NodePort GetPort(string fieldName)
        {
            return ports.TryGetValue(fieldName, out var target) ? new NodePort(this, new NodePort(graph.nodes[target], null)) : null;
        }

        public NodePort GetOutputPort(string fieldName)
        {
            return GetPort(fieldName);
        }

        [AttributeUsage(AttributeTargets.Class)]
        public class NodeWidthAttribute : Attribute
        {
            public NodeWidthAttribute(int width) { }
        }
    }

    public class NodePort
    {
        public Node node { get; }
        public NodePort Connection { get; }

        public NodePort(Node node, NodePort connection)
        {
            this.node = node;
            Connection = connection;
        }
    }

    public abstract class NodeGraph : ScriptableObject
    {
        public List<Node> nodes = new();

        private void OnEnable()
        {
            foreach (var node in nodes) node.graph = this;
        }
    }
}
