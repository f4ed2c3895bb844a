using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MXP_A5_VB2010;

namespace MXP.Tests
{
    /// <summary>
    /// Opens Form1 as the program's start does and drives it through its own controls: clicks its
    /// buttons, lets its own timer tick by pumping the message loop, reads its boxes. Message boxes
    /// the form opens are answered and their captions and texts kept.
    /// </summary>
    public sealed class Form1Driver : IDisposable
    {
        public readonly Form1 Form = new Form1();
        public readonly List<string> Messages = new List<string>();
        private readonly System.Windows.Forms.Timer answerer = new System.Windows.Forms.Timer { Interval = 20 };

        public Form1Driver()
        {
            answerer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != Form).ToList())
                {
                    Messages.Add(f.Text + ": " + string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)) + MessageText(f));
                    f.Close();
                }
            };
            answerer.Start();
            Form.Show();
            Pump(50);
        }

        // Mono's message box draws its text rather than holding it in a control.
        private static string MessageText(Form f)
        {
            var field = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            return field == null ? "" : " " + field.GetValue(f);
        }

        public T Get<T>(string name) where T : Control => (T)Form.Controls.Find(name, true).Single();

        public string Text(string name) => Get<Control>(name).Text;

        public void Type(string name, object text) => Get<TextBox>(name).Text = Convert.ToString(text, System.Globalization.CultureInfo.InvariantCulture);

        public void Check(string name, bool on = true) => Get<CheckBox>(name).Checked = on;

        public void Click(string name)
        {
            Get<Button>(name).PerformClick();
            Pump(0);
        }

        /// <summary>Pumps the form's message loop (its timer ticks every 50 ms) for a while.</summary>
        public void Pump(int ms)
        {
            var watch = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                Thread.Sleep(5);
            } while (watch.ElapsedMilliseconds < ms);
        }

        /// <summary>Pumps until the box shows the text, or fails after the time-out.</summary>
        public void WaitFor(string name, string text, int ms = 5000) =>
            WaitUntil(name, t => t == text, $"'{text}'", ms);

        /// <summary>Pumps until the box's text passes the test, or fails after the time-out.</summary>
        public void WaitUntil(string name, Func<string, bool> test, string what, int ms = 5000)
        {
            var watch = Stopwatch.StartNew();
            while (!test(Text(name)))
            {
                if (watch.ElapsedMilliseconds > ms)
                    throw new Xunit.Sdk.XunitException($"{name} shows '{Text(name)}', not {what}, after {ms} ms");
                Pump(10);
            }
        }

        public void InitKernel()
        {
            Click("Btn_InitKernel");
            Pump(120);
        }

        public void Dispose()
        {
            Form.Close();
            Pump(20);
            answerer.Stop();
            Form.Dispose();
        }
    }
}
