/*
 * Starts each action on a new named background thread, which won't keep the process alive, and
 * returns at once.
 */
using System;
using System.Threading;

namespace taldario.PDFCreator.Utilities.Threading
{
    public class ThreadManager : IThreadManager
    {
        public void StartThread(Action action, string threadName)
        {
            var thread = new Thread(() => action()) { Name = threadName, IsBackground = true };
            thread.Start();
        }
    }
}
