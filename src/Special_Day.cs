using System;

namespace Schedule_in_PC
{
    /// <summary>
    /// The special-day type of a season: up to MaxDateNum dates, each with its own enable and
    /// applied schedule. Used slots are packed at the front.
    /// </summary>
    public class Special_Day
    {
        public bool[] m_bDate_modified = new bool[Form1.MaxDateNum];
        public bool[] m_bCheck_Date = new bool[Form1.MaxDateNum];
        public Int32[] m_iPS = new Int32[Form1.MaxDateNum];
        public DateTime[] m_Date = new DateTime[Form1.MaxDateNum];
        public bool[] m_bErr_Use_Null_Schedule = new bool[Form1.MaxDateNum];
        public bool[] m_bDate_Out_Of_Range = new bool[Form1.MaxDateNum];
        public Int32[] m_iRepeat_Num = new Int32[Form1.MaxDateNum];

        public bool m_bTotalEnable;
        public bool m_bErr_Null_Enable;
        public bool m_bDate_Repeat;
        public Int32 m_iRepeat_Kind;

        /// <summary>
        /// Deep copy: to gets arrays of its own, so editing one never touches the other.
        /// </summary>
        public static void copy(ref Special_Day to, Special_Day from)
        {
            to = (Special_Day)from.MemberwiseClone();
            to.m_bDate_modified = (bool[])from.m_bDate_modified.Clone();
            to.m_bCheck_Date = (bool[])from.m_bCheck_Date.Clone();
            to.m_iPS = (Int32[])from.m_iPS.Clone();
            to.m_Date = (DateTime[])from.m_Date.Clone();
            to.m_bErr_Use_Null_Schedule = (bool[])from.m_bErr_Use_Null_Schedule.Clone();
            to.m_bDate_Out_Of_Range = (bool[])from.m_bDate_Out_Of_Range.Clone();
            to.m_iRepeat_Num = (Int32[])from.m_iRepeat_Num.Clone();
        }
    }
}
