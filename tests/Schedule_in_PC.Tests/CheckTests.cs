/*
 * Puts settings straight into Form1.schedule and checks which clashes Save refuses and how the
 * Error_List window words them. In each test the settings are built with Enabled_season and
 * possibly Special_dates, and Refused shows they are rejected. One field is then corrected and
 * Saved shows the same settings are accepted. Form1Test supplies a fresh Form1 and a temp file for
 * each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Schedule_in_PC.Tests
{
    /// <summary>
    /// Save refuses settings whose day types, special dates or seasons clash, lists why, and
    /// saves them once mended.
    /// </summary>
    public class CheckTests : Form1Test
    {
        /// <summary>Target 1 enabled with one enabled season whose normal day runs on Sunday.</summary>
        Season Enabled_season(int sea)
        {
            // New runs first so that Form1.schedule holds fresh targets, which are then edited in
            // place through the references taken below.
            Ui.Click(form, "Btn_New_Click");
            Form1.schedule[0].m_bTotalEnable = true;
            Season season = Form1.schedule[0].m_Season[sea];
            season.m_bTotalEnable = true;
            season.m_PS[0].m_bCheck_Period[0] = season.m_PS[0].m_bUsed = true;
            season.m_PS[0].m_iHour_To[0] = 1;
            // m_Day[0] is the normal day and m_bCheck_Day[0] is Sunday, as the first test's
            // messages show; m_Day[1] and m_Day[2] are Holiday 1 and Holiday 2, and index 6 is
            // Saturday.
            season.m_Day[0].m_bTotalEnable = season.m_Day[0].m_bCheck_Day[0] = true;
            return season;
        }

        /// <summary>
        /// Fills slots 0 to n-1 of the season's special day, marking each one modified and checked;
        /// messages number slots from 1, so dates[2] is reported as date 3.
        /// </summary>
        Special_Day Special_dates(Season season, params DateTime[] dates)
        {
            Special_Day special = season.m_Special_Day;
            special.m_bTotalEnable = true;
            for (int i = 0; i < dates.Length; i++)
            {
                special.m_Date[i] = dates[i];
                special.m_bDate_modified[i] = special.m_bCheck_Date[i] = true;
            }
            return special;
        }

        /// <summary>
        /// Single fails the test unless Save opened exactly one Error_List window. The window is
        /// closed before returning, and the missing file shows that the save dialog was never
        /// reached.
        /// </summary>
        string[] Refused()
        {
            Ui.Click(form, "Btn_Save_Click");
            Error_List list = Application.OpenForms.OfType<Error_List>().Single();
            string[] messages = Ui.Find<ListBox>(list, "List_Err").Items.Cast<string>().ToArray();
            list.Close();
            Assert.False(File.Exists(file));
            return messages;
        }

        /// <summary>
        /// The queued answers are the save dialog, which takes the test's file, then OK for the box
        /// shown after saving.
        /// </summary>
        void Saved()
        {
            Ui.Answer(Ui.File(form, "saveFileDialog1", file), Ui.Reply(DialogResult.OK));
            Ui.Click(form, "Btn_Save_Click");
            Assert.True(File.Exists(file));
        }

        [Fact]
        public void Two_day_types_on_one_weekday_are_refused_until_one_moves()
        {
            Season season = Enabled_season(0);
            season.m_Day[1].m_bTotalEnable = season.m_Day[1].m_bCheck_Day[0] = true;
            season.m_Day[2].m_bTotalEnable = season.m_Day[2].m_bCheck_Day[0] = season.m_Day[2].m_bCheck_Day[6] = true;
            season.m_Day[0].m_bCheck_Day[6] = true;
            // The first two lines are headers for the target and its season, Always. Each clashing
            // pair is reported once, with shared weekdays listed from Sunday to Saturday.
            Assert.Equal(new[] { "Target 1:", "Season Always:",
                                 "[Normal day] overlaps [Holiday 1] on [Sunday].",
                                 "[Normal day] overlaps [Holiday 2] on [Sunday, Saturday].",
                                 "[Holiday 1] overlaps [Holiday 2] on [Sunday]." }, Refused());

            // Moving Holiday 1 to Monday and disabling Holiday 2 leaves no weekday in two enabled
            // day types, so a disabled day type takes no part in the check.
            season.m_Day[1].m_bCheck_Day[0] = false;
            season.m_Day[1].m_bCheck_Day[1] = true;
            season.m_Day[2].m_bTotalEnable = false;
            Saved();
        }

        [Fact]
        public void A_checked_special_date_outside_its_season_is_refused()
        {
            Season season = Enabled_season(1);
            season.m_Date_From = new DateTime(2027, 1, 1);
            season.m_Date_To = new DateTime(2027, 6, 30);
            // Jul 4 lies past the Jun 30 end. Date 2 is unchecked, so only date 1 is reported;
            // after the end moves to Jul 31, Aug 1 is still outside but the save passes.
            Special_Day special = Special_dates(season, new DateTime(2027, 7, 4), new DateTime(2027, 8, 1));
            special.m_bCheck_Date[1] = false;
            Assert.Equal("[Special day] date 1 is outside the range of season.", Refused().Last());

            season.m_Date_To = new DateTime(2027, 7, 31);
            Saved();
        }

        [Fact]
        public void An_every_year_season_across_the_year_end_holds_the_dates_on_both_sides()
        {
            Season season = Enabled_season(1);
            season.m_bEveryYear = true;
            // From Nov 1 to Feb 28 wraps the year end, so Dec 24 and Jan 10 fall inside while Jun
            // 1 (date 3) does not. The To year being earlier than the From year is not refused.
            season.m_Date_From = new DateTime(2026, 11, 1);
            season.m_Date_To = new DateTime(2026, 2, 28);
            Special_dates(season, new DateTime(2026, 12, 24), new DateTime(2027, 1, 10), new DateTime(2027, 6, 1));
            Assert.Equal("[Special day] date 3 is outside the range of season.", Refused().Last());

            // Moving date 3 to Feb 28, the season's last day, is accepted, so the end date counts
            // as inside.
            season.m_Special_Day.m_Date[2] = new DateTime(2027, 2, 28);
            Saved();
        }

        [Fact]
        public void Overlapping_seasons_stay_refused_when_a_later_pair_with_an_every_year_season_does_not_overlap()
        {
            Season first = Enabled_season(1), second = Enabled_season(2), every = Enabled_season(3);
            first.m_Date_From = new DateTime(2027, 1, 1);
            first.m_Date_To = new DateTime(2027, 3, 31);
            second.m_Date_From = new DateTime(2027, 3, 1);
            second.m_Date_To = new DateTime(2027, 5, 31);
            every.m_bEveryYear = true;
            every.m_Date_From = new DateTime(2027, 6, 1);
            every.m_Date_To = new DateTime(2027, 8, 31);
            // Seasons 1 and 2 share March, while the every-year June to August season overlaps
            // neither; the earlier clash must still be reported.
            Assert.Contains("[Season 1] overlaps the period of [Season 2].", Refused());

            // With season 2 starting Apr 1, the day after season 1 ends, the seasons touch but no
            // longer overlap, and the save passes.
            second.m_Date_From = new DateTime(2027, 4, 1);
            Saved();
        }

        [Fact]
        public void Special_dates_on_one_day_are_refused_as_groups()
        {
            Season season = Enabled_season(1);
            season.m_bEveryYear = true;
            // Dates 1, 3 and 5 are May 1 in 2026, 2027 and 2028, yet they form a single group;
            // dates 2 and 4 are both Jul 4. Skip(2) drops the two header lines.
            Special_dates(season, new DateTime(2026, 5, 1), new DateTime(2026, 7, 4), new DateTime(2027, 5, 1),
                          new DateTime(2026, 7, 4), new DateTime(2028, 5, 1));
            Assert.Equal(new[] { "[Special day] : [date 1] and [date 3] and [date 5] use the same date [May/01].",
                                 "[Special day] : [date 2] and [date 4] use the same date [Jul/04]." }, Refused().Skip(2));

            // Clearing the modified flag of dates 3, 4 and 5 leaves May 1 and Jul 4 once each, so
            // unmodified slots are not compared.
            season.m_Special_Day.m_bDate_modified[2] = season.m_Special_Day.m_bDate_modified[3] = season.m_Special_Day.m_bDate_modified[4] = false;
            Saved();
        }
    }
}
