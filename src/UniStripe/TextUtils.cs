/*
 * Static string checks, a prefix match against a list and a digits-only test, for card-number
 * style input.
 */
using UnityEngine;
using System;

namespace UniStripe
{
    /// <summary>
    /// Utility Method
    /// </summary>
    public class TextUtils
    {
        public static bool HasAnyPrefix (string number, string[] prefixes)
        {
            // A null number matches nothing; the first prefix it starts with returns true.
            if (number == null) {
                return false;
            }

            foreach (string prefix in prefixes) {
                if (number.StartsWith(prefix)) {
                    return true;
                }
            }
            return false;
        }

        public static bool IsDigitsOnly (string str) {
            // Only ASCII 0 to 9 pass, so an empty string returns true.
            foreach (char c in str) {
                if (c < '0' || c > '9') {
                    return false;
                }
            }
            
            return true;
        }
    }
}
