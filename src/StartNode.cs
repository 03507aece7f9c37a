/// <summary>
/// Entry node of a dialogue graph; DialogueRunner starts here and follows Next.
/// </summary>
public class StartNode : BaseNode
{
    public THOUGHT_TYPE Next;
}
