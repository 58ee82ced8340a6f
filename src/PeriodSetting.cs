using System;
using System.Windows.Forms;

namespace Schedule_in_PC
{
    /// <summary>
    /// Parallel fixed-size arrays: index i across every array describes the same period, so all
    /// must stay Form1.PSNUM long and be updated together.
    /// </summary>
    public class PeriodSetting
    {
        public bool[] m_bCheck_Period;
        public Int32[] m_iHour_From;
        public Int32[] m_iMinute_From;
        public Int32[] m_iHour_To;
        public Int32[] m_iMinute_To;

        public bool[] m_bBoolean;
        public Int32[] m_iInteger;
        public double[] m_dReal;

        public bool m_bUsed;

        /// <summary>
        /// Per-period error flags; constructors only ever set them to false or copy them, never
        /// compute them.
        /// </summary>
        public bool[] m_bErrPer;

        public PeriodSetting()
        {
            m_bCheck_Period = new bool[Form1.PSNUM];

            m_iHour_From = new Int32[Form1.PSNUM];
            m_iMinute_From = new Int32[Form1.PSNUM];
            m_iHour_To = new Int32[Form1.PSNUM];
            m_iMinute_To = new Int32[Form1.PSNUM];

            m_bBoolean = new bool[Form1.PSNUM];
            m_iInteger = new Int32[Form1.PSNUM];
            m_dReal = new double[Form1.PSNUM];

            m_bErrPer = new bool[Form1.PSNUM];

            m_bUsed = false;

            // Redundant with the zero defaults of new arrays, but keeps every slot visibly reset.
            for (int i = 0; i < Form1.PSNUM; i++)
            {
                m_bCheck_Period[i] = false;

                m_iMinute_From[i] = m_iHour_From[i] = 0;
                m_iHour_To[i] = m_iMinute_To[i] = 0;

                m_bBoolean[i] = false;
                m_iInteger[i] = 0;
                m_dReal[i] = 0;

                m_bErrPer[i] = false;
            }
        }

        /// <summary>
        /// Deep copy: fresh arrays are allocated and filled element by element, so editing the copy
        /// never touches Sample. Sample must be non-null with arrays at least Form1.PSNUM long, or
        /// this throws.
        /// </summary>
        public PeriodSetting(PeriodSetting Sample)
        {
            m_bCheck_Period = new bool[Form1.PSNUM];
            
            m_iHour_From = new Int32[Form1.PSNUM];
            m_iMinute_From = new Int32[Form1.PSNUM];
            m_iHour_To = new Int32[Form1.PSNUM];
            m_iMinute_To = new Int32[Form1.PSNUM];

            m_bBoolean = new bool[Form1.PSNUM];
            m_iInteger = new Int32[Form1.PSNUM];
            m_dReal = new double[Form1.PSNUM];

            m_bErrPer = new bool[Form1.PSNUM];

            for (int i = 0; i < Form1.PSNUM; i++)
            {
                m_bCheck_Period[i] = Sample.m_bCheck_Period[i];

                m_iHour_From[i] = Sample.m_iHour_From[i];
                m_iMinute_From[i] = Sample.m_iMinute_From[i];
                m_iHour_To[i] = Sample.m_iHour_To[i];
                m_iMinute_To[i] = Sample.m_iMinute_To[i];

                m_bBoolean[i] = Sample.m_bBoolean[i];
                m_iInteger[i] = Sample.m_iInteger[i];
                m_dReal[i] = Sample.m_dReal[i];

                m_bErrPer[i] = Sample.m_bErrPer[i];
            }

            // Copied too, so a copy keeps the used mark of its source.
            m_bUsed = Sample.m_bUsed;
        }

    }
}
