/*
 * Tests for scene 0's product list. Each test starts a Session, drives it with console commands,
 * then reads text, pictures and canvas states by their scene paths. ShopList holds the shared
 * paths and turns list rows into two-digit ids, so an expected order reads as "01 02 04 05". Some
 * tests restart the scene with Start(0) after changing the culture, the connection, static sign-in
 * fields or an environment variable, to see what a restart keeps. ShopListRules instead starts the
 * session with extra options, to cover the status gate and the price markup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Scene 0's product list: start-up and its status gate, sign-in, search, categories, sort and
// filters, paging, the filters overlay, the frame rate.
namespace Tests
{
    static class ShopList
    {
        public const string Items = "ProductListCanvas/ScrollRect/Content/ItemsContainer/";
        public const string Panel = "ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/";
        public const string Count = "ProductListCanvas/ScrollRect/Content/NumResults";
        /// <summary>
        /// The command ends with a space so the typed words can be appended to it.
        /// </summary>
        public const string Search = "type ProductListCanvas/Header/TextBox/InputField ";

        // The product rows in order, by the last two digits of their ids.
        public static string[] Rows() => Session.Rows(Items).Select(n => n.Substring(9)).ToArray();

        /// <summary>
        /// Splits an expected order such as "07 08 11 01" into ids and ignores repeated spaces.
        /// </summary>
        public static string[] R(string rows) => rows.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        /// <summary>
        /// Rebuilds the full id from two digits: "328100000" plus "11" gives 32810000011, the
        /// reverse of the Substring(9) in Rows.
        /// </summary>
        public static string Price(string id) => Session.Text(Items + "328100000" + id + "/TitlePriceContainer/PriceWishlistContainer/Price");
    }

    public class ShopListTests
    {
        [Fact]
        public void StartUpListsTheFirstPageWithCountersAtZero()
        {
            using var s = new Session();
            // Before any search, the count line shows a greeting instead of a count.
            Assert.Equal("Thank you for shopping on Zenrerel!", Session.Text(ShopList.Count));
            Assert.Equal(ShopList.R("01 02 04 05"), ShopList.Rows());
            // The wish-list and cart counters start at 0 in both headers.
            foreach (string c in new[] { "ProductListCanvas/Header/Heart", "ProductListCanvas/Header/Cart", "ItemCanvas/Header/Heart", "ItemCanvas/Header/Cart" })
                Assert.Equal("0", Session.Text(c + "/Text"));
            Assert.Equal("0 items", Session.Text("WishlistCanvas/WishlistScrollrect/NumItemsBack/Text"));

            // On a device whose culture writes a decimal comma, the markup and prices are still read with a dot.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            // Restarting makes the list load under the new culture. Item 01's lower bound, 11.99 x
            // 1.25 = 14.99, must still come out with a dot.
            s.Start(0);
            Assert.Equal("<color=#03a9f4>$14.99</color>", ShopList.Price("01"));

            // No status (no connection): nothing can be priced, and the maintenance panel says so.
            s.Disconnect();
            s.Start(0);
            // The maintenance panel is fully opaque, with alpha 1.
            Assert.Equal(1f, Session.Get<CanvasGroup>("MaintenancePanel").alpha);
        }

        [Fact]
        public void SignInBringsBackWishListCartOrdersAndAddress()
        {
            // Path prefixes for the address and card sections of the checkout form.
            const string A = "CheckoutCanvas/FormLayoutGroup/AddressContainer/", C = "CheckoutCanvas/FormLayoutGroup/CreditCardContainer/";
            // Opens 05, adds it to the cart and closes its page; this sequence is run twice below.
            string[] addToCart = { "click " + ShopList.Items + "32810000005/ProductImage", "click \"ItemCanvas/Item_32810000005/Footer/QtyPrice/Add To Cart\"", "key Escape" };
            using var s = new Session();
            // The sign-in canvas does not exist at start-up and is fully shown after three
            // seconds.
            Assert.False(Session.Exists("LoginCanvas"));
            s.Do("wait 3");
            Assert.Equal(1f, Session.Get<CanvasGroup>("LoginCanvas").alpha);
            s.Do("send Main FBLogin");
            Assert.Equal(0f, Session.Get<CanvasGroup>("LoginCanvas").alpha);
            Assert.Equal("Test User", Session.Text("MainMenuCanvas/Main/ProfilePicName/Text"));

            // An order of 05 (address saved at checkout), then 02 in the wish list and 05 in the cart.
            s.Do(addToCart);
            // Checks out with an address and card typed in, spins the discount wheel and refuses
            // the share offer. The waits give the wheel and the order time to run.
            s.Do("send Main ShowCart", "send Main ShowCheckout", $"type {A}FirstName Ann", $"type {A}LastName Lee",
                $"type {A}Address \"1 Main St\"", $"type {A}City Austin", $"type {A}ZIPPostalCode 73301",
                $"type {C}CardNumber 4242424242424242", $"select {C}ExpirationContainer/ExpirationYear 2",
                $"type {C}SecurityCodeContainer/SecurityCode 123", "send Main Validate",
                "swipe DiscountWheelCanvas/Wheel 9 0 10", "wait 8", "send Main ShareDiscountRefused", "wait 5");
            // After the order, 02 goes into the wish list and 05 back into the cart, so the saved
            // state differs from the order.
            s.Do("click " + ShopList.Items + "32810000002/TitlePriceContainer/PriceWishlistContainer/AddToWishlistButton");
            s.Do(addToCart);

            Login.FirstName = Login.City = null;   // a new process: the address comes from the saved file
            s.Start(0);
            // Before sign-in, nothing from the saved state is shown.
            Assert.Equal("0", Session.Text("ProductListCanvas/Header/Cart/Text"));
            s.Do("send Main FBLogin");
            Assert.Equal("1", Session.Text("ProductListCanvas/Header/Heart/Text"));
            Assert.Equal("1", Session.Text("ProductListCanvas/Header/Cart/Text"));
            Assert.True(Session.Exists("WishlistContentHolder/32810000002"));
            // The restored cart row is priced as on the item page: 12.99 x 1.25 = $16.24.
            Assert.Equal("$16.24", Session.Text("CartItemsContainer/32810000005/OptionsContainer/PriceQtyDelete/PriceShipping/Price"));
            Assert.Equal("Processing Order", Session.Text("OrderHistoryCanvas/ScrollRect/Container/32810000005/Information/Status/Status"));
            // The address typed at checkout comes back from the saved file, because the static
            // fields were cleared.
            Assert.Equal("Ann", Session.Get<InputField>(A + "FirstName").text);
            Assert.Equal("Austin", Session.Get<InputField>(A + "City").text);

            // A session the sign-in service restores during the three-second wait is signed in too.
            Login.FirstName = Login.City = null;
            s.Start(0);
            // Called before the wait ends, so the app finds the service already signed in and
            // loads that user's cart without FBLogin.
            Facebook.Unity.FB.LogInWithReadPermissions(null, null);
            s.Do("wait 3");
            Assert.Equal("Test User", Session.Text("MainMenuCanvas/Main/ProfilePicName/Text"));
            Assert.Equal("1", Session.Text("ProductListCanvas/Header/Cart/Text"));

            // Another user on this device signs in as themselves, not as the one the saved file names.
            Environment.SetEnvironmentVariable("FB_USER_ID", "1000000000000002");
            try
            {
                Login.FirstName = Login.City = null;
                s.Start(0);
                s.Do("send Main FBLogin");
                // That user sees an empty cart and no saved first name.
                Assert.Equal("0", Session.Text("ProductListCanvas/Header/Cart/Text"));
                Assert.Equal("", Session.Get<InputField>(A + "FirstName").text);
            }
            finally { Environment.SetEnvironmentVariable("FB_USER_ID", null); }
        }

        [Fact]
        public void SearchListsMatchingRowsAndNothingForUnknownWords()
        {
            using var s = new Session();
            s.Do(ShopList.Search + "dress");
            // The word matches three titles, including 11, which sits beyond the first page.
            Assert.Equal(ShopList.R("01 02 11"), ShopList.Rows());
            Assert.Equal("Found <color=#03a9f4>3</color> Products", Session.Text(ShopList.Count));
            Assert.Equal("Chiffon Beach Cover Up Dress", Session.Text(ShopList.Items + "32810000011/TitlePriceContainer/ProductTitle/Text"));
            Assert.Equal("<color=#03a9f4>$11.50</color>", ShopList.Price("11"));
            // List pictures come 220 wide.
            Assert.Equal(220, Session.Get<RawImage>(ShopList.Items + "32810000011/ProductImage").texture.width);
            s.Disconnect();   // a search page that does not come: no rows, a count of 0
            s.Do(ShopList.Search + "boots");
            Assert.Empty(ShopList.Rows());
            Assert.Equal("Found <color=#03a9f4>0</color> Products", Session.Text(ShopList.Count));
            s.Reconnect();
            // The quotes keep "dress zzqx" as one typed value. The phrase with the unknown word
            // lists nothing, although "dress" alone matches three rows.
            s.Do(ShopList.Search + "\"dress zzqx\"");
            Assert.Empty(ShopList.Rows());
        }

        [Fact]
        public void CategoryListsItsProductsAndClearsTheSearch()
        {
            using var s = new Session();
            // A search is typed first so the test can check that opening a category clears it.
            // Dresses then lists the same three rows as the "dress" search.
            s.Do(ShopList.Search + "boots", "click ProductListCanvas/Header/MenuButton",
                "click MainMenuCanvas/Main/WomensApparel", "click MainMenuCanvas/WomensApparel/Dresses");
            Assert.Equal(ShopList.R("01 02 11"), ShopList.Rows());
            Assert.Equal("", Session.Get<InputField>("ProductListCanvas/Header/TextBox/InputField").text);
        }

        [Fact]
        public void SortOnSaleAndFreeShipReloadTheList()
        {
            const string P = ShopList.Panel;
            using var s = new Session();
            // Each sort button comes with its label and the first four rows it gives. BestMatch
            // comes last, restoring the start-up order for the filter checks below.
            foreach (var (button, label, rows) in new[] {
                ("PriceUp", "Price (Up)", "07 08 11 01"), ("PriceDown", "Price (Down)", "02 04 09 12"),
                ("Popularity", "Popularity", "05 11 04 01"), ("SellerRating", "Seller Rating", "08 11 02 07"),
                ("BestMatch", "Best Match", "01 02 04 05") })
            {
                s.Do($"click {P}Sort", $"click {P}Sort/ListMask/List/{button}");
                Assert.Equal(ShopList.R(rows), ShopList.Rows());
                // The chosen label shows on both the inline panel and the overlay panel, and the
                // drop list closes.
                Assert.Equal(label, Session.Text(P + "Sort/Text"));
                Assert.Equal(label, Session.Text("ProductListCanvas/FiltersContainer/Panel/Sort/Text"));
                Assert.False(GameObject.Find(P + "Sort/ListMask").activeSelf);
            }
            // OnSale keeps only the sale items; a second click restores the start-up rows.
            s.Do($"click {P}OnSale");
            Assert.Equal(ShopList.R("01 04 07 09"), ShopList.Rows());
            Assert.True(Session.Get<Image>(P + "OnSale/Box/Checkmark").enabled);
            s.Do($"click {P}OnSale");
            Assert.Equal(ShopList.R("01 02 04 05"), ShopList.Rows());
            Assert.False(Session.Get<Image>(P + "OnSale/Box/Checkmark").enabled);
            // Keeps row 01's object to show that FreeShip rebuilds the list even though the same
            // rows come back. A destroyed Unity object compares equal to null.
            GameObject row = GameObject.Find(ShopList.Items + "32810000001");
            s.Do($"click {P}FreeShip");
            Assert.True(Session.Get<Image>(P + "FreeShip/Box/Checkmark").enabled);
            Assert.True(row == null);
            Assert.Equal(ShopList.R("01 02 04 05"), ShopList.Rows());
        }

        [Fact]
        public void ScrollingToTheEndAppendsTheNextPage()
        {
            using var s = new Session();
            // Scrolling to the bottom appends the next page after the rows already shown instead
            // of replacing them. The third page holds only 12.
            s.Do("scroll ProductListCanvas/ScrollRect 0");
            Assert.Equal(ShopList.R("01 02 04 05 07 08 09 11"), ShopList.Rows());
            s.Do("scroll ProductListCanvas/ScrollRect 0");
            Assert.Equal(ShopList.R("01 02 04 05 07 08 09 11 12"), ShopList.Rows());
        }

        [Fact]
        public void FiltersOverlayFadesInPast400AndOutAgain()
        {
            const string Overlay = "ProductListCanvas/FiltersContainer", Inline = "ProductListCanvas/ScrollRect/Content/FiltersContainer";
            using var s = new Session();
            // OnSale is checked inline first, so the overlay can be shown to carry the same state.
            s.Do($"click {ShopList.Panel}OnSale");
            Assert.DoesNotContain("FadeIn", s.Do("scroll ProductListCanvas/ScrollRect 0.5"));   // 322 down
            // Scrolling to the bottom passes 400 and plays FadeIn on the overlay. The overlay then
            // takes clicks while the inline filters are hidden.
            Assert.Contains($"anim {Overlay} FadeIn", s.Do("scroll ProductListCanvas/ScrollRect 0"));
            Assert.True(Session.Get<CanvasGroup>(Overlay).blocksRaycasts);
            Assert.True(Session.Get<Image>(Overlay + "/Panel/OnSale/Box/Checkmark").enabled);
            Assert.False(GameObject.Find(Inline).activeSelf);
            // Back at the top, the overlay fades out and the inline filters return.
            Assert.Contains($"anim {Overlay} FadeOut", s.Do("scroll ProductListCanvas/ScrollRect 1"));
            Assert.False(Session.Get<CanvasGroup>(Overlay).blocksRaycasts);
            Assert.True(GameObject.Find(Inline).activeSelf);
        }

        [Fact]
        public void FrameRateIsEightIdleAndMaxWhilePressed()
        {
            using var s = new Session();
            s.Do("send Main ToggleBatterySaver");   // MaxFPS 30
            var rates = new List<int>();
            // Records the target frame rate once per frame for as long as the coroutine runs on
            // Main.
            IEnumerator Record() { while (true) { rates.Add(Application.targetFrameRate); yield return null; } }
            Session.Get<Main>("Main").StartCoroutine(Record());
            s.Do("wait 1");
            // With nothing pressed, every frame of that second is capped at 8.
            Assert.All(rates, r => Assert.Equal(8, r));
            rates.Clear();
            s.Do("swipe ProductListCanvas/ScrollRect 0 0 5");
            // While the swipe lasts, the cap is the battery saver's 30; it falls back to 8 on the
            // first frame after.
            Assert.Equal(new[] { 30, 30, 30, 30, 30, 8 }, rates.Take(6));
        }
    }

    public class ShopListRules
    {
        // The status answer gates start-up: "off" first, then an enforced update whose version is not
        // this one (Version 1.0); else the list loads.
        [Theory]
        [InlineData("MaintenancePanel", "--status", "off")]
        [InlineData("MaintenancePanel", "--status", "off", "--update-required", "yes", "--version", "2.0")]
        [InlineData("UpdateRequired", "--update-required", "yes", "--version", "2.0")]
        [InlineData(null, "--update-required", "yes")]
        [InlineData(null, "--version", "2.0")]
        public void StatusGate(string shown, params string[] options)
        {
            // Each case names the panel it expects, or null for none.
            using var s = new Session(0, options);
            foreach (string panel in new[] { "MaintenancePanel", "UpdateRequired" })
                Assert.Equal(panel == shown, Session.Exists(panel) && Session.Get<CanvasGroup>(panel).alpha == 1f);
            // When a panel blocks start-up, no rows load; otherwise the first page's four rows do.
            Assert.Equal(shown == null ? 4 : 0, ShopList.Rows().Length);
        }

        // A list price is the lower bound of its range times the server's markup, rounded to cents.
        [Fact]
        public void ListPricesCarryTheMarkup()
        {
            // A markup of 2 doubles each lower bound: 11.99 gives $23.98, 22.50 gives $45.00 and
            // 20.99 gives $41.98. At the default 1.25, the same 11.99 gives the $14.99 seen in the
            // start-up test.
            using var s = new Session(0, "--markup", "2");
            Assert.Equal(new[] { "$23.98", "$45.00", "$41.98" }.Select(p => "<color=#03a9f4>" + p + "</color>"),
                new[] { "01", "02", "04" }.Select(ShopList.Price));
        }
    }
}
