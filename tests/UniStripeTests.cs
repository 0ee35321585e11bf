/*
 * Checks the UniStripe library from the outside: the Card rules for number, brand, expiry and CVC,
 * the reply parser, the date and text helpers, the asset URL helper, and the manager's token
 * requests. The token tests build a scene that holds the manager and a reply recorder, then start
 * a request. They either let two frames pass so the plug-in's reply arrives, or send a reply
 * written by hand under the next request's uuid. That uuid is the last reply's uuid plus one.
 * Card.MyCardBrand is static, so each brand case sets it first and reads it right after building a
 * card.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniStripe;
using UnityEngine;
using Xunit;

// The UniStripe library through its public calls.
namespace UniStripeTests
{
    public class CardRules
    {
        /// <summary>
        /// Read once when the class loads. Cards that expire in December of next year pass every
        /// expiry check in any month, so each case can vary only the field it tests.
        /// </summary>
        static readonly int NextYear = DateTime.Now.Year + 1;

        [Theory]
        [InlineData("", false)]                        // empty
        [InlineData("4242-4242 4242 4242", true)]      // spaces and dashes removed
        [InlineData("4242x24242424242", false)]        // not digits
        [InlineData("4242424242424241", false)]        // Luhn
        [InlineData("378282246310005", true)]          // Amex: 15
        [InlineData("3700000000000007", false)]        // Amex: not 16
        [InlineData("30569309025904", true)]           // Diners Club: 14
        [InlineData("4222222222222", false)]           // the others: 16
        [InlineData("4242424242424242", true)]
        public void NumberPassesLuhnWithTheBrandsLength(string number, bool valid)
        {
            // Only the number varies here. Month 12 of NextYear and CVC "123" stay valid, so the
            // result comes from ValidateNumber alone.
            Assert.Equal(valid, new Card(number, 12, NextYear, "123").ValidateNumber());
        }

        [Theory]
        [InlineData("378282246310005", CardBrand.Amex, "Amex")]          // 37 is Amex before Diners
        [InlineData("6221260000000000", CardBrand.Discover, "Discover")] // 622 before UnionPay's 62
        [InlineData("6200000000000005", CardBrand.UnionPay, "UnionPay")]
        [InlineData("3530111333300000", CardBrand.JCB, "JCB")]
        [InlineData("30569309025904", CardBrand.DinersClub, "Diners")]
        [InlineData("4242424242424242", CardBrand.Visa, "Visa")]
        [InlineData("5555555555554444", CardBrand.MasterCard, "MasterCard")]
        [InlineData("9000000000000001", CardBrand.Unknown, "")]
        [InlineData(null, CardBrand.Unknown, "")]
        public void BrandComesFromThePrefix(string number, CardBrand brand, string name)
        {
            // The static brand name is set to a marker first. The assertion then shows that the
            // constructor overwrote it, including with an empty name for an unknown or null
            // number.
            Card.MyCardBrand = "before";
            // Month 1 of NextYear is used because only the prefix matters for the brand.
            Assert.Equal(brand, new Card(number, 1, NextYear, "123").brand);
            Assert.Equal(name, Card.MyCardBrand);
        }

        [Fact]
        public void ExpiryIsAValidMonthNotYetPast()
        {
            // AddMonths crosses year boundaries. In January, last is December of the previous
            // year, so the check below covers the year change.
            DateTime now = DateTime.Now, last = now.AddMonths(-1);
            Func<int, int, bool> valid = (m, y) => new Card("4242424242424242", m, y, "123").ValidateExpiryDate();
            Assert.True(valid(now.Month, now.Year));        // good through its month
            Assert.False(valid(last.Month, last.Year));
            Assert.False(valid(0, NextYear));
            Assert.False(valid(13, NextYear));
            // The year check runs on its own. A past year fails even though month 12 is in range.
            Assert.False(new Card("4242424242424242", 12, now.Year - 1, "123").ValidateExpYear());
        }

        [Fact]
        public void CvcLengthDependsOnTheBrand()
        {
            // Expiry is fixed at 12/NextYear, so only the number (through its brand) and the CVC
            // decide the result.
            Func<string, string, bool> valid = (n, c) => new Card(n, 12, NextYear, c).ValidateCVC();
            Assert.True(valid("4242424242424242", "123"));
            Assert.False(valid("4242424242424242", "1234"));
            Assert.True(valid("378282246310005", "1234"));    // Amex: 3 or 4
            Assert.True(valid("9000000000000001", "1234"));   // Unknown: 3 or 4
            Assert.False(valid("9000000000000001", "12345"));
            Assert.False(valid("4242424242424242", "12 "));   // the trimmed CVC is counted
            Assert.False(valid("4242424242424242", "12a"));
            Assert.False(valid("4242424242424242", ""));
            // ValidateCard skips the CVC only when it is null.
            Assert.True(new Card("4242424242424242", 12, NextYear, null).ValidateCard());
            Assert.False(new Card("4242424242424242", 12, NextYear, "").ValidateCard());
        }
    }

    public class Utilities
    {
        [Fact]
        public void MessageParserUnescapesValuesAndDropsBareSegments()
        {
            Assert.Empty(MessageParser.ParseMessage(null));
            // "bare" has no '=', so it is dropped. The repeated key k keeps its last value. %20
            // and %21 are unescaped, so the result has exactly three entries.
            Dictionary<string, string> parsed = MessageParser.ParseMessage("uuid=7&bare&error_msg=Card%20declined%21&k=1&k=2");
            Assert.Equal(3, parsed.Count);
            Assert.Equal("7", parsed["uuid"]);
            Assert.Equal("Card declined!", parsed["error_msg"]);
            Assert.Equal("2", parsed["k"]);
        }

        [Fact]
        public void DateUtilsReadsTwoDigitYearsInThisCentury()
        {
            int year = DateTime.Now.Year;
            Assert.False(DateUtils.HasYearPassed(year));
            Assert.True(DateUtils.HasYearPassed(year - 1));
            // A two-digit year is read in this century. With a current year of 2025, the value 25
            // means 2025 and has not passed, while 24 means 2024 and has.
            Assert.False(DateUtils.HasYearPassed(year % 100));
            Assert.True(DateUtils.HasYearPassed((year - 1) % 100));
            // Month 1 of next year is earlier in the calendar than today's month but has not
            // passed, so the year is compared before the month.
            Assert.False(DateUtils.HasMonthPassed(year + 1, 1));   // an earlier month of a later year
            Assert.False(DateUtils.HasMonthPassed(year % 100, DateTime.Now.Month));
        }

        [Fact]
        public void TextUtilsPrefixesAndAsciiDigits()
        {
            Assert.False(TextUtils.HasAnyPrefix(null, new[] { "4" }));
            Assert.True(TextUtils.HasAnyPrefix("4242", new[] { "5", "42" }));
            Assert.False(TextUtils.HasAnyPrefix("4242", new string[0]));
            Assert.True(TextUtils.IsDigitsOnly(""));
            Assert.True(TextUtils.IsDigitsOnly("0123456789"));
            Assert.False(TextUtils.IsDigitsOnly("12 3"));
            // Only the ASCII characters '0' to '9' count. char.IsDigit would accept these other
            // Unicode digits.
            Assert.False(TextUtils.IsDigitsOnly("\u0661\u0662"));   // Arabic-Indic digits
        }

        [Fact]
        public void StreamingAssetUrlIsTheAndroidAssetUrl()
        {
            // The relative path is appended to the Android asset root, with no leading slash
            // added.
            Assert.Equal("file:///android_asset/html/page.html", UniWebViewHelper.streamingAssetURLForPath("html/page.html"));
        }
    }

    // UniStripeManager.CreateToken, answered through the Android plug-in's stand-in.
    public class UniStripeManagerTokens
    {
        /// <summary>
        /// The id under which the scene builder is registered and started.
        /// </summary>
        const int Scene = 925;
        /// <summary>
        /// Shared by every token case. Its number is a valid Visa number that expires next year.
        /// </summary>
        static readonly Card GoodCard = new Card("4242424242424242", 12, DateTime.Now.Year + 1, "123");

        // Sees the replies the manager gets, to learn a request's uuid.
        class ReplyRecorder : MonoBehaviour
        {
            public readonly List<string> Replies = new List<string>();
            void OnTokenCreated(string message) { Replies.Add(message); }
        }

        static GameObject Load()
        {
            // The builder runs when the scene starts. It creates the manager with a test
            // publishable key and the recorder on one object that can be found by name.
            ConsoleDevice.RegisterScene(Scene, () =>
            {
                var go = new GameObject("UniStripeManager");
                go.AddComponent<UniStripeManager>().stripePublishableKey = "pk_test_shop";
                go.AddComponent<ReplyRecorder>();
            });
            ConsoleDevice.Start(Scene);
            return GameObject.Find("UniStripeManager");
        }

        /// <summary>
        /// Starts one request and runs two frames so the plug-in's reply is delivered. It returns
        /// whichever of the two callbacks fired; the other stays null.
        /// </summary>
        static (Token, UniStripeError) Create(Card card)
        {
            Token token = null;
            UniStripeError error = null;
            UniStripeManager.instance.CreateToken(card, t => token = t, e => error = e);
            ConsoleDevice.Frames(2);
            return (token, error);
        }

        [Fact]
        public void AGoodCardGetsATokenCarryingTheCard()
        {
            Load();
            DateTime before = DateTime.Now;
            // The created time must fall between a minute before the request and now, which allows
            // for time conversion on the way back.
            var (token, error) = Create(GoodCard);
            Assert.Null(error);
            Assert.StartsWith("tok_", token.tokenId);
            Assert.False(token.liveMode);
            Assert.InRange(token.created, before.AddMinutes(-1), DateTime.Now);
            // The card went out through ToJson and came back through Card.FromString.
            Assert.Equal(GoodCard.number, token.card.number);
            Assert.Equal(GoodCard.cvc, token.card.cvc);
            Assert.Equal((GoodCard.expMonth, GoodCard.expYear), (token.card.expMonth, token.card.expYear));

            // A token whose card is written as ToJson writes it (month and year as numbers) keeps its expiry.
            GameObject go = GameObject.Find("UniStripeManager");
            // The next request's uuid is one more than the last reply's. This follows from the
            // manager numbering its requests one after another.
            int uuid = int.Parse(MessageParser.ParseMessage(go.GetComponent<ReplyRecorder>().Replies.Last())["uuid"]) + 1;
            UniStripeManager.instance.CreateToken(GoodCard, t => token = t, e => error = e);
            // The card's JSON has month and year as bare numbers. Serialize wraps the whole card
            // as a JSON string inside the token JSON. EscapeDataString keeps '&' and '=' in the
            // JSON from breaking the key=value reply format.
            string card = "{\"number\":\"" + GoodCard.number + "\",\"expMonth\":" + GoodCard.expMonth + ",\"expYear\":" + GoodCard.expYear + ",\"cvc\":\"123\"}";
            go.SendMessage("OnTokenCreated", "uuid=" + uuid + "&token=" + Uri.EscapeDataString(
                "{\"tokenId\":\"tok_1\",\"liveMode\":0,\"card\":" + System.Text.Json.JsonSerializer.Serialize(card) + ",\"created\":\"2026-01-02 03:04\"}"));
            // The hand-written reply is answered at once through SendMessage, so no frames need to
            // run.
            Assert.Equal("tok_1", token.tokenId);
            Assert.Equal((GoodCard.expMonth, GoodCard.expYear), (token.card.expMonth, token.card.expYear));
        }

        /// <summary>
        /// Known codes map to their types. A code outside the known ones, or one that is not a
        /// number, gives UnknownError. A token that cannot be parsed gives the fixed internal-error
        /// message.
        /// </summary>
        [Theory]
        [InlineData("error=-1210&error_msg=m", UniStripeErrorType.AuthenticationError, "m")]
        [InlineData("error=-1220&error_msg=m", UniStripeErrorType.StripeError, "m")]
        [InlineData("error=40&error_msg=m", UniStripeErrorType.ConnectionError, "m")]
        [InlineData("error=50&error_msg=m", UniStripeErrorType.InvalidRequestError, "m")]
        [InlineData("error=60&error_msg=m", UniStripeErrorType.APIError, "m")]
        [InlineData("error=70&error_msg=Try%20again", UniStripeErrorType.CardError, "Try again")]
        [InlineData("error=80&error_msg=m", UniStripeErrorType.CheckoutError, "m")]
        [InlineData("error=99&error_msg=m", UniStripeErrorType.UnknownError, "m")]
        [InlineData("error=x", UniStripeErrorType.UnknownError, "")]
        [InlineData("token=not-json", UniStripeErrorType.UnknownError, "An internal error happened in UniStripe. Please contact the author.")]
        public void EachReplyMapsToItsError(string reply, UniStripeErrorType type, string message)
        {
            GameObject go = Load();
            // One full request first, so the recorder holds a reply whose uuid gives the next one.
            Create(GoodCard);
            int uuid = int.Parse(MessageParser.ParseMessage(go.GetComponent<ReplyRecorder>().Replies.Last())["uuid"]) + 1;

            var errors = new List<UniStripeError>();
            Token token = null;
            // errors.Add collects every error callback, so a second call would show up as a second
            // entry.
            UniStripeManager.instance.CreateToken(GoodCard, t => token = t, errors.Add);
            // Answered before the plug-in's own reply arrives; a second answer finds no callbacks.
            go.SendMessage("OnTokenCreated", "uuid=" + uuid + "&" + reply);
            go.SendMessage("OnTokenCreated", "uuid=" + uuid + "&" + reply);
            // The plug-in's own reply arrives during these frames and, like the second message,
            // finds that the callbacks are already gone.
            ConsoleDevice.Frames(2);

            Assert.Null(token);
            // Assert.Single proves the error callback ran exactly once, even though three replies
            // arrived for the uuid.
            Assert.Equal(type, Assert.Single(errors).type);
            Assert.Equal(message, errors[0].message);
        }
    }
}
