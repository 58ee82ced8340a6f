/*
 * Holds one day-level state record: seven check flags, an integer index, an enable flag, three
 * overlap flags, three error messages and two error flags, all set to zero, false or empty by the
 * constructor.
 */
using System;
using System.Windows.Forms;

namespace Schedule_in_PC
{
    public class Day
    {
        public Int32 m_iPS;
        public bool m_bTotalEnable;
        public bool[] m_bCheck_Day;             //  체크 여부

        public bool[] m_bOverlapWith = new bool[3];

        public string[] ErrMsg = new string[3];

        public bool m_bErr_Null_Enable;
        public bool m_bErr_Use_Null_Schedule;



        public Day()
        {
            // Seven entries, indexed 0 to 6 by the loop below.
            m_bCheck_Day = new bool[7];

            m_iPS = 0;
            m_bTotalEnable = false;

            for (int i = 0; i < 7; i++)
            {
                m_bCheck_Day[i] = false;
            }

            m_bOverlapWith[0] = m_bOverlapWith[1] = m_bOverlapWith[2] = false;
            // Empty strings rather than null, so code reading ErrMsg gets a non-null string.
            ErrMsg[0] = ErrMsg[1] = ErrMsg[2] = "";
            m_bErr_Null_Enable = false;
            m_bErr_Use_Null_Schedule = false;
        }
    }
}
