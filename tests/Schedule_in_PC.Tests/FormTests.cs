/*
 * Drives Form1's pages and dialogs through Ui. Each test calls handlers by name and queues answers
 * to the modal dialogs they open. It then reads Form1.schedule, Target's static name tables or
 * control texts to see what was stored. Saving and opening use the per-test file from Form1Test,
 * and a dialog left without an answer is cancelled and noted in Ui.Messages. Open_target,
 * Open_special_day and Edit_period hold steps shared by several tests.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Schedule_in_PC.Tests
{
    public class FormTests : Form1Test
    {
        /// <summary>
        /// The target buttons sit in a Form1 field read through reflection on every use, so the
        /// array always belongs to the current form.
        /// </summary>
        Button[] Targets { get { return Ui.Get<Button[]>(form, "Btn_Target"); } }

        [Fact]
        public void Start_shows_the_first_page()
        {
            Assert.True(Ui.Find<Button>(form, "Btn_New").Visible);
            Assert.True(Ui.Find<Button>(form, "Btn_GetFile").Visible);
            Assert.False(Ui.Find<Button>(form, "Btn_Save").Visible);
            // Before New, only the first page's buttons show: no target buttons and no Save.
            Assert.All(Targets, b => Assert.False(b.Visible));
        }

        [Fact]
        public void New_shows_the_ten_targets()
        {
            Ui.Click(form, "Btn_New_Click");
            Assert.Equal(Enumerable.Range(1, 10).Select(i => "Target " + i), Targets.Select(b => b.Text));
            Assert.All(Targets, b => Assert.True(b.Visible));
            Assert.True(Ui.Find<Button>(form, "Btn_SendFile").Visible);
        }

        [Fact]
        public void Save_writes_a_file_that_Open_reads_back()
        {
            // A decimal comma must not change the layout of the file.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            Ui.Click(form, "Btn_New_Click");
            // A negative integer and a real deep inside target 5's tables check that values away
            // from index 0 and of both kinds survive the round trip.
            Form1.schedule[4].m_iInteger = -305;
            Form1.schedule[4].m_Season[2].m_PS[1].m_dReal[14] = 2.5;
            Ui.Find<TextBox>(form, "Text_Title").Text = "Office";
            Ui.Answer(Ui.File(form, "saveFileDialog1", file), Ui.Reply(DialogResult.OK));
            Ui.Click(form, "Btn_Save_Click");
            // Only the success box is recorded, so no other dialog opened during the save.
            Assert.Equal(new[] { "Saving complete." }, Ui.Messages);

            // Replacing target 5 with a fresh Target and clearing the title ensures the values
            // asserted below can only come from the file.
            Form1.schedule[4] = new Target("Target 5");
            Ui.Find<TextBox>(form, "Text_Title").Text = "";
            Ui.Answer(Ui.File(form, "openFileDialog1", file));
            Ui.Click(form, "Btn_Load_Click");
            Assert.Equal(-305, Form1.schedule[4].m_iInteger);
            Assert.Equal(2.5, Form1.schedule[4].m_Season[2].m_PS[1].m_dReal[14]);
            Assert.Equal("Office", Ui.Find<TextBox>(form, "Text_Title").Text);
            // Opening a file leaves the settings marked as unmodified.
            Assert.False(Form1.m_bModified);
        }

        [Fact]
        public void Open_of_a_file_cut_short_says_so_and_resets_to_defaults()
        {
            Ui.Click(form, "Btn_New_Click");
            Form1.schedule[0].m_iInteger = 5;
            Ui.Answer(Ui.File(form, "saveFileDialog1", file), Ui.Reply(DialogResult.OK));
            Ui.Click(form, "Btn_Save_Click");
            // Cutting the saved file to its first 100 bytes makes it end in the middle of the
            // data.
            File.WriteAllBytes(file, File.ReadAllBytes(file).Take(100).ToArray());

            Ui.Answer(Ui.File(form, "openFileDialog1", file), Ui.Reply(DialogResult.OK));
            Ui.Click(form, "Btn_Load_Click");
            Assert.Contains("File format error", Ui.Messages);
            // The 5 written before saving is gone, so nothing from the partial read is kept.
            Assert.Equal(0, Form1.schedule[0].m_iInteger);
        }

        void Open_target(int index)
        {
            Ui.Click(form, "Btn_New_Click");
            // The target's button is passed as sender so that the handler knows which target to
            // open.
            Ui.Click(form, "Btn_Target_Click", Targets[index]);
            Ui.Check(form, "Check_Sch_En");
        }

        [Fact]
        public void A_target_keeps_its_enable_and_default_values()
        {
            Open_target(2);
            Assert.Equal("Target 3", Ui.Find<CheckBox>(form, "Check_Sch_En").Text);
            Ui.Find<ComboBox>(form, "Cbo_Dv").Text = "ON";
            Ui.Find<TextBox>(form, "Text_Integer").Text = "42";
            Ui.Find<TextBox>(form, "Text_Real").Text = "1.5";
            // Back writes the page's fields into the target: "ON" becomes m_bBoolean, and the
            // texts are parsed into the integer and real defaults.
            Ui.Click(form, "Btn_Back_Click");

            Assert.True(Form1.schedule[2].m_bTotalEnable && Form1.schedule[2].m_bBoolean);
            Assert.Equal(42, Form1.schedule[2].m_iInteger);
            Assert.Equal(1.5, Form1.schedule[2].m_fReal);
            // The target's button then carries a trailing asterisk.
            Assert.Equal("Target 3 *", Targets[2].Text);
        }

        [Fact]
        public void A_default_integer_that_overflows_is_refused_with_a_message()
        {
            Open_target(0);
            // 99999999999 exceeds int's maximum of 2147483647. The OK reply answers the error box,
            // and the target keeps its previous 0.
            Ui.Find<TextBox>(form, "Text_Integer").Text = "99999999999";
            Ui.Answer(Ui.Reply(DialogResult.OK));
            Ui.Click(form, "Btn_Back_Click");
            Assert.StartsWith("Default integer value of [Target 1] overflows.", Ui.Messages.Single());
            Assert.Equal(0, Form1.schedule[0].m_iInteger);
        }

        [Fact]
        public void A_season_takes_its_dates_from_the_calendar_and_every_year_hides_the_year()
        {
            Open_target(0);
            // Btn_Sea[1] as sender opens the second season, m_Season[1].
            Ui.Click(form, "Button_Season_Click", Ui.Get<Button[]>(form, "Btn_Sea")[1]);
            Ui.Check(form, "Check_Sea_En");
            Ui.Answer(Ui.Calendar(new DateTime(2027, 6, 30)));
            // The end date is set before the start, so Btn_From must accept a start that precedes
            // an end already set.
            Ui.Click(form, "Btn_To_Click");
            Ui.Answer(Ui.Calendar(new DateTime(2027, 3, 1)));
            Ui.Click(form, "Btn_From_Click");
            Season season = Form1.schedule[0].m_Season[1];
            Assert.Equal(new DateTime(2027, 3, 1), season.m_Date_From);
            Assert.Equal(new DateTime(2027, 6, 30), season.m_Date_To);
            Assert.Equal("2027/Mar/01", Ui.Find<Label>(form, "Lab_Date_From").Text);

            // Turning on every-year disables the start date button and drops the year from the
            // label.
            Ui.Check(form, "Check_Sea_Ev");
            Assert.True(season.m_bEveryYear);
            Assert.False(Ui.Find<Button>(form, "Btn_From").Enabled);
            Assert.Equal("Mar/01", Ui.Find<Label>(form, "Lab_Date_From").Text);
        }

        [Fact]
        public void A_day_type_keeps_its_weekdays_and_schedule()
        {
            Open_target(0);
            Ui.Check(form, "Check_Sea_En");
            RadioButton[] days = Ui.Get<RadioButton[]>(form, "Rad_Day");
            days[1].Checked = true;
            Assert.Equal("Holiday 1", Ui.Find<CheckBox>(form, "Check_Day_En").Text);
            Ui.Check(form, "Check_Day_En");
            Ui.Check(form, "Check_Sun");
            // Cbo_Sch index 2 is stored as m_iPS 2.
            Ui.Find<ComboBox>(form, "Cbo_Sch").SelectedIndex = 2;
            // Selecting the normal day again stores Holiday 1's edits. Its radio text then names
            // schedule index 2 as Schedule 3.
            days[0].Checked = true;

            Day day = Form1.schedule[0].m_Season[0].m_Day[1];
            Assert.True(day.m_bTotalEnable && day.m_bCheck_Day[0] && !day.m_bCheck_Day[1]);
            Assert.Equal(2, day.m_iPS);
            Assert.Equal("Holiday 1 (Schedule 3 !!!)", days[1].Text);
        }

        void Open_special_day()
        {
            Open_target(0);
            // Rad_Day[3] opens the special day page.
            Ui.Get<RadioButton[]>(form, "Rad_Day")[3].Checked = true;
        }

        [Fact]
        public void A_special_date_added_through_the_calendar_is_saved()
        {
            Open_special_day();
            // The Holiday3 step clicks Add, whose calendar is answered by the second step, then
            // Save, whose question gets Yes. These actions run from Holiday3's message loop, which
            // is why the later dialogs can be answered.
            Ui.Answer(Ui.On<Holiday3>(h => { Ui.Click(h, "Btn_Add"); Ui.Click(h, "Btn_Save"); }),
                      Ui.Calendar(new DateTime(2027, 5, 1)), Ui.Reply(DialogResult.Yes));
            Ui.Click(form, "Btn_Date_Click");
            Special_Day special = Form1.schedule[0].m_Season[0].m_Special_Day;
            Assert.Equal(new DateTime(2027, 5, 1), special.m_Date[0]);
            // Only slot 0 is filled, modified and checked; slot 1 stays untouched.
            Assert.True(special.m_bDate_modified[0] && special.m_bCheck_Date[0] && !special.m_bDate_modified[1]);
        }

        [Fact]
        public void Special_dates_left_by_Exit_are_not_saved()
        {
            Open_special_day();
            Ui.Answer(Ui.On<Holiday3>(h => { Ui.Click(h, "Btn_Add"); Ui.Click(h, "Btn_Exit"); }),
                      Ui.Calendar(new DateTime(2027, 5, 1)), Ui.Reply(DialogResult.Yes));
            Ui.Click(form, "Btn_Date_Click");
            // Leaving Holiday3 by Exit leaves the added date out of the target's special day.
            Assert.False(Form1.schedule[0].m_Season[0].m_Special_Day.m_bDate_modified[0]);
        }

        /// <summary>
        /// Enables the first period from hour index 8 to index 24, applies the test's edit and
        /// clicks Save. If the window is still visible because Save refused it, Cancel closes the
        /// window so the test can go on.
        /// </summary>
        static Func<Form, Action> Edit_period(Action<Period_Setting> edit)
        {
            return Ui.On<Period_Setting>(p =>
            {
                Ui.Get<CheckBox[]>(p, "PS_Enable")[0].Checked = true;
                Ui.Get<ComboBox[]>(p, "PS_Hour_From")[0].SelectedIndex = 8;
                Ui.Get<ComboBox[]>(p, "PS_Hour_To")[0].SelectedIndex = 24;
                edit(p);
                Ui.Click(p, "Btn_Save");
                if (p.Visible) Ui.Click(p, "Btn_Cancel");
            });
        }

        [Fact]
        public void A_period_setting_is_saved_into_the_season()
        {
            Open_target(0);
            Ui.Answer(Edit_period(p => Ui.Get<TextBox[]>(p, "PS_Int")[0].Text = "7"), Ui.Reply(DialogResult.Yes));
            // Btn_Sch2 edits the season's second period setting, m_PS[1].
            Ui.Click(form, "Btn_Sch_Click", Ui.Find<Button>(form, "Btn_Sch2"));
            PeriodSetting ps = Form1.schedule[0].m_Season[0].m_PS[1];
            Assert.True(ps.m_bUsed && ps.m_bCheck_Period[0]);
            // The combo indexes 8 and 24 are stored as hours 8 and 24, with minute 0 and the typed
            // integer 7.
            Assert.Equal(new[] { 8, 24, 0, 7 }, new[] { ps.m_iHour_From[0], ps.m_iHour_To[0], ps.m_iMinute_To[0], ps.m_iInteger[0] });
            Assert.Equal("Schedule 2 *", Ui.Find<Button>(form, "Btn_Sch2").Text);
        }

        [Fact]
        public void A_period_setting_with_a_bad_number_is_refused()
        {
            Open_target(0);
            Ui.Answer(Edit_period(p => Ui.Get<TextBox[]>(p, "PS_Real")[0].Text = "1e"),
                      Ui.Reply(DialogResult.Yes), Ui.Reply(DialogResult.OK));
            Ui.Click(form, "Btn_Sch_Click", Ui.Find<Button>(form, "Btn_Sch1"));
            Assert.Equal("Format error.\nCannot convert 1e to Real.", Ui.Messages[1]);
            // After the refusal, Cancel closes the editor, so the period setting stays unused.
            Assert.False(Form1.schedule[0].m_Season[0].m_PS[0].m_bUsed);
        }

        [Fact]
        public void Copy_from_brings_another_seasons_schedule_into_the_editor()
        {
            Open_target(0);
            PeriodSetting source = Form1.schedule[0].m_Season[1].m_PS[3];
            source.m_bCheck_Period[2] = source.m_bUsed = true;
            source.m_iHour_To[2] = 5;
            source.m_iInteger[2] = 9;
            // Btn_CopyFrom is a field rather than a named child control, so it is clicked
            // directly. The Day_List choice of RBS_1 and RBD_3 selects the source set up above,
            // and the two Yes replies answer the boxes that follow.
            Ui.Answer(Ui.On<Period_Setting>(p => { Ui.Get<Button>(p, "Btn_CopyFrom").PerformClick(); Ui.Click(p, "Btn_Save"); }),
                      Ui.On<Day_List>(d =>
                      {
                          Ui.Find<RadioButton>(d, "RBS_1").Checked = true;
                          Ui.Find<RadioButton>(d, "RBD_3").Checked = true;
                          Ui.Click(d, "Btn_Yes");
                      }),
                      Ui.Reply(DialogResult.Yes), Ui.Reply(DialogResult.Yes));
            Ui.Click(form, "Btn_Sch_Click", Ui.Find<Button>(form, "Btn_Sch1"));
            PeriodSetting copy = Form1.schedule[0].m_Season[0].m_PS[0];
            Assert.True(copy.m_bUsed && copy.m_bCheck_Period[2]);
            Assert.Equal(9, copy.m_iInteger[2]);
            // The edited setting holds the source's values in a separate object.
            Assert.NotSame(source, copy);
        }

        [Fact]
        public void The_check_lists_its_messages_in_the_Error_List_window()
        {
            Ui.Click(form, "Btn_New_Click");
            Form1.schedule[1].m_bTotalEnable = true;
            Ui.Click(form, "Btn_Save_Click");
            Error_List list = Application.OpenForms.OfType<Error_List>().Single();
            // Enabling target 2 with none of its seasons enabled is enough for Save to open the
            // list; the first line names the target.
            Assert.Equal(new[] { "Target 2:", "[Target 2] is enabled, but none of those 5 seasons is enabled." },
                         Ui.Find<ListBox>(list, "List_Err").Items.Cast<string>());
            list.Close();
        }

        [Fact]
        public void Help_about_opens_the_about_dialog()
        {
            Ui.Answer(Ui.On<Help>(h => Ui.Click(h, "Btn_OK")));
            Ui.Click(form, "Btn_Help_Click");
            // The Help window was the only modal dialog opened.
            Assert.IsType<Help>(Ui.Seen.Single());
        }

        [Fact]
        public void Label_Name_txt_names_targets_seasons_days_and_schedules()
        {
            // Form1's constructor reads Label_Name.txt from the program's folder into the static
            // name tables, so the file is edited in place and restored in finally.
            string path = Path.Combine(Application.StartupPath, "Label_Name.txt");
            string[] shipped = File.ReadAllLines(path);
            string[] custom = (string[])shipped.Clone();
            // Only the text before the first ": " is treated as the prefix, so "Boiler: east"
            // keeps its own colon.
            custom[1] = "T2: Boiler: east";
            // With nothing after "S1:", Season 1 keeps its default name.
            custom[11] = "S1:";
            custom[16] = "D2: Sunday";
            custom[23] = "P5: Night";
            File.WriteAllLines(path, custom);
            try
            {
                Form1 named = new Form1();
                Assert.Equal("Boiler: east", Form1.schedule[1].name);
                Assert.Equal("Season 1", Target.m_Season_name[1]);
                Assert.Equal("Sunday", Target.m_Day_name[1]);
                Assert.Equal("Night", Target.m_PeriodSetting_name[4]);
                named.Dispose();

                // A file with only two lines leaves the later names, such as P5's, at their
                // defaults.
                File.WriteAllLines(path, shipped.Take(2));
                new Form1().Dispose();
                Assert.Equal("Schedule 5", Target.m_PeriodSetting_name[4]);
            }
            finally
            {
                File.WriteAllLines(path, shipped);
            }
        }

        [Fact]
        public void Exit_asks_to_save_unsaved_changes()
        {
            Ui.Click(form, "Btn_New_Click");
            Ui.Answer(Ui.Reply(DialogResult.Cancel));
            // The new settings are unsaved, so closing asks first; Cancel keeps the form open.
            form.Close();
            Assert.False(form.IsDisposed);

            Ui.Answer(Ui.Reply(DialogResult.Yes), Ui.File(form, "saveFileDialog1", file), Ui.Reply(DialogResult.OK));
            form.Close();
            // Skip(1) drops the question answered by Cancel. After Yes, the save dialog and its
            // success box come before the form closes.
            Assert.Equal(new[] { "This setting has not saved yet.\nDo you want to save now ?", "Saving complete." }, Ui.Messages.Skip(1));
            Assert.True(File.Exists(file));
            Assert.True(form.IsDisposed);
        }
    }
}
