/*
 * Keeps one manager that initialises the native Stripe bridge with the publishable key and turns
 * card details into tokens. CreateToken stores the callbacks under a new integer id and passes the
 * card JSON and that id to the bridge. A reply message carrying the same id reaches
 * OnTokenCreated, which routes it to the error or success callback for that id and then removes
 * both entries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace UniStripe
{
    public class UniStripeManager:MonoBehaviour
    {
        public string stripePublishableKey = string.Empty;

        private static UniStripeManager _instance = null;

        /// <summary>
        /// Static, so ids stay unique across manager instances.
        /// </summary>
        static int _createId = 0;

        /// <summary>
        /// Pending callbacks keyed by request id; an id has no entry here when the caller passed
        /// null for that callback.
        /// </summary>
        Dictionary<int, Action<Token>> _onSuccessDictionary = new Dictionary<int, Action<Token>>();
        Dictionary<int, Action<UniStripeError>> _onErrorDictionary = new Dictionary<int, Action<UniStripeError>>();

        /// <summary>
        /// Singleton
        /// </summary>
        /// <value>The instance.</value>
        public static UniStripeManager instance
        {
            get 
            {
                // Unity's bool check treats a destroyed manager as missing, so the manager is then
                // looked up again or recreated.
                if(!_instance) 
                {
                    _instance = FindObjectOfType(typeof(UniStripeManager)) as UniStripeManager;

                    if (!_instance) 
                    {
                        var obj = new GameObject("UniStripeManager");
                        // Only a manager created here is kept alive across scene loads.
                        DontDestroyOnLoad (obj);
                        _instance = obj.AddComponent<UniStripeManager>();
                    }
                }
                return _instance;
            }
        }

        void OnApplicationQuit()
        {
            _instance = null;
        }

        // Awake, not Start: a manager the instance getter creates is asked for a token in that same
        // frame, before any Start.
        void Awake () {
            // A manager added by the instance getter keeps the default empty key and logs these
            // errors; the bridge is initialised regardless.
            if (string.IsNullOrEmpty(stripePublishableKey)) {
                Debug.LogError("Stripe publishable key not set yet.");
                Debug.LogError("Please drag the UniStripeManager prefab to your first scene and set the key in Inspector.");
            }
            UniStripeBridge.StripeInit(stripePublishableKey);
        }

        #region Available For C#

        /// <summary>
        /// Create the token.
        /// </summary>
        /// <param name="card">Card Info</param>
        /// <param name="onSuccess">On success Callback</param>
        /// <param name="onError">Error callback.</param>
        public void CreateToken (Card card, Action<Token> onSuccess, Action<UniStripeError> onError) 
        {
            // The id is incremented before use, so the first request gets 1; it is sent as a
            // string so the reply can be matched to these callbacks.
            _createId ++;
            if (onSuccess != null) 
            {
                _onSuccessDictionary.Add(_createId, onSuccess);
            }
            if (onError != null) 
            {
                _onErrorDictionary.Add(_createId, onError);
            }
            UniStripeBridge.CreateToken(card.ToJson(), _createId.ToString());
        }
        #endregion

        #region Bridge & Unavailable For C#

        /// <summary>
        /// Removes both entries for an id, so a later reply with the same id finds no callback.
        /// </summary>
        void CleanCallbackDictionary (int uuid) {
            if (_onErrorDictionary.ContainsKey(uuid)) {
                _onErrorDictionary.Remove(uuid);
            }
            if (_onSuccessDictionary.ContainsKey(uuid)) {
                _onSuccessDictionary.Remove(uuid);
            }
        }

        void OnTokenCreated (string message) {
            Dictionary<string, string> mesDic = MessageParser.ParseMessage(message);
            // The message must contain uuid as an integer; otherwise an exception is thrown before
            // any callback runs.
            int uuid = int.Parse(mesDic["uuid"]);

            // An error reaches the caller only when an error callback was registered for this id.
            if (mesDic.ContainsKey("error") && _onErrorDictionary.ContainsKey(uuid)) 
            {
                UniStripeErrorType tokenError = UniStripeErrorType.UnknownError;
                int errorInt = 0;

                // Codes map as listed, e.g. 70 becomes CardError; a non-numeric or unlisted code
                // stays UnknownError.
                if (int.TryParse(mesDic["error"], out errorInt)) {
                    switch (errorInt) {
                    case -1210:
                        tokenError = UniStripeErrorType.AuthenticationError;
                        break;
                    case -1220:
                        tokenError = UniStripeErrorType.StripeError;
                        break;
                    case 40:
                        tokenError = UniStripeErrorType.ConnectionError;
                        break;
                    case 50:
                        tokenError = UniStripeErrorType.InvalidRequestError;
                        break;
                    case 60:
                        tokenError = UniStripeErrorType.APIError;
                        break;
                    case 70:
                        tokenError = UniStripeErrorType.CardError;
                        break;
                    case 80:
                        tokenError = UniStripeErrorType.CheckoutError;
                        break;
                    default:
                        break;
                    }
                }

                string errorMessage = string.Empty;
                // error_msg is optional; without it the message is empty.
                if (mesDic.ContainsKey("error_msg")) {
                    errorMessage = mesDic["error_msg"];
                }

                UniStripeError stripeError = new UniStripeError(tokenError, errorMessage);
                _onErrorDictionary[uuid](stripeError);
            }

            // Checked separately from the error branch, so a message carrying both keys fires both
            // callbacks.
            if (mesDic.ContainsKey("token") && _onSuccessDictionary.ContainsKey(uuid)) 
            {
                var jsonString = mesDic["token"];
                Token token = Token.FromString(jsonString);
                // A token that fails to parse comes back null and is reported as UnknownError,
                // provided an error callback exists.
                if (token != null) 
                {
                    _onSuccessDictionary[uuid](token);
                } 
                else if (_onErrorDictionary.ContainsKey(uuid))
                {
                    UniStripeError stripeError = new UniStripeError(UniStripeErrorType.UnknownError, "An internal error happened in UniStripe. Please contact the author.");
                    _onErrorDictionary[uuid](stripeError);
                }
            }

            // Runs for every message, so the id's callbacks are removed even when neither branch
            // fired.
            CleanCallbackDictionary(uuid);
        }
        #endregion
    }
}
