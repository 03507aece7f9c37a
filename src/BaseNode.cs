/*
 * Base class for dialogue graph nodes; the next node is found by following the connection on a
 * named output port, which is "Next" unless a port name is passed.
 */
using XNode;

public abstract class BaseNode : Node
{
    public virtual string GetString()
    {
        return null;
    }

    public BaseNode GetNextNode()
    {
        var connection = GetOutputPort("Next")?.Connection;
        return connection?.node as BaseNode;
    }
    
    public virtual BaseNode GetNextNode(string outputPort)
    {
        var connection = GetOutputPort(outputPort)?.Connection;
        return connection?.node as BaseNode;
    }
}
