/// <summary>
/// Task texts for TaskManager. DESTROY_SATELLITES holds {0} for the number destroyed so far; fill
/// it with Format.
/// </summary>
public static class TaskSummary
{
    public const string ESTABLISH_CONNECTION_WITH_AVATAR = "Establish avatar control link with MIRA mainframe";
    public const string INFILTRATE = "Infiltrate MIRA facility";
    public const string DESTROY_SATELLITES = "Destroy MIRA-cule satellite generators: {0}/3";
    public const string FIND_AND_DESTROY_MIRA = "Find and destroy MIRA";

    public static string Format(string text, int count)
    {
        return string.Format(text, count);
    }
}
