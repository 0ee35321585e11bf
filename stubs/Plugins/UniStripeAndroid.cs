// Stands in for UniStripe's Android plug-in (com.onevcat.UniStripe.UniStripe), which asks Stripe for card tokens; not rebuilt.
using System;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using com.unity3d.player;

namespace com.onevcat.UniStripe
{
    /// <summary>
    /// Called through AndroidJavaClass.CallStatic. Instead of asking Stripe, it declines a card whose
    /// number fails the Luhn check or whose expiry month has passed (error 70, as Stripe's card
    /// errors), and otherwise makes a token. The answer goes to UniStripeManager.OnTokenCreated.
    /// </summary>
    public static class UniStripe
    {
        const int CardErrorCode = 70;
        internal static string publishableKey;
        static readonly Random _random = new Random();

        public static void _StripeInit(string key)
        {
            publishableKey = key;
        }

        public static void _CreateToken(string cardJson, string uuid)
        {
            string number = string.Empty, cvc = null;
            int expMonth = 0, expYear = 0;
            try
            {
                using (JsonDocument document = JsonDocument.Parse(cardJson))
                {
                    JsonElement card = document.RootElement;
                    number = ReadString(card, "number");
                    int.TryParse(ReadString(card, "expMonth"), out expMonth);
                    int.TryParse(ReadString(card, "expYear"), out expYear);
                    cvc = ReadString(card, "cvc");
                }
            }
            catch (JsonException) { }

            string error = null;
            if (!PassesLuhn(number))
                error = "Your card number is incorrect.";
            else if (HasMonthPassed(expYear, expMonth))
                error = "Your card has expired.";

            string message = "uuid=" + Uri.EscapeDataString(uuid ?? string.Empty);
            if (error != null)
            {
                message += "&error=" + CardErrorCode + "&error_msg=" + Uri.EscapeDataString(error);
            }
            else
            {
                string token = JsonSerializer.Serialize(new
                {
                    tokenId = "tok_" + RandomId(24),
                    liveMode = 0,
                    card = JsonSerializer.Serialize(new { number, expMonth = expMonth.ToString(CultureInfo.InvariantCulture),
                        expYear = expYear.ToString(CultureInfo.InvariantCulture), cvc }),   // as Card.FromString reads it
                    created = DateTime.Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture)
                }, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
                message += "&token=" + Uri.EscapeDataString(token);
            }
            UnityPlayer.UnitySendMessage("UniStripeManager", "OnTokenCreated", message);
        }

        // Numbers and strings alike (the card's JSON writes the month and year as numbers); null for null.
        static string ReadString(JsonElement obj, string key)
        {
            JsonElement value;
            if (obj.ValueKind != JsonValueKind.Object || !obj.TryGetProperty(key, out value))
                return string.Empty;
            if (value.ValueKind == JsonValueKind.Null)
                return null;
            return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
        }

        // Spaces and dashes are ignored; anything else that is not a digit fails.
        static bool PassesLuhn(string number)
        {
            string digits = (number ?? string.Empty).Replace(" ", string.Empty).Replace("-", string.Empty);
            if (digits.Length == 0)
                return false;
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
            {
                char c = digits[digits.Length - 1 - i];
                if (c < '0' || c > '9')
                    return false;
                int digit = c - '0';
                if (i % 2 == 1)
                {
                    digit *= 2;
                    if (digit > 9)
                        digit -= 9;
                }
                sum += digit;
            }
            return sum % 10 == 0;
        }

        // A two-digit year is in this century. The card is good through its expiry month.
        static bool HasMonthPassed(int year, int month)
        {
            if (year >= 0 && year < 100)
                year += DateTime.Now.Year / 100 * 100;
            DateTime now = DateTime.Now;
            return year < now.Year || (year == now.Year && month < now.Month);
        }

        static string RandomId(int length)
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            StringBuilder id = new StringBuilder(length);
            lock (_random)
            {
                for (int i = 0; i < length; i++)
                    id.Append(chars[_random.Next(chars.Length)]);
            }
            return id.ToString();
        }
    }
}
