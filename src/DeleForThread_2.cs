namespace Schedule_in_PC
{
    /// <summary>
    /// Sets NetWork_Progress's bar from its worker thread.
    /// </summary>
    public delegate void DeleForThread_2(int val);
}
