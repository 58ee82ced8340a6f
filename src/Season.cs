using System;

namespace Schedule_in_PC
{
    /// <summary>
    /// One season of a target: its dates, three day types, special days and five period settings.
    /// Season 0 is "Always" and ignores its dates.
    /// </summary>
    public class Season
    {
        public bool m_bTotalEnable;
        public bool m_bEveryYear;
        public DateTime m_Date_From;
        public DateTime m_Date_To;
        public Day[] m_Day;
        public Special_Day m_Special_Day;
        public PeriodSetting[] m_PS;

        /// <summary>
        /// Overlap with seasons 1 to 4, indexed by season number minus 1.
        /// </summary>
        public bool[] m_bOverlapWith = new bool[4];
        public bool Errper;
        public bool m_bErrYear;
        public bool m_bErr_Null_Enable;

        public Season()
        {
            // A new season covers the current year, so From is before To as Error_Season_Period
            // wants, and the From and To calendars have a valid range.
            m_Date_From = new DateTime(DateTime.Today.Year, 1, 1);
            m_Date_To = new DateTime(DateTime.Today.Year, 12, 31);

            m_Day = new Day[3];
            for (int i = 0; i < 3; i++)
                m_Day[i] = new Day();
            m_Special_Day = new Special_Day();
            m_PS = new PeriodSetting[5];
            for (int i = 0; i < 5; i++)
                m_PS[i] = new PeriodSetting();
        }
    }
}
