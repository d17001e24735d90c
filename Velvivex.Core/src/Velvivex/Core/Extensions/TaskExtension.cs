namespace Velvivex.Core.Extensions;

/// <summary>
/// Task extension.
/// </summary>
public static class TaskExtension
{
    /// <summary>
    /// Wait for task to complete within a timeout.
    /// </summary>
    /// <typeparam name="TResult">Type of task result.</typeparam>
    /// <param name="task">Task.</param>
    /// <param name="timeout">Timeout.</param>
    /// <returns>Task result or timeout exception.</returns>
    /// <exception cref="TimeoutException">Timeout exception when time is reached.</exception>
    public static async Task<TResult?> WithTimeout<TResult>(this Task<TResult> task, TimeSpan timeout)
    {
        // The source only cancels the delay, never the wrapped task, which keeps running after a
        // timeout.
        using var timeoutCancellationTokenSource = new CancellationTokenSource();

        var completedTask = await Task.WhenAny(task, Task.Delay(timeout, timeoutCancellationTokenSource.Token));

        // Reference comparison tells which of the two tasks finished first; a faulted task also
        // counts as finished and its exception rethrows on await.
        if (completedTask == task)
        {
            timeoutCancellationTokenSource.Cancel();
            return await task;
        }

        // The mm:ss format drops hours, so a 1 hour 5 minute timeout reads as 05:00.
        throw new TimeoutException($"The operation has timed out after {timeout:mm\\:ss}");
    }
}
