// The card demo (scene 1), the web view demo (scene 2), Navigator (every scene) and
// Scrapper (scene 3), each through the host's scene and the console device's commands.
using System.Text.Json;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The card form's text fields: 1 number, 2 month, 3 year, 4 CVC.
    public class CardDemoTests
    {
        /// <summary>
        /// Types the four fields in order, clicks the named button and ends with "gui", so the
        /// returned text holds what the form shows after that click. The button name is quoted
        /// because it contains spaces.
        /// </summary>
        static string Card(Session s, string number, string month, string year, string cvc, string button) =>
            s.Do("gui-type 1 " + number, "gui-type 2 " + month, "gui-type 3 " + year, "gui-type 4 " + cvc,
                 "gui-click \"" + button + "\"", "gui");

        [Fact]
        public void VerifyShowsEachCheckAndTheBrand()
        {
            using var s = new Session(1);
            // A far-off year keeps the expiry checks true whenever the test runs.
            string visa = Card(s, "4242424242424242", "12", "2099", "123", "Verify Customized Card");
            Assert.Contains("Valid Card: True\nValid Card Number: True\nCard Brand: Visa\nValid Exp. Month: True\n"
                + "Valid Exp. Year: True\nValid CVC: True", visa.Replace("\r", ""));

            // Month 13, the past year 2020 and a two-digit CVC each fail, yet the number still
            // passes and its brand is still named. Each check is therefore reported on its own,
            // and "Valid Card" is false when any of them fails.
            string amex = Card(s, "378282246310005", "13", "2020", "12", "Verify Customized Card");
            Assert.Contains("Valid Card: False\nValid Card Number: True\nCard Brand: Amex\nValid Exp. Month: False\n"
                + "Valid Exp. Year: False\nValid CVC: False", amex.Replace("\r", ""));
        }

        [Fact]
        public void AMonthOrYearThatIsNotANumberLogsTheError()
        {
            using var s = new Session(1);
            // When the month is not a number, no check is run at all: only the logged error
            // appears, with none of the "Valid ..." lines.
            string month = Card(s, "4242424242424242", "ab", "2099", "123", "Verify Customized Card");
            Assert.Contains("error: Input Expired Month/Year is not valid.", month);
            Assert.DoesNotContain("Valid Card:", month);
            // Creates a token first, so the bad year below has one to clear.
            Card(s, "4242424242424242", "12", "2099", "123", "Create Token With Customized Card");
            string year = Card(s, "4242424242424242", "12", "20x9", "123", "Create Token With Customized Card");
            Assert.Contains("error: Input Expired Month/Year is not valid.", year);
            Assert.DoesNotContain("Got Token", year);     // the last token is cleared
        }

        [Fact]
        public void TokensGiveTheTokenOrTheDeclinedCardsError()
        {
            using var s = new Session(1);
            string good = Card(s, "5555555555554444", "12", "2099", "321", "Create Token With Customized Card");
            // The pattern checks only the prefix and the length, not a fixed token.
            Assert.Matches("Got Token: tok_\\w{24}", good);

            // Differs from the accepted number above only in its last digit, so the number check
            // fails. The card error and its message are shown in place of a token.
            string luhn = Card(s, "4242424242424241", "12", "2099", "123", "Create Token With Customized Card");
            Assert.Contains("Error happened: CardError", luhn);
            Assert.Contains("Error message: Your card number is incorrect.", luhn);
            Assert.DoesNotContain("Got Token", luhn);

            // The default test card does not expire.
            string deflt = s.Do("gui-click \"Create Token With Default Test Card\"", "gui");
            // The default card's token comes with no error line at all.
            Assert.Matches("Got Token: tok_\\w{24}", deflt);
            Assert.DoesNotContain("Error", deflt);
        }

        [Fact]
        public void ResetClearsTheResults()
        {
            using var s = new Session(1);
            // Both results are produced first, so Reset can be seen to clear each of them.
            Card(s, "4242424242424242", "12", "2099", "123", "Create Token With Customized Card");
            string shown = Card(s, "4242424242424242", "12", "2099", "123", "Verify Customized Card");
            Assert.Contains("Valid Card", shown);
            Assert.Contains("Got Token", shown);
            string reset = s.Do("gui-click Reset", "gui");
            Assert.DoesNotContain("Valid Card", reset);
            Assert.DoesNotContain("Got Token", reset);
        }
    }

    public class WebViewDemoTests
    {
        [Fact]
        public void CountDownShowsTheWebViewAtZero()
        {
            using var s = new Session(2);
            // The reference is kept so its active state can be read at every step.
            var webView = GameObject.Find("CountDownWebView");
            // Starting at 10 means the first number shown must be 9. The loop ends once 0 is
            // reached, or after 12 one-second waits.
            int last = 10;
            for (int i = 0; i < 12 && last > 0; i++)
            {
                string printed = s.Do("wait 1");
                string text = Session.Text("Canvas/CountDownText");
                // A second with no text yet is skipped and leaves last unchanged.
                if (text == "") continue;
                // "Show web view in 7s" becomes 7.
                int n = int.Parse(text.Replace("Show web view in ", "").TrimEnd('s'));
                // Each number shown must be exactly one below the previous one, so no second is
                // skipped or repeated.
                Assert.Equal(last - 1, n);
                last = n;
                // The web view turns active, and "webview shown" is printed, in the same second
                // the count reaches 0 and never before.
                Assert.Equal(n == 0, webView.activeSelf);
                Assert.Equal(n == 0, printed.Contains("webview shown"));
            }
            Assert.Equal(0, last);
            Assert.Contains("This page is loaded from StreamingAssets", s.Do("web"));
            // Three more seconds leave the text at 0s, so the countdown neither goes below zero
            // nor restarts.
            s.Do("wait 3");
            Assert.Equal("Show web view in 0s", Session.Text("Canvas/CountDownText"));
        }

        [Fact]
        public void LocalHtmlLoadsFromFileAndFromText()
        {
            using var s = new Session(2);
            string file = s.Do("send LocalHTMLSceneManager LoadFromFile");
            Assert.Contains("webview shown\nLocal page\nThis page is loaded from StreamingAssets", file.Replace("\r", ""));
            // The second load must replace the first page: its output holds the text page and
            // nothing of the file page.
            string text = s.Do("send LocalHTMLSceneManager LoadFromText", "web");
            Assert.Contains("webview shown\nHello from text\nThis page was loaded from a string.", text.Replace("\r", ""));
            Assert.DoesNotContain("Local page", text);
        }
    }

    // Each scene's Navigator loads the next one.
    public class NavigatorTests
    {
        [Fact]
        public void NavigateToLoadsTheSceneFromEachScene()
        {
            using var s = new Session(3);
            // Starting in scene 3 means every NavigateTo below moves from one scene to another.
            // Each step checks for an object only the new scene has and one only the old scene
            // had.
            s.Do("send Navigator NavigateTo 0");
            Assert.NotNull(Object.FindObjectOfType(typeof(Main)));
            Assert.Null(Object.FindObjectOfType(typeof(Scrapper)));
            s.Do("send Navigator NavigateTo 1");
            Assert.Contains("Customized Card", s.Do("gui"));
            Assert.Null(Object.FindObjectOfType(typeof(Main)));
            s.Do("send Navigator NavigateTo 2");
            Assert.NotNull(Object.FindObjectOfType(typeof(TopSceneManager)));
            Assert.Null(Object.FindObjectOfType(typeof(UniStripeDemo)));
            // Loading scene 3 prints the scraper's "REQ Ok!" line within the same command, which
            // shows that the scene started.
            Assert.Contains("REQ Ok!", s.Do("send Navigator NavigateTo 3"));
            Assert.Null(Object.FindObjectOfType(typeof(TopSceneManager)));
        }
    }

    public class ScrapperTests
    {
        [Fact]
        public void StartPrintsTheMobileSearchForBoots()
        {
            using var s = new Session(3);
            // Searches the output printed while the scene started.
            int at = s.StartOutput.IndexOf("REQ Ok!: ");
            Assert.True(at >= 0, s.StartOutput);
            // 9 is the length of "REQ Ok!: ", so the rest of that line is the JSON answer. Trim
            // drops a trailing carriage return.
            string line = s.StartOutput.Substring(at + 9).Split('\n')[0].Trim();
            using var json = JsonDocument.Parse(line);
            Assert.Equal("boots", json.RootElement.GetProperty("keyword").GetString());
            var items = json.RootElement.GetProperty("items");
            Assert.Equal(1, items.GetArrayLength());
            Assert.Equal("32810000004", items[0].GetProperty("productId").GetString());
        }
    }
}
