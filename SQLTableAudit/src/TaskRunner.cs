using System;
using System.Threading.Tasks;
using System.Windows.Forms;

/// <summary>
/// Runs work on the thread pool and hands the finished task to a callback on the owner's thread,
/// where it may touch the owner's controls. An exception the callback throws surfaces there.
/// </summary>
public static class TaskRunner
{
    /// <summary>
    /// The callback gets the task whether it ran to completion or faulted, and reads IsFaulted
    /// itself. The returned task is the work's.
    /// </summary>
    public static Task<T> Run<T>(Control owner, Func<T> work, Action<Task<T>> done)
    {
        var task = Task.Factory.StartNew(work);
        task.ContinueWith(finished => owner.BeginInvoke((Action)(() =>
        {
            // Mono would keep the exception for an EndInvoke that nobody calls; this shows it
            // as the message loop shows its own on both runtimes.
            try
            {
                done(finished);
            }
            catch (Exception ex)
            {
                Application.OnThreadException(ex);
            }
        })));
        return task;
    }

    /// <summary>
    /// done runs only after the work succeeded; a failure is thrown on the owner's thread instead.
    /// </summary>
    public static Task Run(Control owner, Action work, Action done)
    {
        return Run<object>(owner, () => { work(); return null; }, task =>
        {
            if (task.IsFaulted)
            {
                throw task.Exception.InnerException;
            }
            done();
        });
    }
}
