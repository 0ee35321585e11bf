namespace UniStripe
{
    /// <summary>
    /// The kinds of error UniStripeManager reports. OnTokenCreated maps the bridge's error codes to
    /// them, and any other code is UnknownError.
    /// </summary>
    public enum UniStripeErrorType
    {
        UnknownError,
        AuthenticationError,
        StripeError,
        ConnectionError,
        InvalidRequestError,
        APIError,
        CardError,
        CheckoutError
    }
}
