/// <summary>
/// Whether the first session ended by completion or by skipping.
/// </summary>
public enum FirstSessionFinishReason
{
    Completed,
    Skipped
}
