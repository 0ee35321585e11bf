/*
 * Carries an error category and a message, set only by the constructor, to token-creation error
 * callbacks.
 */
namespace UniStripe
{
    public class UniStripeError
    {
        public UniStripeError (UniStripeErrorType type, string message) {
            this.type = type;
            this.message = message;
        }

        #region Bridge & Available For C#

        public UniStripeErrorType type { get; private set; }
        public string message { get; private set; }
        #endregion
    }
}
