using System;

namespace Schedule_in_PC
{
    /// <summary>
    /// One of the ten targets: its enable, default values and five seasons. The static names are
    /// shared by all targets; Read_Label_Name replaces them from Label_Name.txt.
    /// </summary>
    public class Target
    {
        public static string[] m_Season_name = new string[5];
        public static string[] m_Day_name = new string[4];
        public static string[] m_PeriodSetting_name = new string[5];

        public string name;
        public bool m_bTotalEnable;
        public bool m_bBoolean;
        public Int32 m_iInteger;
        public double m_fReal;
        public bool m_bErr_Null_Enable;
        public Season[] m_Season;

        static Target()
        {
            for (int i = 0; i < 5; i++)
            {
                m_Season_name[i] = Form1.Season_String(i);
                m_PeriodSetting_name[i] = Form1.PeriodSetting_String(i);
            }
            for (int i = 0; i < 4; i++)
                m_Day_name[i] = Form1.Day_String(i);
        }

        public Target(string name)
        {
            this.name = name;
            m_Season = new Season[5];
            for (int i = 0; i < 5; i++)
                m_Season[i] = new Season();
        }
    }
}
