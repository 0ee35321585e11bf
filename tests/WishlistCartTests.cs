// Scene 0: wish list, cart, order history, menu and settings,
// the back key; then the cart total's rule (prices × quantity + shipping).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Paths into the scene, commands for the session, and form posts to the shop's server, shared
    /// by every test class in this namespace.
    /// </summary>
    static class Shop
    {
        public const string List = "ProductListCanvas/ScrollRect/Content/ItemsContainer/";
        public const string Wish = "WishlistCanvas/WishlistScrollrect/WishlistContentHolder/";
        public const string Cart = "CartCanvas/CartScrollRect/CartItemsContainer/";
        public const string Orders = "OrderHistoryCanvas/ScrollRect/Container/";
        /// <summary>
        /// The two catalogue SKUs the tests open. Their titles and prices are asserted further
        /// down.
        /// </summary>
        public const string Earphones = "32810000005", Lace = "32810000002";
        /// <summary>
        /// One client for all posts, reused across tests.
        /// </summary>
        static readonly HttpClient Http = new HttpClient();

        public static string Page(string sku) => "ItemCanvas/Item_" + sku + "/";
        /// <summary>
        /// The path is quoted because "Add To Cart" contains spaces, which would otherwise split
        /// the command.
        /// </summary>
        public static string Buy(string sku) => "click \"" + Page(sku) + "Footer/QtyPrice/Add To Cart\"";
        public static string AddWish(string sku) => "click " + Page(sku) + "ContentScrollRect/ContentLayoutGroup/ButtonLayout/AddToWishlist";
        public static string Heart(string sku) => "click " + List + sku + "/TitlePriceContainer/PriceWishlistContainer/AddToWishlistButton";
        public static string Qty(string row) => Cart + row + "/OptionsContainer/PriceQtyDelete/Qty/Dropdown";
        public static string Price(string row) => Session.Text(Cart + row + "/OptionsContainer/PriceQtyDelete/PriceShipping/Price");
        public static string Shipping(string row) => Session.Text(Cart + row + "/OptionsContainer/PriceQtyDelete/PriceShipping/Shipping");
        public static string Total => Session.Text("CartCanvas/CheckoutHeader/Panel/Price");
        public static string Title => Session.Text("ItemCanvas/Header/Title/Text");
        /// <summary>
        /// blocksRaycasts is used as the sign that a canvas is showing; alpha alone is not checked.
        /// </summary>
        public static bool Shown(string canvas) => Session.Get<CanvasGroup>(canvas).blocksRaycasts;

        // The shop's back end, posted to as the app posts its forms (user_id of the signed-in test user).
        public static string Post(string page, params string[] fields)
        {
            var form = new List<KeyValuePair<string, string>> { new("user_id", "1000000000000001") };
            // Each field is split at its first '=', so a value may itself contain '='. Every field
            // must contain one, because IndexOf returning -1 would make the range throw.
            foreach (string f in fields) form.Add(new(f[..f.IndexOf('=')], f[(f.IndexOf('=') + 1)..]));
            // The base URL comes from STUB_SERVER. The page path is appended after /mobile_app/.
            var request = new HttpRequestMessage(HttpMethod.Post, Environment.GetEnvironmentVariable("STUB_SERVER") + "/mobile_app/" + page)
                { Content = new FormUrlEncodedContent(form) };
            // The Host header is set by hand so the server answers as it would for the app's own
            // requests.
            request.Headers.Host = "www.storefront.example";
            // Blocks until the reply body is read, so the server's state is settled before the
            // next command.
            return Http.Send(request).Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Writes a cart row on the server directly, as the app's add-to-cart post does, without
        /// going through the UI.
        /// </summary>
        public static void CartRow(string sku, string price, string shipping, int quantity) =>
            Post("cart.php?action=add", "sku=" + sku, "title=T" + sku, "image=http://ae01.alicdn.com/kf/" + sku + ".jpg",
                "price=" + price, "shipping=" + shipping, "quantity=" + quantity);
    }

    public class WishlistTests
    {
        [Fact]
        public void HeartAndPageAddItOnceRowOpensAndDeleteRemoves()
        {
            using var s = new Session();
            // Opening an empty wish list shows a popup instead of the list.
            Assert.Contains("anim MessageCanvas/WishlistEmpty Popup", s.Do("send Main ToggleWishlist"));

            // The row exists only on the server. It loads into the cart at sign-in.
            Shop.CartRow("32810000006", "3.49", "1.20", 1);   // in the cart, not on the list
            // After sign-in, Lace is hearted from the list and Earphones is added from its product
            // page. The wait lets the first add finish.
            s.Do("send Main FBLogin", Shop.Heart(Shop.Lace), "wait 1", "click " + Shop.List + Shop.Earphones + "/ProductImage",
                Shop.AddWish(Shop.Earphones));
            // Rows appear in the order they were added.
            Assert.Equal(new[] { Shop.Lace, Shop.Earphones }, Session.Rows(Shop.Wish));
            Assert.Equal("2", Session.Text("ProductListCanvas/Header/Heart/Text"));
            Assert.Equal("2", Session.Text("ItemCanvas/Header/Heart/Text"));
            Assert.Equal("2 items", Session.Text("WishlistCanvas/WishlistScrollrect/NumItemsBack/Text"));
            // The server also holds both SKUs, so adding saves the item remotely as well as in the
            // scene.
            string saved = Shop.Post("wishlist.php?action=get");
            Assert.Contains("\"sku\":\"" + Shop.Lace + "\"", saved);
            Assert.Contains("\"sku\":\"" + Shop.Earphones + "\"", saved);

            // Adding an item that is already listed shows a popup and leaves the count at 2.
            Assert.Contains("anim MessageCanvas/AlreadyInWishlist Popup", s.Do(Shop.AddWish(Shop.Earphones)));
            Assert.Equal("2", Session.Text("ProductListCanvas/Header/Heart/Text"));

            s.Do("click ItemCanvas/Header/CloseButton", "send Main ToggleWishlist");
            Assert.True(Shop.Shown("WishlistCanvas"));
            // Tapping a row hides the list and opens that product's page.
            s.Do("click " + Shop.Wish + Shop.Lace + "/ProductImage");
            Assert.False(Shop.Shown("WishlistCanvas"));
            Assert.Equal("Elegant Lace Bodycon Party Dress", Shop.Title);

            // Deleting a row updates the row list, the header count and the server copy together.
            s.Do("click ItemCanvas/Header/CloseButton", "send Main ToggleWishlist", "click " + Shop.Wish + Shop.Earphones + "/DeleteButton");
            Assert.Equal(new[] { Shop.Lace }, Session.Rows(Shop.Wish));
            Assert.Equal("1", Session.Text("ProductListCanvas/Header/Heart/Text"));
            Assert.DoesNotContain(Shop.Earphones, Shop.Post("wishlist.php?action=get"));
            // ToggleWishlist flips the list's state, so this call closes it.
            s.Do("send Main ToggleWishlist");
            Assert.False(Shop.Shown("WishlistCanvas"));

            // Added from the page of a cart row the list does not show: the row's picture is fetched.
            s.Do("send Main ShowCart", "click " + Shop.Cart + "32810000006/ProductImage", Shop.AddWish("32810000006"));
            Assert.DoesNotContain("32810000006", Session.Rows(Shop.List));
            Assert.NotNull(Session.Get<RawImage>(Shop.Wish + "32810000006/ProductImage/Button").texture);
            Assert.Equal("2", Session.Text("ProductListCanvas/Header/Heart/Text"));
        }
    }

    public class CartTests
    {
        [Fact]
        public void AddTwiceChangeQuantityDeleteShowHideAndOpen()
        {
            using var s = new Session();
            // Opening an empty cart shows a popup instead of the cart.
            Assert.Contains("anim MessageCanvas/CartEmpty Popup", s.Do("send Main ShowCart"));

            string page = Shop.Page(Shop.Earphones) + "Footer/QtyPrice/";
            // The dropdown index is the quantity minus one. Index 1 buys 2 and index 0 buys 1. The
            // second purchase of the same SKU becomes its own row.
            s.Do("send Main FBLogin", "click " + Shop.List + Shop.Earphones + "/ProductImage",
                "select " + page + "Qty/Dropdown 1", Shop.Buy(Shop.Earphones), "select " + page + "Qty/Dropdown 0", Shop.Buy(Shop.Earphones));
            string[] rows = Session.Rows(Shop.Cart);
            Assert.Equal(2, rows.Length);
            Assert.Equal(Shop.Earphones, rows[0]);
            // The second row's key is the SKU with a "_" suffix, so the two rows stay separate.
            Assert.StartsWith(Shop.Earphones + "_", rows[1]);
            // 2 × 16.24 = 32.48. The second row is 1 × 16.24 = 16.24, and the total is 32.48 +
            // 16.24 = 48.72.
            Assert.Equal("$32.48", Shop.Price(rows[0]));
            Assert.Equal("$16.24", Shop.Price(rows[1]));
            Assert.Equal("$48.72 USD", Shop.Total);
            Assert.Equal("2", Session.Text("ProductListCanvas/Header/Cart/Text"));
            // The server stores the suffixed key, so the split rows survive a reload.
            Assert.Contains("\"sku\":\"" + rows[1] + "\"", Shop.Post("cart.php?action=get"));

            s.Do("send Main ShowCart");   // the product's page stays open under the cart
            Assert.True(Shop.Shown("CartCanvas"));
            // Index 2 means quantity 3: 3 × 16.24 = 48.72. The total becomes 48.72 + 16.24 =
            // 64.96.
            s.Do("select " + Shop.Qty(rows[0]) + " 2");
            Assert.Equal("$48.72", Shop.Price(rows[0]));
            Assert.Equal("$64.96 USD", Shop.Total);
            // The server's copy of the first row now has quantity "3".
            Assert.Matches("\"sku\":\"" + Shop.Earphones + "\"[^}]*\"quantity\":\"3\"", Shop.Post("cart.php?action=get"));

            // That quantity is the row's: Add To Cart on the page still open adds the page's one.
            s.Do("send Main HideCart", Shop.Buy(Shop.Earphones), "send Main ShowCart");
            string added = Session.Rows(Shop.Cart)[2];
            Assert.Equal("$16.24", Shop.Price(added));
            s.Do("click " + Shop.Cart + added + "/OptionsContainer/PriceQtyDelete/Delete");

            // Deleting the suffixed row leaves the first row alone. The total returns to 48.72 and
            // the header count to 1.
            s.Do("click " + Shop.Cart + rows[1] + "/OptionsContainer/PriceQtyDelete/Delete");
            Assert.Equal(new[] { Shop.Earphones }, Session.Rows(Shop.Cart));
            Assert.Equal("1", Session.Text("ProductListCanvas/Header/Cart/Text"));
            Assert.Equal("$48.72 USD", Shop.Total);
            Assert.DoesNotContain(rows[1], Shop.Post("cart.php?action=get"));

            // Opening the product from a cart row must not throw. It closes the cart and shows the
            // page.
            Assert.DoesNotContain("exception", s.Do("click " + Shop.Cart + Shop.Earphones + "/ProductImage"));
            Assert.False(Shop.Shown("CartCanvas"));
            Assert.Equal("Wireless Bluetooth Earphones with Charging Case", Shop.Title);
            // The page shows the unit price, not the row's total for quantity 3.
            Assert.Equal("$16.24", Session.Text(page + "Price/TextPrice"));
            Assert.True(Session.Get<Button>(page + "Add To Cart").interactable);
            s.Do("click ItemCanvas/Header/CloseButton", "send Main ShowCart", "send Main HideCart");
            Assert.False(Shop.Shown("CartCanvas"));
        }
    }

    public class OrderHistoryTests
    {
        [Fact]
        public void OrdersShowAtSignInRowsOpenTheProductAndHide()
        {
            using var s = new Session();
            s.Do("send Main FBLogin");
            // Right after sign-in there are no orders, so a popup shows instead of the list.
            Assert.Contains("anim MessageCanvas/NoOrdersFound Popup", s.Do("send Main ShowOrderHistory"));

            // A purchase as the app's checkout posts it; the app loads orders at sign-in only.
            Shop.CartRow(Shop.Earphones, "16.24", "0", 2);
            Shop.CartRow(Shop.Earphones + "_7", "16.24", "0", 1);
            Shop.CartRow(Shop.Lace, "28.12", "0", 1);
            // Charges the cart on the server. The earlier sign-in has not seen this order.
            Shop.Post("stripe/charge.php", "stripeToken=tok_test1", "extra_discount=10", "total=68.11");
            // Restarting scene 0 means the next sign-in loads orders again, this time including
            // the new one.
            s.Start(0);
            Assert.Contains("anim OrderHistoryCanvas FadeIn", s.Do("send Main FBLogin", "send Main ShowOrderHistory"));
            // Each cart row becomes its own order row, in posted order. The suffixed row stays
            // separate.
            Assert.Equal(new[] { Shop.Earphones, Shop.Earphones + "_7", Shop.Lace }, Session.Rows(Shop.Orders));
            string row = Shop.Orders + Shop.Earphones + "/Information/";
            // The date text is trimmed because padding around it is not part of the check.
            Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), Session.Text(row + "Date/Date").Trim());
            Assert.Equal("2", Session.Text(row + "Quantity/Quantity"));
            // The row's 2 × 16.24 = 32.48, less 10 percent, gives 29.232, shown as 29.23.
            Assert.Equal("$29.23 USD", Session.Text(row + "Total/Total"));
            Assert.Equal("Processing Order", Session.Text(row + "Status/Status"));
            Assert.Equal("N/A", Session.Text(row + "Tracking/Tracking"));

            // The suffixed row opens the same product as the plain SKU and hides the order list.
            s.Do("click " + Shop.Orders + Shop.Earphones + "_7/ProductImage");
            Assert.False(Shop.Shown("OrderHistoryCanvas"));
            Assert.Equal("Wireless Bluetooth Earphones with Charging Case", Shop.Title);
            s.Do("click ItemCanvas/Header/CloseButton", "send Main ShowOrderHistory", "click " + Shop.Orders + Shop.Lace + "/ProductImage");
            Assert.Equal("Elegant Lace Bodycon Party Dress", Shop.Title);
            s.Do("click ItemCanvas/Header/CloseButton", "send Main ShowOrderHistory", "send Main HideOrderHistory");
            Assert.False(Shop.Shown("OrderHistoryCanvas"));
        }
    }

    public class MenuSettingsTests
    {
        /// <summary>
        /// Exactly one battery level image is enabled at a time. Single throws if none is or if
        /// more than one is.
        /// </summary>
        static string Battery() => new[] { "Off", "Low", "Med", "High" }
            .Single(l => Session.Get<Image>("MainMenuCanvas/Main/BatterySaver/" + l).enabled);

        [Fact]
        public void MenuOpensAndClosesAndSettingsToggle()
        {
            using var s = new Session();
            s.Do("send Main FBLogin", "click ProductListCanvas/Header/MenuButton");
            // Opening the menu makes it fully visible and turns on the blur panel behind it.
            Assert.Equal(1f, Session.Get<CanvasGroup>("MainMenuCanvas").alpha);
            Assert.True(Session.Get<RawImage>("Blur/Panel").enabled);
            // Tapping the blur panel closes the menu and turns the blur off.
            s.Do("click Blur/Panel");
            Assert.Equal(0f, Session.Get<CanvasGroup>("MainMenuCanvas").alpha);
            Assert.False(Session.Get<RawImage>("Blur/Panel").enabled);
            // A category opens its submenu and its title closes it again. Rate Our App then closes
            // the whole menu, so alpha is back to 0.
            string sub = s.Do("click ProductListCanvas/Header/MenuButton", "click MainMenuCanvas/Main/WomensApparel",
                "click MainMenuCanvas/WomensApparel/CategoryTitle", "click MainMenuCanvas/Main/RateOurApp");
            Assert.Contains("anim MainMenuCanvas/WomensApparel OpenMenu", sub);
            Assert.Contains("anim MainMenuCanvas/WomensApparel CloseMenu", sub);
            Assert.Equal(0f, Session.Get<CanvasGroup>("MainMenuCanvas").alpha);

            Assert.Equal("Off", Battery());
            // Three presses go Low, High and back to Off. Low caps MaxFPS at 30, High sets
            // masterTextureLimit to 2, and Off restores -1 and 1.
            s.Do("send Main ToggleBatterySaver");
            Assert.Equal(("Low", 30), (Battery(), OptimizeFPS.MaxFPS));
            s.Do("send Main ToggleBatterySaver");
            Assert.Equal(("High", 2), (Battery(), QualitySettings.masterTextureLimit));
            s.Do("send Main ToggleBatterySaver");
            Assert.Equal(("Off", -1, 1), (Battery(), OptimizeFPS.MaxFPS, QualitySettings.masterTextureLimit));

            // Turning sounds off hides the toggle image and disables the AudioSource on Main. The
            // second press turns both back on.
            s.Do("send Main ToggleSounds");
            Assert.False(Session.Get<Image>("MainMenuCanvas/Main/Sounds/ToggleOn").enabled);
            Assert.False(Session.Get<AudioSource>("Main").enabled);
            s.Do("send Main ToggleSounds");
            Assert.True(Session.Get<Image>("MainMenuCanvas/Main/Sounds/ToggleOn").enabled);
            Assert.True(Session.Get<AudioSource>("Main").enabled);

            const string store = "open URL market://details?id=com.teltazo.zenrerel";
            // Rate and GotoStore open the same store URL.
            Assert.Contains(store, s.Do("send Main Rate"));
            Assert.Contains(store, s.Do("send Main GotoStore"));
            Assert.Contains("facebook share Zenrerel http://www.zenrerel.com/", s.Do("send Main FBShare"));
        }
    }

    public class BackKeyTests
    {
        [Fact]
        public void EscapeClosesThePageInFrontThenQuitsOnTheList()
        {
            using var s = new Session();
            // A placed order lets ShowOrderHistory open the canvas later, instead of showing the
            // no-orders popup.
            Shop.CartRow(Shop.Lace, "28.12", "0", 1);
            Shop.Post("stripe/charge.php", "stripeToken=tok_test2", "extra_discount=0", "total=28.12");
            // Hearting Lace makes the wish list non-empty, so ToggleWishlist opens it instead of a
            // popup.
            s.Do("send Main FBLogin", Shop.Heart(Shop.Lace), "wait 1");

            // Loading: the device waits for every load, so the row is tapped without it.
            Session.Get<Button>(Shop.List + Shop.Lace + "/ProductImage").onClick.Invoke();
            // Escape during the load cancels it. The loading canvas hides, the page fades out and
            // is never created.
            string back = s.Do("key Escape");
            Assert.Equal(0f, Session.Get<CanvasGroup>("LoadingCanvas").alpha);
            Assert.Contains("anim ItemCanvas FadeOut", back);
            Assert.False(Session.Exists(Shop.Page(Shop.Lace)));

            // Buying Earphones fills the cart for the checkout step. Tapping the first image opens
            // the zoom view over the page.
            s.Do("click " + Shop.List + Shop.Earphones + "/ProductImage", Shop.Buy(Shop.Earphones),
                "click " + Shop.Page(Shop.Earphones) + "ContentScrollRect/ContentLayoutGroup/ImageScrollRect/ImagesLayoutGroup/ScrollImage1");
            Assert.True(Shop.Shown("PhotoZoom"));
            // The first Escape closes only the zoom and leaves the page. The second removes the
            // page.
            s.Do("key Escape");
            Assert.False(Shop.Shown("PhotoZoom"));
            Assert.True(Session.Exists(Shop.Page(Shop.Earphones)));
            s.Do("key Escape");
            Assert.False(Session.Exists(Shop.Page(Shop.Earphones)));

            s.Do("click ProductListCanvas/Header/MenuButton", "key Escape");
            Assert.Equal(0f, Session.Get<CanvasGroup>("MainMenuCanvas").alpha);
            s.Do("send Main ToggleWishlist", "key Escape");
            Assert.False(Shop.Shown("WishlistCanvas"));
            s.Do("send Main ShowOrderHistory", "key Escape");
            Assert.False(Shop.Shown("OrderHistoryCanvas"));

            // Checkout sits over the cart, so Escape closes checkout first and the cart next.
            s.Do("send Main ShowCart", "send Main ShowCheckout", "key Escape");
            Assert.False(Shop.Shown("CheckoutCanvas"));
            Assert.True(Shop.Shown("CartCanvas"));
            s.Do("key Escape");
            Assert.False(Shop.Shown("CartCanvas"));
            // Escape quits only once nothing is open over the product list.
            Assert.False(ConsoleDevice.QuitRequested);
            s.Do("key Escape");
            Assert.True(ConsoleDevice.QuitRequested);
        }
    }

    public class CartTotalRuleTests
    {
        // Rows the server holds (another device's cart) load at sign-in: each line is price × quantity,
        // its shipping × quantity, and the total sums both over the rows, after a change and a delete too.
        [Fact]
        public void TotalIsPriceTimesQuantityPlusShippingOverTheRows()
        {
            using var s = new Session();
            // Three rows are written on the server before sign-in: 2 × 3.49 with 1.20 shipping, 1
            // × 24.00 with 3.99 shipping, and 3 × 16.24 with free shipping.
            Shop.CartRow("32810000006", "3.49", "1.20", 2);
            Shop.CartRow("32810000010", "24.00", "3.99", 1);
            Shop.CartRow(Shop.Earphones, "16.24", "0", 3);
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");   // a decimal comma on the device changes none of it
            s.Do("send Main FBLogin", "send Main ShowCart");
            // 2 × 3.49 = 6.98 and 2 × 1.20 = 2.40, so shipping is also multiplied by quantity.
            Assert.Equal(("$6.98", "$2.40 Shipping"), (Shop.Price("32810000006"), Shop.Shipping("32810000006")));
            Assert.Equal(("$24.00", "$3.99 Shipping"), (Shop.Price("32810000010"), Shop.Shipping("32810000010")));
            // A shipping price of 0 is shown as "Free Shipping" instead of "$0.00 Shipping".
            Assert.Equal(("$48.72", "Free Shipping"), (Shop.Price(Shop.Earphones), Shop.Shipping(Shop.Earphones)));
            Assert.Equal("$86.09 USD", Shop.Total);          // 6.98 + 2.40 + 24.00 + 3.99 + 48.72

            s.Do("select " + Shop.Qty("32810000010") + " 1");
            // Index 1 means quantity 2: 2 × 24.00 = 48.00 and 2 × 3.99 = 7.98. The total is 6.98 +
            // 2.40 + 48.00 + 7.98 + 48.72 = 114.08.
            Assert.Equal(("$48.00", "$7.98 Shipping"), (Shop.Price("32810000010"), Shop.Shipping("32810000010")));
            Assert.Equal("$114.08 USD", Shop.Total);
            // The checkout header shows the same total as the cart.
            Assert.Equal("$114.08 USD", Session.Text("CheckoutCanvas/CheckoutHeader/Panel/Price"));
            // The server keeps the unit shipping of 3.99 with the new quantity, not the multiplied
            // 7.98.
            Assert.Matches("\"sku\":\"32810000010\"[^}]*\"shipping\":\"3.99\",\"quantity\":\"2\"", Shop.Post("cart.php?action=get"));

            s.Do("click " + Shop.Cart + "32810000006/OptionsContainer/PriceQtyDelete/Delete");
            // Deleting the first row takes off 6.98 + 2.40 = 9.38, so 114.08 becomes 104.70.
            Assert.Equal("$104.70 USD", Shop.Total);
        }
    }
}
