namespace Schedule_in_PC
{
    /// <summary>
    /// Weekdays in the order of Day.m_bCheck_Day, Sunday first.
    /// </summary>
    public enum day7
    {
        Sun,
        Mon,
        Tue,
        Wed,
        Thu,
        Fri,
        Sat
    }
}
