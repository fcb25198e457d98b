using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace eFileStore.Tests
{
    /// <summary>
    /// The config tool's window over an install folder, with the two services registered there as
    /// the start command registers them; the modal windows it opens are answered in turn.
    /// </summary>
    public class ConfigTool : IDisposable
    {
        const string Services = @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\";
        public readonly Form Form;
        public readonly List<string> Shown = new List<string>();
        readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
        readonly System.Windows.Forms.Timer answerer = new System.Windows.Forms.Timer { Interval = 100 };
        readonly Dictionary<string, object> registered = new Dictionary<string, object>();
        Form last;
        DateTime answered;
        static readonly BlockingCollection<Action> windowWork = WindowThread();

        /// <summary>
        /// Mono's WindowsFormsSynchronizationContext posts through one control, made on the first
        /// thread that made a window, and xunit may run the next test on another thread: so every
        /// window test runs on the one thread of the run, as in the program.
        /// </summary>
        public static void Run(Action test)
        {
            ExceptionDispatchInfo failure = null;
            using (var done = new ManualResetEventSlim())
            {
                windowWork.Add(() =>
                {
                    try { test(); }
                    catch (Exception e) { failure = ExceptionDispatchInfo.Capture(e); }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (failure != null) failure.Throw();
        }

        static BlockingCollection<Action> WindowThread()
        {
            var work = new BlockingCollection<Action>();
            var thread = new Thread(() => { foreach (var test in work.GetConsumingEnumerable()) test(); }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return work;
        }

        public ConfigTool(Install install)
        {
            Register("eFileStore Server Service", install.Dir + "eFileStoreServer.exe");
            Register("eFileStore Client Service", install.Dir + "eFileStoreClient.exe");
            answerer.Tick += Answer;
            answerer.Start();
            Form = new eFileStoreConfig.eFileStoreConfig();
            Form.Show();
            // The load enables the timers once its first refresh is done.
            Until(() => Get<System.Windows.Forms.Timer>("timRefreshServiceStatus").Enabled);
        }

        void Register(string name, string image)
        {
            registered[name] = Registry.GetValue(Services + name, "ImagePath", null);
            Registry.SetValue(Services + name, "ImagePath", "\"" + image + "\"");
        }

        /// <summary>Each answer takes the next modal window that opens: a message box or a dialog.</summary>
        public ConfigTool Answering(params Action<Form>[] each)
        {
            foreach (var answer in each) answers.Enqueue(answer);
            return this;
        }

        public static Action<Form> Press(DialogResult result)
        {
            return f => f.DialogResult = result;
        }

        void Answer(object sender, EventArgs e)
        {
            Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != Form && f.Visible);
            if (top == null) return;
            if (top != last)
            {
                last = top;
                answered = DateTime.Now;
                if (answers.Count == 0) return;
                FieldInfo text = top.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                Shown.Add(text != null ? (string)text.GetValue(top) : top.Text);
                answers.Dequeue()(top);
            }
            else if (DateTime.Now - answered > TimeSpan.FromSeconds(10))
            {
                // A window that no answer was left for is closed, so that the test fails, not hangs.
                Shown.Add("(unanswered) " + top.Text);
                answered = DateTime.Now;
                top.DialogResult = DialogResult.Cancel;
            }
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public T Get<T>(string field) { return Get<T>(Form, field); }

        public static object Call(object owner, string method, params object[] args)
        {
            return owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        public object Call(string method) { return Call(Form, method, null, EventArgs.Empty); }

        /// <summary>Runs the window's messages until the condition holds (10 s at most).</summary>
        public static void Until(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            if (!condition()) throw new TimeoutException("The window did not get there");
        }

        public void Dispose()
        {
            answerer.Dispose();
            if (!Form.IsDisposed) Form.Dispose();
            foreach (var service in registered)
            {
                if (service.Value != null) Registry.SetValue(Services + service.Key, "ImagePath", service.Value);
                else Registry.LocalMachine.DeleteSubKeyTree(@"SYSTEM\CurrentControlSet\Services\" + service.Key, false);
            }
        }
    }
}
