namespace Schedule_in_PC
{
    /// <summary>
    /// Closes NetWork_Progress from its worker thread.
    /// </summary>
    public delegate void DeleForThread_1();
}
