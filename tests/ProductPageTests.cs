// The product page (options and prices, ratings and reviews, pictures and zoom, the
// description web view, sharing), each through scene 0 and the console device; then the price rules.
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Paths and readers for scene 0's product page, shared by the tests below. An open item page
    /// lives under ItemCanvas as Item_ plus its id.
    /// </summary>
    static class Page
    {
        public const string List = "ProductListCanvas/ScrollRect/Content/ItemsContainer/";
        public static string Item(string id) => "ItemCanvas/Item_" + id;
        /// <summary>
        /// Opens an item by clicking the picture in its list row. It returns what the click
        /// printed.
        /// </summary>
        public static string Open(Session s, string id) => s.Do("click " + List + id + "/ProductImage");
        /// <summary>
        /// Clicks each named choice of one option in turn, one command per choice. The path is
        /// quoted because option names such as Ships From contain spaces.
        /// </summary>
        public static string Pick(Session s, string id, string option, params string[] choices) => s.Do(choices.Select(c =>
            "click \"" + Item(id) + "/Footer/" + option + "/OptionChoices/OptionChoicesScrollRect/OptionChoicesLayoutGroup/" + c + "\"").ToArray());
        public static string Price(string id) => Session.Text(Item(id) + "/Footer/QtyPrice/Price/TextPrice");
        /// <summary>
        /// The price text stays inactive until every option of the item has a choice, so this tells
        /// whether any price is shown.
        /// </summary>
        public static bool Priced(string id) => GameObject.Find(Item(id) + "/Footer/QtyPrice/Price/TextPrice").activeSelf;
        public static string Button(string id, string name) => "click " + Item(id) + "/ContentScrollRect/ContentLayoutGroup/ButtonLayout/" + name;
        /// <summary>
        /// Counts only the content children whose names contain "***". Review rows are named that
        /// way, a date followed by a masked name, so other content rows are left out.
        /// </summary>
        public static int Reviews(string id) => Enumerable.Range(0, GameObject.Find(Item(id) + "/ContentScrollRect/ContentLayoutGroup").transform.childCount)
            .Count(i => GameObject.Find(Item(id) + "/ContentScrollRect/ContentLayoutGroup").transform.GetChild(i).name.Contains("***"));
        /// <summary>
        /// The zoomed picture's texture, which is null once the zoom is closed.
        /// </summary>
        public static Texture Photo => Session.Get<RawImage>("PhotoZoom/Background/Outline/ImageMask/Photo").texture;
    }

    public class ProductPageTests
    {
        [Fact]
        public void ShowsTheItemPricesEachSkuAndCloses()
        {
            using var s = new Session();
            Page.Open(s, "32810000005");
            Assert.Equal("Wireless Bluetooth Earphones with Charging Case", Session.Text("ItemCanvas/Header/Title/Text"));
            // The figures sit inside rich-text markup, so the number is matched between the
            // closing and opening tags.
            Assert.Contains(">5,120<", Session.Text(Page.Item("32810000005") + "/ContentScrollRect/ContentLayoutGroup/NumOrders"));
            Assert.Contains(">80.0%<", Session.Text(Page.Item("32810000005") + "/ContentScrollRect/ContentLayoutGroup/Satisfaction"));
            Assert.Equal(64, Session.Get<RawImage>(Page.Item("32810000005") + "/ContentScrollRect/ContentLayoutGroup/ImageScrollRect/ImagesLayoutGroup/ScrollImage3").texture.width);
            Assert.Equal("$16.24", Page.Price("32810000005"));                      // 12.99 x 1.25, no options
            // Entry 2 of the quantity list gives three. $48.72 is 3 x 16.24, the already rounded
            // unit price, whereas 12.99 x 3 x 1.25 would be 48.71.
            s.Do("select " + Page.Item("32810000005") + "/Footer/QtyPrice/Qty/Dropdown 2");
            Assert.Equal("$48.72", Page.Price("32810000005"));
            Assert.Equal("Free Shipping", Session.Text(Page.Item("32810000005") + "/Footer/QtyPrice/Price/Shipping"));
            // Closing removes the page and stops ItemCanvas from taking clicks, so the list
            // beneath can be used again.
            s.Do("click ItemCanvas/Header/CloseButton");
            Assert.True(GameObject.Find(Page.Item("32810000005")) == null);
            Assert.False(Session.Get<CanvasGroup>("ItemCanvas").blocksRaycasts);

            Page.Open(s, "32810000002");
            // This item has one option, so no price shows until a Size is picked.
            Assert.False(Page.Priced("32810000002"));
            Page.Pick(s, "32810000002", "Size", "M");
            Assert.Equal("$28.12", Page.Price("32810000002"));                      // 22.50 x 1.25
            // Escape closes the page just as the close button does.
            s.Do("key Escape");
            Assert.True(GameObject.Find(Page.Item("32810000002")) == null);

            Page.Open(s, "32810000001");
            Page.Pick(s, "32810000001", "Size", "L");                                // out of option order
            Assert.False(Page.Priced("32810000001"));                                // one of two picked
            // Add To Cart also stays disabled while any option lacks a choice.
            Assert.False(Session.Get<Button>(Page.Item("32810000001") + "/Footer/QtyPrice/Add To Cart").interactable);
            Page.Pick(s, "32810000001", "Color", "100102");
            // The discounted sum is rounded to 12.74 before the markup is applied. Unrounded,
            // 12.7425 x 1.25 = 15.928 would show $15.93.
            Assert.Equal("$15.92", Page.Price("32810000001"));                      // (15.99 + 1) x 0.75 = 12.74, x 1.25 = 15.925
            Page.Pick(s, "32810000001", "Size", "XL");                               // replaces L
            // Likewise 17.99 x 0.75 is first rounded to 13.49, and 13.49 x 1.25 = 16.8625 shows as
            // $16.86.
            Assert.Equal("$16.86", Page.Price("32810000001"));                      // (15.99 + 2) x 0.75 x 1.25
            s.Do("key Escape");

            Page.Open(s, "32810000004");
            Page.Pick(s, "32810000004", "Color", "Brown");
            Page.Pick(s, "32810000004", "Ships From", "USA");
            Assert.False(Page.Priced("32810000004"));
            Page.Pick(s, "32810000004", "Size", "38");
            // 34.99 x 0.7 = 24.493 rounds to 24.49, and 24.49 x 1.25 = 30.6125 gives $30.61. No
            // price appears until the third option, Size, is picked.
            Assert.Equal("$30.61", Page.Price("32810000004"));                      // (29.99 + 5) x 0.7 x 1.25
            Assert.True(Session.Get<Button>(Page.Item("32810000004") + "/Footer/QtyPrice/Add To Cart").interactable);
            s.Do("key Escape");

            // A decimal-comma device reads the page's price with a dot; a page that does not come closes again.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Page.Open(s, "32810000005");
            Assert.Equal("$16.24", Page.Price("32810000005"));
            s.Do("key Escape");
            // After Disconnect the item page request gets no answer. Open prints the error, and
            // the page does not stay open.
            s.Disconnect();
            Assert.Contains("Item page not loaded", Page.Open(s, "32810000005"));
            Assert.True(GameObject.Find(Page.Item("32810000005")) == null);
            Assert.False(Session.Get<CanvasGroup>("ItemCanvas").blocksRaycasts);
        }

        // This ScrollRect has no content (no layout group grows it here), so at 0 pages 2 and 3
        // come at once and empty ones are asked for until it is scrolled back up.
        [Fact]
        public void ShowsTheRatingAndPagesTheReviews()
        {
            using var s = new Session();
            Page.Open(s, "32810000001");
            // The summary gives 7 reviews while only 3 rows are shown at first, so it comes from
            // the whole rating and not from the loaded rows.
            Assert.Equal("4.6 out of 5 (Based on 7 reviews)", Session.Text("AverageRatingContainer(Clone)/RatingText"));
            // The dark star bar's width follows the average; it is compared to two decimal places.
            Assert.Equal(146.24f, Session.Get<RectTransform>("AverageRatingContainer(Clone)/StarContainer/StarMask/DarkBlue").sizeDelta.x, 2);
            Assert.Equal(3, Page.Reviews("32810000001"));
            Assert.Equal("Beautiful dress, the colours are bright.\nFits true to size.", Session.Text("02 Jun 2017 09:14A***a/Review"));
            // A single review's star bar is sized the same way, here 64.
            Assert.Equal(64f, Session.Get<RectTransform>("09 Jun 2017 11:02K***n/StarContainer/StarMask/DarkBlue").sizeDelta.x, 2);
            // Scrolling to the bottom and back to the top loads the remaining pages, after which
            // all 7 review rows exist.
            s.Do("scroll " + Page.Item("32810000001") + "/ContentScrollRect 0", "scroll " + Page.Item("32810000001") + "/ContentScrollRect 1");
            Assert.Equal(7, Page.Reviews("32810000001"));
            Assert.Equal("T***i", Session.Text("28 Jun 2017 13:47T***i/NameDate/Name"));

            // The cable (no ratings) is not listed (shipping not free): it opens from the saved wish list.
            using (var http = new HttpClient())
            {
                // The add request goes straight to the stub server with the storefront named in
                // its Host header. This way the wish list of user 1000000000000001 already holds
                // the cable before the app signs in.
                var add = new HttpRequestMessage(HttpMethod.Post, Environment.GetEnvironmentVariable("STUB_SERVER") + "/mobile_app/wishlist.php?action=add")
                { Content = new FormUrlEncodedContent(new[] { Field("user_id", "1000000000000001"), Field("sku", "32810000006"), Field("image_url", "http://ae01.alicdn.com/kf/32810000006-1.jpg") }) };
                add.Headers.Host = "www.storefront.example";
                // EnsureSuccessStatusCode throws on a failed add, so the test stops here rather
                // than at a later, less clear assertion.
                http.Send(add).EnsureSuccessStatusCode();
            }
            // Escape closes the dress page. Signing in loads the saved wish list, and its row for
            // 06 is then opened.
            s.Do("key Escape", "send Main FBLogin", "send Main ToggleWishlist", "click WishlistCanvas/WishlistScrollrect/WishlistContentHolder/32810000006/ProductImage");
            Assert.Equal("USB C Fast Charging Cable 2m", Session.Text("ItemCanvas/Header/Title/Text"));
            // An item without ratings gets no rating summary and no review rows.
            Assert.True(GameObject.Find("AverageRatingContainer(Clone)") == null);
            Assert.Equal(0, Page.Reviews("32810000006"));
        }

        /// <summary>
        /// Builds one form field for the wish-list request.
        /// </summary>
        static System.Collections.Generic.KeyValuePair<string, string> Field(string k, string v) => new(k, v);

        // Gallery pictures come 64x64, choice thumbnails 50x50 (their big picture 64x64).
        [Fact]
        public void ZoomsAPictureAndAChoicesBigPicture()
        {
            using var s = new Session();
            Page.Open(s, "32810000001");
            s.Do("click " + Page.Item("32810000001") + "/ContentScrollRect/ContentLayoutGroup/ImageScrollRect/ImagesLayoutGroup/ScrollImage1");
            Assert.Equal(64, Page.Photo.width);
            // While zoomed, the zoom canvas takes clicks and the blur panel is shown behind the
            // picture.
            Assert.True(Session.Get<CanvasGroup>("PhotoZoom").blocksRaycasts);
            Assert.True(Session.Get<RawImage>("Blur/Panel").enabled);
            // Escape closes only the zoom; the item page beneath stays open.
            s.Do("key Escape");
            Assert.Null(Page.Photo);
            Assert.False(Session.Get<CanvasGroup>("PhotoZoom").blocksRaycasts);
            Assert.False(Session.Get<RawImage>("Blur/Panel").enabled);
            Assert.False(GameObject.Find(Page.Item("32810000001")) == null);

            // Picking a choice that has its own picture zooms that picture: the thumbnail is 50
            // wide, while the zoom shows the 64-wide big one.
            Page.Pick(s, "32810000001", "Color", "100103");
            Assert.Equal(50, Session.Get<RawImage>(Page.Item("32810000001") + "/Footer/Color/OptionChoices/OptionChoicesScrollRect/OptionChoicesLayoutGroup/100103").texture.width);
            Assert.Equal(64, Page.Photo.width);
            // Clicking the blur panel closes the zoom just as Escape does.
            s.Do("click Blur/Panel");
            Assert.Null(Page.Photo);
            Assert.False(Session.Get<CanvasGroup>("PhotoZoom").blocksRaycasts);
        }

        [Fact]
        public void ShowsTheDescriptionInTheWebViewAndClosesIt()
        {
            using var s = new Session();
            Page.Open(s, "32810000001");
            string shown = s.Do(Page.Button("32810000001", "ViewFullDescription"));
            Assert.Contains("webview shown\nWomen Summer Floral Print Maxi Dress\nFloral maxi dress in a light, breathable fabric for warm days.\nMaterial: polyester, spandex", shown.Replace("\r", ""));
            // Opening the close action as a web view URL removes the web view: nothing tagged
            // WebView remains, and the console reports none.
            s.Do("web-open uniwebview://action?close=y");
            Assert.True(GameObject.FindWithTag("WebView") == null);
            Assert.Contains("no web view", s.Do("web"));
        }

        [Fact]
        public void SharesTheTitleAndPicture()
        {
            using var s = new Session();
            Page.Open(s, "32810000005");
            // Sharing prints the item's title and its first picture's URL together on one line.
            Assert.Contains("share Wireless Bluetooth Earphones with Charging Case http://ae01.alicdn.com/kf/32810000005-1.jpg\n",
                s.Do(Page.Button("32810000005", "Share")).Replace("\r", ""));
        }
    }

    public class ProductPagePriceRules
    {
        // A page whose SKUs carry no actSkuCalPrice (no promotion): the first skuCalPrice is used.
        [Fact]
        public void WithoutAnActSkuCalPriceTheFirstSkuCalPriceIsUsed()
        {
            using var s = new Session();
            // The stub server's address is kept as the filter's target before the variable is
            // pointed at the filter.
            string target = Environment.GetEnvironmentVariable("STUB_SERVER");
            // Removes each actSkuCalPrice field together with its trailing comma, so the JSON
            // stays well formed.
            using var filter = Filter(target, body => System.Text.RegularExpressions.Regex.Replace(body, "\"actSkuCalPrice\":\"[0-9.]*\",", ""));
            Environment.SetEnvironmentVariable("STUB_SERVER", filter.Prefixes.First().Replace("+", "127.0.0.1"));
            Page.Open(s, "32810000001");
            Page.Pick(s, "32810000001", "Color", "100102");
            Page.Pick(s, "32810000001", "Size", "XL");
            // Without a promotion price, neither the XL extra nor the 0.75 factor applies: 15.99 x
            // 1.25 = 19.9875 shows as $19.99.
            Assert.Equal("$19.99", Page.Price("32810000001"));                      // 15.99 x 1.25
        }

        // Passes each request on to the server, editing the item pages' text.
        static HttpListener Filter(string target, Func<string, string> edit)
        {
            // Binding to port 0 lets the system choose a free port, which is read and then
            // released so HttpListener can take it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://+:" + port + "/");
            listener.Start();
            // One client forwards every request for the listener's whole lifetime.
            var http = new HttpClient();
            Task.Run(async () =>
            {
                // Requests are handled one at a time, and each is answered before the next is
                // accepted.
                while (listener.IsListening)
                {
                    HttpListenerContext c;
                    // Once the listener is stopped, as disposing it at the end of the test does,
                    // waiting for a context throws and the loop ends.
                    try { c = await listener.GetContextAsync(); } catch (Exception) { return; }
                    // RawUrl keeps the path and query, so the same request is made on the target.
                    var req = new HttpRequestMessage(new HttpMethod(c.Request.HttpMethod), target.TrimEnd('/') + c.Request.RawUrl);
                    // The incoming Host header is passed on unchanged, so the server sees the host
                    // the app asked for.
                    req.Headers.Host = c.Request.Headers["Host"];
                    if (c.Request.HasEntityBody)
                    {
                        // Bodies such as form posts are streamed through together with their
                        // content type.
                        req.Content = new StreamContent(c.Request.InputStream);
                        req.Content.Headers.TryAddWithoutValidation("Content-Type", c.Request.ContentType);
                    }
                    HttpResponseMessage r = await http.SendAsync(req);
                    byte[] body = await r.Content.ReadAsByteArrayAsync();
                    // Only item pages, whose paths begin with /item/, are edited. Every other
                    // answer is passed back byte for byte.
                    if (c.Request.Url.AbsolutePath.StartsWith("/item/")) body = System.Text.Encoding.UTF8.GetBytes(edit(System.Text.Encoding.UTF8.GetString(body)));
                    c.Response.StatusCode = (int)r.StatusCode;
                    // The content type is copied only when the answer has one.
                    c.Response.ContentType = r.Content.Headers.ContentType?.ToString();
                    await c.Response.OutputStream.WriteAsync(body);
                    c.Response.Close();
                }
            });
            return listener;
        }
    }
}
