namespace Schedule_in_PC
{
    /// <summary>
    /// Lets a network thread close its socket and show the result on Form1's thread.
    /// </summary>
    public delegate void CloseAndShow(bool IsSend, string MsgToShow);
}
