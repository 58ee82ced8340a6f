/*
 * Runs Form1's Send, Get and controller clock commands against the Controller from PAC_StandIn, on
 * the loopback address. The StandIn fixture starts one controller for the whole class and stops it
 * after all the tests have run. The constructor clears the controller's stored settings and clock
 * offset so each test begins alike. Results come back from Form1's worker threads as message
 * boxes, so Last_message pumps messages with Ui.Until until a new one is recorded.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using PAC_StandIn;
using Xunit;

namespace Schedule_in_PC.Tests
{
    /// <summary>The controller stand-in on 127.0.0.1, port Form1.PORTNUM, password 1234.</summary>
    public class StandIn : IDisposable
    {
        public readonly Controller Pac = new Controller(IPAddress.Loopback, 49495, 1234, TimeSpan.Zero);

        public StandIn()
        {
            Pac.Start();
        }

        public void Dispose()
        {
            Pac.Stop();
        }
    }

    /// <summary>Send, Get and time synchronization, through Form1's own threads.</summary>
    public class NetworkTests : Form1Test, IClassFixture<StandIn>
    {
        readonly Controller pac;

        public NetworkTests(StandIn standIn)
        {
            // xUnit passes in the shared fixture, so state left by one test must be reset here.
            pac = standIn.Pac;
            pac.Settings = null;
            pac.ClockOffset = TimeSpan.Zero;
        }

        /// <summary>
        /// Counts first, so only a message recorded after the call is returned; Until fails the
        /// assert after 20 seconds.
        /// </summary>
        string Last_message()
        {
            int count = Ui.Messages.Count;
            Assert.True(Ui.Until(() => Ui.Messages.Count > count));
            return Ui.Messages.Last();
        }

        void Send(string pwd)
        {
            Ui.Click(form, "Btn_New_Click");
            Form1.schedule[3].m_iInteger = 77;
            Ui.Find<TextBox>(form, "Text_Title").Text = "Sent";
            // The answers come in the order the dialogs open: Yes to save first, the save dialog,
            // OK to the saving box, the controller's address and password, then OK to the result.
            Ui.Answer(Ui.Reply(DialogResult.Yes), Ui.File(form, "saveFileDialog1", file), Ui.Reply(DialogResult.OK),
                      Ui.Controller("127.0.0.1", pwd, false), Ui.Reply(DialogResult.OK));
            Ui.Click(form, "Btn_SendFile_Click");
        }

        /// <summary>
        /// Records the thread that changes the title box during a Get.
        /// </summary>
        int titleThread;

        void Get(string pwd)
        {
            // Get starts a new Form1, which clears Ui.Messages, so loaded values cannot have come
            // from the form that sent them.
            Ui.Close(form);
            form = Ui.Start();
            Ui.Find<TextBox>(form, "Text_Title").TextChanged += delegate { titleThread = Thread.CurrentThread.ManagedThreadId; };
            Ui.Answer(Ui.Controller("127.0.0.1", pwd, false), Ui.Reply(DialogResult.OK));
            Ui.Click(form, "Btn_GetFile_Click");
        }

        [Fact]
        public void Send_then_Get_bring_back_the_same_settings()
        {
            Send("1234");
            Assert.Equal("Send file success.", Last_message());
            Assert.Equal(File.ReadAllBytes(file), pac.Settings);

            Get("1234");
            Assert.Equal("Receive file success.", Last_message());
            Assert.Equal(77, Form1.schedule[3].m_iInteger);
            Assert.Equal("Sent", Ui.Find<TextBox>(form, "Text_Title").Text);
            Assert.Equal(Thread.CurrentThread.ManagedThreadId, titleThread); // the form's own thread
            // After a Get, the target list page is shown.
            Assert.True(Ui.Get<Button[]>(form, "Btn_Target")[9].Visible);
        }

        [Fact]
        public void A_Get_that_the_controller_cuts_short_fails()
        {
            // In the stand-in's place, a peer that announces 5000 bytes and closes without them. The
            // Get starts from the target list, where Btn_GetFile_Click does not wait for it.
            pac.Stop();
            TcpListener peer = new TcpListener(IPAddress.Loopback, 49495);
            peer.Start();
            new Thread(() =>
            {
                using (TcpClient client = peer.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    stream.Write(new byte[4], 0, 4);
                    stream.Read(new byte[6], 0, 6);
                    stream.Write(BitConverter.GetBytes(5000), 0, 4);
                }
            }) { IsBackground = true }.Start();
            try
            {
                Ui.Click(form, "Btn_New_Click");
                Ui.Answer(Ui.Controller("127.0.0.1", "1234", false), Ui.Reply(DialogResult.OK));
                Ui.Click(form, "Btn_GetFile_Click");
                Assert.Equal("Receive file error.", Last_message());
            }
            finally
            {
                // Gives the port back to the fixture's controller so the class's later tests find
                // it listening.
                peer.Stop();
                pac.Start();
            }
        }

        [Fact]
        public void A_wrong_password_is_refused_on_Send_Get_and_time()
        {
            Send("4321");
            Assert.NotEqual("Send file success.", Last_message());
            // A refused Send stores nothing on the controller.
            Assert.Null(pac.Settings);

            // The stored bytes give Get something to fetch, so its failure comes from the
            // password.
            pac.Settings = new byte[] { 1 };
            Get("4321");
            Assert.Equal("Incorrect password.", Last_message());
            // Get started a new form, so the 77 from Send is absent.
            Assert.Equal(0, Form1.schedule[3].m_iInteger);

            Ui.Answer(Ui.Controller("127.0.0.1", "4321", false), Ui.Reply(DialogResult.OK));
            Ui.Click(form, "Btn_PAC_Time_Click");
            // Get's restart cleared Messages, so only its refusal and the time command's refusal
            // are recorded.
            Assert.Equal(new[] { "Incorrect password.", "Incorrect password." }, Ui.Messages);
            Assert.DoesNotContain(Ui.Seen, f => f is PAC_Time);
        }

        [Fact]
        public void The_time_dialog_shows_the_controllers_clock_and_sets_it_to_the_PCs()
        {
            // A one-day offset puts the controller's clock on tomorrow's date, which the label
            // must show before Sync.
            pac.ClockOffset = TimeSpan.FromDays(1);
            string shown = null;
            Ui.Answer(Ui.Controller("127.0.0.1", "1234", false),
                      Ui.On<PAC_Time>(t =>
                      {
                          shown = Ui.Find<Label>(t, "Lab_PAC_Time").Text;
                          Ui.Click(t, "Btn_Sync");
                          Ui.Click(t, "Btn_Close");
                      }),
                      Ui.Reply(DialogResult.OK));
            Ui.Click(form, "Btn_PAC_Time_Click");
            Assert.StartsWith(DateTime.Now.AddDays(1).ToString("yyyy/MM/dd"), shown);
            Assert.Equal("Synchronization success.", Ui.Messages.Single());
            // After Sync, the controller's clock is within -1 to 2 seconds of the PC's.
            Assert.InRange((DateTime.Now - pac.Clock).TotalSeconds, -1, 2);
        }

        [Fact]
        public void A_remembered_IP_and_password_are_offered_at_the_next_start()
        {
            Ui.Answer(Ui.Controller("127.0.0.1", "1234", true), Ui.On<PAC_Time>(t => Ui.Click(t, "Btn_Close")));
            Ui.Click(form, "Btn_PAC_Time_Click");
            Ui.Close(form);
            // Clearing the static values means the fields below must come from what the new Form1
            // loads.
            PAC_info.Last_IP = PAC_info.Last_Pwd = null;
            Form1.RememberPassword = false;

            // Form1 is built directly rather than through Ui.Start, which would delete
            // Schedule_info.bin.
            form = new Form1();
            PAC_info info = new PAC_info("Controller info");
            Assert.Equal("127.0.0.1", Ui.Find<TextBox>(info, "Text_IP").Text);
            Assert.Equal("1234", Ui.Find<TextBox>(info, "Text_Pwd").Text);
            Assert.True(Ui.Find<CheckBox>(info, "Check_Remember").Checked);
            info.Dispose();
        }
    }
}
