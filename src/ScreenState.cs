namespace Schedule_in_PC
{
    /// <summary>
    /// The three pages of Form1: the start page, the list of targets and one target's settings.
    /// </summary>
    public enum ScreenState
    {
        First_Page,
        Schedule_List,
        Schedule_Info
    }
}
