namespace Schedule_in_PC
{
    /// <summary>
    /// Orders of Holiday3's date list: by slot number, enabled first, by date, or by schedule.
    /// </summary>
    public enum SortMode
    {
        No,
        Enable,
        Date,
        Schedule_No
    }
}
