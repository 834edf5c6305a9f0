/*
 * Debounces input: each TextChanged call restarts a one-shot timer, so Idled fires on a
 * thread-pool thread only after a pause.
 */
using System;
using System.Threading;

namespace POS.Model
{
    public class TextChangedAssistant
    {
        private Timer waitingTimer;
        public int WaitingMilliSeconds { get; set; }
        public event EventHandler Idled = delegate { };

        public TextChangedAssistant(int waitingMilliSeconds = 600)
        {
            WaitingMilliSeconds = waitingMilliSeconds;
            waitingTimer = new Timer(p =>
            {
                Idled(this, EventArgs.Empty);
            });
        }

        public void TextChanged()
        {
            // An infinite period makes it fire once, and each new call pushes the deadline back.
            waitingTimer.Change(WaitingMilliSeconds, Timeout.Infinite);
        }
    }
}
