using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Garvozo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Garvozo.Tests
{
    /// <summary>
    /// The program as a user has it: Program.Main on its own UI thread, through SerialEvents as the
    /// README starts it. A timer of the UI thread reads and closes each message box, and answers a
    /// file dialog with the path given to <see cref="FileAnswer"/>.
    /// </summary>
    public sealed class App : IDisposable
    {
        /// <summary>Where Form1_Load keeps the config under Mono: its path is a file name in the working folder.</summary>
        public static readonly string ConfigPath = Path.GetFullPath(@"\Config_V1.0.1.xml");
        public readonly Form1 Form;
        public readonly BlockingCollection<string> Messages = new BlockingCollection<string>();
        public string FileAnswer;
        readonly Thread ui;

        /// <summary>Starts the program, from no saved config unless <paramref name="keepConfig"/>.</summary>
        public App(bool keepConfig = false)
        {
            if (!keepConfig)
                File.Delete(ConfigPath);
            Device.Control("{}");
            ui = new Thread(() => SerialEvents.Run(typeof(Form1).Assembly));
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Form1 form = null;
            Wait(() => (form = Application.OpenForms.OfType<Form1>().FirstOrDefault()) != null && form.Visible);
            Form = form;
            // Form1_Load has run once the message loop goes idle; a call sent before may run inside it.
            var loaded = new ManualResetEventSlim();
            EventHandler idle = null;
            idle = (s, e) => { Application.Idle -= idle; loaded.Set(); };
            Ui(() => Application.Idle += idle);
            Assert.True(loaded.Wait(10000), "the window never went idle");
            Ui(() =>
            {
                var watch = new System.Windows.Forms.Timer { Interval = 50 };
                watch.Tick += (s, e) => Answer();
                watch.Start();
            });
        }

        void Answer()
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().ToList())
            {
                string type = box.GetType().FullName;
                if (type.EndsWith("MessageBoxForm"))
                {
                    Messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                    box.Close();
                }
                else if (type.EndsWith("CommonDialog+DialogForm") && FileAnswer != null)
                {
                    // The file name box; the filter box beside it is a drop-down list.
                    Find<ComboBox>(box, c => c.GetType() == typeof(ComboBox) && c.DropDownStyle != ComboBoxStyle.DropDownList).Text = FileAnswer;
                    FileAnswer = null;
                    Find<Button>(box, b => b.Text == "Open" || b.Text == "Save").PerformClick();
                }
            }
        }

        static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                T found = c as T != null && match((T)c) ? (T)c : Find(c, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        public T Get<T>(string name) where T : Control
        {
            return (T)Form.Controls.Find(name, true)[0];
        }

        public void Ui(Action action)
        {
            Form.Invoke(action);
        }

        public R Ui<R>(Func<R> func)
        {
            return (R)Form.Invoke(func);
        }

        public void Click(string button)
        {
            Ui(() => Get<Button>(button).PerformClick());
        }

        public void Menu(string item)
        {
            Ui(() => ((ToolStripMenuItem)Form.MainMenuStrip.Items[0]).DropDownItems[item].PerformClick());
        }

        public void Check(string box, bool value)
        {
            Ui(() => Get<CheckBox>(box).Checked = value);
        }

        public string Text(string control)
        {
            return Ui(() => Get<Control>(control).Text);
        }

        /// <summary>Picks the device stand-in's port in the list and presses Open.</summary>
        public void Connect()
        {
            int frames = int.Parse(Device.State("frames"));
            Ui(() => Get<ComboBox>("CboxPortName").SelectedItem = Device.Port);
            Click("btnSportSwi");
            Wait(() => Text("versionL") != "");
            // The mode query follows the version query one second later.
            Wait(() => int.Parse(Device.State("frames")) >= frames + 2);
            Device.Quiet();
        }

        /// <summary>The next message box's text, or null when none shows within the time.</summary>
        public string Message(int seconds = 10)
        {
            string text;
            if (!Messages.TryTake(out text, seconds * 1000))
                return null;
            // The box's modal loop ends a moment after the box closes; a box shown before that
            // may close at once.
            Thread.Sleep(300);
            return text;
        }

        public static void Wait(Func<bool> condition, int seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            // A message box's modal loop ends a moment after the box closes; the window closed
            // inside that loop would leave Application.Run running with no window.
            Thread.Sleep(300);
            if (ui.IsAlive)
                Ui(() => Form.Close());
            ui.Join(10000);
        }
    }
}
