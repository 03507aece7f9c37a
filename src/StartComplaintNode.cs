/// <summary>
/// Dialogue node that DialogueRunner passes straight through to its Next port.
/// </summary>
public class StartComplaintNode : BaseNode
{
    public DEVIATION complaintStat;
    public THOUGHT_TYPE Next;
}
