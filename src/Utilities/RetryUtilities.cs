/*
 * Runs an action up to maxAttempts times, passing each exception to onError and sleeping between
 * tries; returns true on the first success and false once attempts run out.
 */
namespace GALMEZA.Utilities.Utilities;

public static class RetryUtilities
{
    public static bool ExecuteWithRetry(Action action, int maxAttempts, int retryDelayMs, Action<Exception> onError)
    {
        for (int i = 1; i <= maxAttempts; i++)
        {
            try
            {
                action();
                return true; // Success
            }
            catch (Exception ex)
            {
                onError(ex); // Callback for error handling
                if (i == maxAttempts)
                    return false; // Max attempts reached

                Thread.Sleep(retryDelayMs); // Wait before retrying
            }
        }

        // Reached only when maxAttempts is below one, so the action never runs.
        return false;
    }
}
