using System.Windows.Threading;

namespace System.Windows.Forms
{
    /// <summary>
    /// Raises Tick every Interval milliseconds on the WPF dispatcher thread, so handlers may touch
    /// WPF elements.
    /// </summary>
    public class Timer : IDisposable
    {
        private readonly DispatcherTimer timer = new DispatcherTimer();

        public event EventHandler Tick;

        public int Interval
        {
            get => (int)timer.Interval.TotalMilliseconds;
            set => timer.Interval = TimeSpan.FromMilliseconds(value);
        }

        public void Start() => timer.Start();

        public void Stop() => timer.Stop();

        /// <summary>
        /// Stops the timer and drops every Tick handler.
        /// </summary>
        public void Dispose()
        {
            timer.Stop();
            Tick = null;
        }

        public Timer()
        {
            timer.Tick += (s, e) => Tick?.Invoke(this, e);
        }
    }
}
