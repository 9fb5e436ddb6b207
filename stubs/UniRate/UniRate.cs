// Stand-in for UniRate: there is no network, so there is no rating prompt and OnUserAttemptToRate is never raised.
using System;

public class UniRate
{
    public static UniRate Instance { get; } = new UniRate();

    public event Action OnUserAttemptToRate;

    public void PromptIfNetworkAvailable()
    {
    }
}
