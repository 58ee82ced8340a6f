using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Schedule_in_PC;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Schedule_in_PC.Tests
{
    /// <summary>A test with Form1 started, and a file of its own to save and open.</summary>
    public abstract class Form1Test : IDisposable
    {
        protected Form1 form = Ui.Start();
        protected readonly string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".txt");
        readonly System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture;

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = culture;
            Ui.Close(form);
            System.IO.File.Delete(file);
        }
    }

    /// <summary>
    /// Drives Form1 as a user would: its handlers are called as its buttons call them, and the
    /// modal dialogs they open are answered, in order, by the steps queued with Answer.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static readonly List<string> Messages = new List<string>();
        public static readonly List<Form> Seen = new List<Form>();
        static readonly List<Func<Form, Action>> steps = new List<Func<Form, Action>>();
        static System.Windows.Forms.Timer timer;

        public static Form1 Start()
        {
            Form1.Cur_Schedule = Form1.Cur_Season = Form1.Cur_Day = 0;
            Form1.RememberPassword = false;
            PAC_info.Last_IP = PAC_info.Last_Pwd = null;
            System.IO.File.Delete(System.IO.Path.Combine(Application.StartupPath, "Schedule_info.bin"));
            Messages.Clear();
            Seen.Clear();
            steps.Clear();
            if (timer != null) timer.Dispose();
            timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate { Step(); };
            timer.Start();
            Form1 form = new Form1();
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Hands the first new dialog to the first queued step; a dialog that is not the step's
        /// own is cancelled and noted, so that a test fails instead of waiting. The step's action
        /// runs from the dialog's message loop, not from the timer, so that it may open further
        /// dialogs.
        /// </summary>
        static void Step()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Modal || !form.Visible || Seen.Contains(form)) continue;
                Action act = steps.Count > 0 ? steps[0](form) : null;
                if (act != null) steps.RemoveAt(0);
                else
                {
                    Messages.Add("Unanswered " + form.GetType().Name);
                    act = () => form.DialogResult = DialogResult.Cancel;
                }
                Seen.Add(form);
                form.BeginInvoke(act);
                return;
            }
        }

        /// <summary>
        /// Queues answers to the next dialogs, in the order they open. Each returns what to do
        /// with a dialog, or null when the dialog is not its own.
        /// </summary>
        public static void Answer(params Func<Form, Action>[] answers)
        {
            steps.AddRange(answers);
        }

        public static bool IsMessageBox(Form form)
        {
            return form.GetType().Name == "MessageBoxForm";
        }

        /// <summary>Records the message box's text and answers it.</summary>
        public static Func<Form, Action> Reply(DialogResult reply)
        {
            return form =>
            {
                if (!IsMessageBox(form)) return null;
                Messages.Add(Get<string>(form, "msgbox_text"));
                return () => form.DialogResult = reply;
            };
        }

        /// <summary>Types the path into Form1's open or save dialog and takes it.</summary>
        public static Func<Form, Action> File(Form1 owner, string dialogField, string path)
        {
            FileDialog dialog = Get<FileDialog>(owner, dialogField);
            return form =>
            {
                if (form != Get<Form>(dialog, "form")) return null;
                return () =>
                {
                    Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
                    Call(dialog, "OnClickOpenSaveButton", null, EventArgs.Empty);
                };
            };
        }

        /// <summary>Acts on a dialog of type T; the action closes it or opens the next one.</summary>
        public static Func<Form, Action> On<T>(Action<T> act) where T : Form
        {
            return form => form is T ? () => act((T)form) : (Action)null;
        }

        public static Func<Form, Action> Calendar(DateTime date)
        {
            return On<Schedule_in_PC.Calendar>(c =>
            {
                Find<DateTimePicker>(c, "dateTimePicker1").Value = date;
                Click(c, "Btn_OK");
            });
        }

        public static Func<Form, Action> Controller(string ip, string pwd, bool remember)
        {
            return On<PAC_info>(info =>
            {
                Find<TextBox>(info, "Text_IP").Text = ip;
                Find<TextBox>(info, "Text_Pwd").Text = pwd;
                Find<CheckBox>(info, "Check_Remember").Checked = remember;
                Click(info, "Btn_OK");
            });
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>Checks a box as a click does: under Mono, setting Checked raises no CheckStateChanged.</summary>
        public static void Check(Control parent, string box)
        {
            Find<CheckBox>(parent, box).CheckState = CheckState.Checked;
        }

        public static void Click(Control parent, string button)
        {
            Find<Button>(parent, button).PerformClick();
        }

        /// <summary>Calls a handler of Form1 the way its control calls it.</summary>
        public static void Click(Form1 form, string handler, object sender = null)
        {
            Call(form, handler, sender ?? form, EventArgs.Empty);
        }

        public static object Call(object target, string method, params object[] args)
        {
            Type type = target.GetType();
            while (!type.GetMethods(Any).Any(m => m.Name == method)) type = type.BaseType;
            try
            {
                return type.GetMethods(Any).Single(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static T Get<T>(object target, string field)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, Any);
                if (info != null) return (T)info.GetValue(target);
            }
            throw new MissingFieldException(field);
        }

        /// <summary>Runs Form1's messages until the condition holds; false after 20 seconds.</summary>
        public static bool Until(Func<bool> condition)
        {
            for (DateTime end = DateTime.Now.AddSeconds(20); DateTime.Now < end; Thread.Sleep(10))
            {
                Application.DoEvents();
                if (condition()) return true;
            }
            return false;
        }

        public static void Close(Form1 form)
        {
            if (form.IsDisposed) return;
            Form1.m_bModified = false;
            steps.Clear();
            Answer(Reply(DialogResult.Yes));
            form.Close();
            steps.Clear();
            form.Dispose();
        }
    }
}
