/*
 * Shows a WinForms progress window while the caller counts steps. Without RunNewThread the window
 * lives on the calling thread, and Increment pumps it with DoEvents. With RunNewThread it lives on
 * a dedicated STA thread with its own message loop, and Increment and Dispose post work to it with
 * BeginInvoke. The constructor first lets UIHooks veto the window; the form then stays null, and
 * Increment only counts while Dispose returns at once. Cancellation is a flag that the button sets
 * on the window's thread and the caller reads back as Increment's result.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using TelnoVik.KZ.Common;

namespace TelnoVik.KZ.Core
{
    [Flags]
    public enum ProgressFlags
    {
        None = 0,
        HideNumbers = 1,
        RunNewThread = 2,
        AllowCancel = 4
    }

    /// <summary>
    /// A progress window: the caption, a bar, "n из N" unless HideNumbers and a cancel button with
    /// AllowCancel. With RunNewThread the window runs on a thread of its own, else on the caller's
    /// and is refreshed by Increment. A UIHooks handler that sets DontShow keeps the window hidden;
    /// Increment then only counts.
    /// </summary>
    public sealed class Progress : IDisposable
    {
        private readonly uint _maxValue;
        private readonly ProgressFlags _flags;
        private readonly Thread _thread;
        private uint _value;
        /// <summary>
        /// Volatile because the button's Click runs on the window's thread, while Increment reads
        /// the flag on the caller's thread.
        /// </summary>
        private volatile bool _canceled;
        private Form _form;
        private ProgressBar _bar;
        private Label _numbers;

        public Progress(uint maxValue, string caption, ProgressFlags flags = ProgressFlags.None, IWin32Window owner = null)
        {
            _maxValue = maxValue;
            _flags = flags;
            var hook = new UIHookEventArgsBase { Message = caption };
            UIHooks.OnUIEvent(hook);
            if (hook.DontShow)
                return;
            if ((flags & ProgressFlags.RunNewThread) == 0)
            {
                CreateForm(caption);
                _form.Show(owner);
                // Lets the new window paint before control returns, because no message loop runs
                // on this thread while the caller works.
                Application.DoEvents();
                return;
            }
            // The constructor waits until the form is shown, so _form is set and has a window
            // handle before Increment or Dispose can call BeginInvoke on it.
            using (var shown = new ManualResetEvent(false))
            {
                _thread = new Thread(() =>
                {
                    CreateForm(caption);
                    _form.Shown += (s, e) => shown.Set();
                    Application.Run(_form);
                });
                // WinForms needs a single-threaded apartment, and a background thread does not
                // keep the process alive.
                _thread.SetApartmentState(ApartmentState.STA);
                _thread.IsBackground = true;
                _thread.Start();
                shown.WaitOne();
            }
        }

        /// <summary>Advances one step; true once the user has cancelled.</summary>
        public bool Increment()
        {
            // The count changes on the caller's thread, and a posted Refresh reads it later, so
            // the window may show a newer count than the step that posted it.
            _value++;
            if (_form != null)
            {
                if (_thread != null)
                    _form.BeginInvoke((Action)Refresh);
                else
                {
                    Refresh();
                    Application.DoEvents();
                }
            }
            return _canceled;
        }

        public void Dispose()
        {
            if (_form == null)
                return;
            if (_thread != null)
            {
                _form.BeginInvoke((Action)_form.Close);
                // Join waits until Close ends Application.Run, so the window is gone when Dispose
                // returns.
                _thread.Join();
            }
            else
                _form.Close();
            _form = null;
        }

        private void CreateForm(string caption)
        {
            _form = new Form
            {
                Text = caption,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = FormStartPosition.CenterScreen,
                ClientSize = new Size(360, 90),
                ControlBox = false
            };
            // A maxValue of 0 still gives the bar a Maximum of 1.
            _bar = new ProgressBar { Bounds = new Rectangle(10, 10, 340, 22), Maximum = (int)Math.Max(_maxValue, 1) };
            _numbers = new Label { Bounds = new Rectangle(10, 40, 200, 20), Visible = (_flags & ProgressFlags.HideNumbers) == 0 };
            _form.Controls.Add(_bar);
            _form.Controls.Add(_numbers);
            if ((_flags & ProgressFlags.AllowCancel) != 0)
            {
                var cancel = new Button { Text = "Отмена", Bounds = new Rectangle(270, 55, 80, 26) };
                cancel.Click += (s, e) => _canceled = true;
                _form.Controls.Add(cancel);
            }
            Refresh();
        }

        private void Refresh()
        {
            // The bar is capped at its Maximum, while the label shows the real count, for example
            // "12 из 10".
            _bar.Value = (int)Math.Min(_value, (uint)_bar.Maximum);
            _numbers.Text = string.Format("{0} из {1}", _value, _maxValue);
        }
    }
}
