using System;

namespace taldario.PDFCreator.Utilities.Threading
{
    public interface IThreadManager
    {
        /// <summary>
        /// Runs the action on a new background thread with the given name.
        /// </summary>
        void StartThread(Action action, string threadName);
    }
}
