/*
 * One error or warning of a merge run.
 */
public sealed class MergeMessage
{
    public string Severity { get; set; }
    public string Path { get; set; }
    public string Text { get; set; }
}
