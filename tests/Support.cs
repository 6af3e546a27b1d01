using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Xunit;

// The windows share one Windows Forms message loop, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DrawBar.Tests
{
    /// <summary>
    /// Runs each test in a new empty working directory, where the program writes its layout and
    /// registration files.
    /// </summary>
    public abstract class WorkDirTest : IDisposable
    {
        private readonly string previous = Environment.CurrentDirectory;
        protected readonly string dir = Path.Combine(Path.GetTempPath(), "drawbar-" + Guid.NewGuid().ToString("N"));

        protected WorkDirTest()
        {
            Directory.CreateDirectory(dir);
            Environment.CurrentDirectory = dir;
        }

        public virtual void Dispose()
        {
            Environment.CurrentDirectory = previous;
            Directory.Delete(dir, true);
        }

        protected static object Get(object o, string field)
        {
            return o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        protected static void Call(object o, string method, params object[] args)
        {
            o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        /// <summary>
        /// Runs open, which blocks in a modal loop until its window T closes: check runs on the
        /// newest such window once it is open, then the window is closed and a failed check is
        /// rethrown.
        /// </summary>
        protected static void WhileOpen<T>(Action open, Action<T> check) where T : Form
        {
            ExceptionDispatchInfo failure = null;
            EventHandler idle = null;
            idle = (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible);
                if (form == null)
                {
                    return;
                }
                Application.Idle -= idle;
                try
                {
                    check(form);
                }
                catch (Exception ex)
                {
                    failure = ExceptionDispatchInfo.Capture(ex);
                }
                form.Close();
            };
            Application.Idle += idle;
            open();
            if (failure != null)
            {
                failure.Throw();
            }
        }
    }
}
