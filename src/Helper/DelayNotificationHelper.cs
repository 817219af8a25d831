using System;
using System.Threading;

namespace Galvalin.Windows.Controls.Helper
{
    /// <summary>
    /// Raises OnNotifyValue once with the last Value, after DelayMilliseconds pass with no newer
    /// value, on the thread that created the helper.
    /// </summary>
    public class DelayNotificationHelper<T>
    {
        private readonly SynchronizationContext? context;
        private readonly Timer timer;
        private T value = default!;

        public DelayNotificationHelper(int delayMilliseconds)
        {
            DelayMilliseconds = delayMilliseconds;
            context = SynchronizationContext.Current;
            timer = new Timer(state => Notify());
        }

        /// <summary>
        /// The wait that each newly set Value starts.
        /// </summary>
        public int DelayMilliseconds { get; set; }

        public event Action<T>? OnNotifyValue;

        /// <summary>
        /// Setting it (re)starts the wait.
        /// </summary>
        public T Value
        {
            get { return value; }
            set
            {
                this.value = value;
                timer.Change(DelayMilliseconds, Timeout.Infinite);
            }
        }

        private void Notify()
        {
            T last = value;
            if (context == null)
            {
                OnNotifyValue?.Invoke(last);
            }
            else
            {
                context.Post(state => OnNotifyValue?.Invoke(last), null);
            }
        }
    }
}
