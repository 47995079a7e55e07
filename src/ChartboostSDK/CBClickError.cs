namespace ChartboostSDK
{
    /// <summary>
    /// Chartboost URI click error event.
    /// </summary>
    public enum CBClickError
    {
        // This URI is invalid or does not correctly link to a tangible resource.
        UriInvalid = 0,
        // This URI is unrecognized by the operating system or platform.
        UriUnrecognized = 1,
        // A failure occurred while attempting to pass the user through an age gate
        AgeGateFailure = 2,
        // An internal error occurred while attempting to fulfill the URI
        Internal = 3
    }
}
