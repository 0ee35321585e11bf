// Checkout in scene 0, through the host's scene, StoreServer and the console device.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Shared steps for the checkout tests: each drives the game through console commands given to
    /// a Session, and Do returns a string the tests search for lines such as "anim
    /// MessageCanvas/PaymentSuccessful Popup".
    /// </summary>
    static class Checkout
    {
        public const string A = "CheckoutCanvas/FormLayoutGroup/AddressContainer/";
        public const string C = "CheckoutCanvas/FormLayoutGroup/CreditCardContainer/";
        /// <summary>
        /// The card number the payment goes through with in these tests; the same digits ending in
        /// 1 are declined with "Your card number is incorrect.".
        /// </summary>
        public const string Good = "4242424242424242";

        // A new app process: Login's static copy of the saved address starts empty.
        public static void NewProcess()
        {
            // Only public static fields are reset, each to its type's default (0, false or null);
            // instance and non-public static state of Login stays as it was.
            foreach (FieldInfo f in typeof(Login).GetFields(BindingFlags.Public | BindingFlags.Static))
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        }

        public static Session Start()
        {
            // The reset comes before the Session is made and FBLogin is sent, so the login starts
            // with no saved address.
            NewProcess();
            var s = new Session();
            s.Do("send Main FBLogin");
            return s;
        }

        // Earphones (16.24 marked up) and, with a size, the lace dress (28.12): $44.36 in all.
        public static void AddToCart(Session s, string id, string size = null)
        {
            // Clicking the product image opens its item view; the size is then a click on the
            // option of that name under the item's footer.
            s.Do("click ProductListCanvas/ScrollRect/Content/ItemsContainer/" + id + "/ProductImage");
            if (size != null)
                s.Do("click ItemCanvas/Item_" + id + "/Footer/Size/OptionChoices/OptionChoicesScrollRect/OptionChoicesLayoutGroup/" + size);
            // The path is quoted because "Add To Cart" holds spaces; Escape is sent after the add,
            // before the next product is clicked.
            s.Do("click \"ItemCanvas/Item_" + id + "/Footer/QtyPrice/Add To Cart\"", "key Escape");
        }

        public static void Fill(Session s, string city = "Springfield", string card = Good)
        {
            // Order matters: the country is selected and SelectCountry sent before the region, as
            // the region list depends on the country (CountryAndRegionGiveTheirCodes shows 191
            // giving US and region 4 giving California, code CA); a city of "\"\"" types an empty
            // city.
            s.Do("send Main ShowCheckout", "type " + A + "FirstName Ann", "type " + A + "LastName Lee",
                 "type " + A + "Address \"1 Main St\"", "type " + A + "City " + city,
                 "select " + A + "Country 191", "send Main SelectCountry",
                 "select " + A + "StateProv 4", "send Main SelectProvince", "type " + A + "ZIPPostalCode 90210");
            FillCard(s, card);
        }

        /// <summary>
        /// Month and year are picked by dropdown option index (11 and 1), not by calendar value.
        /// </summary>
        public static void FillCard(Session s, string card = Good) =>
            s.Do("type " + C + "CardNumber " + card, "select " + C + "ExpirationContainer/ExpirationMonth 11",
                 "select " + C + "ExpirationContainer/ExpirationYear 1", "type " + C + "SecurityCodeContainer/SecurityCode 123");

        /// <summary>
        /// Reads a private instance field of the Main component on the object named Main; a name
        /// Main lacks makes GetField give null, and the call then throws NullReferenceException.
        /// </summary>
        public static string Code(string field) => (string)typeof(Main)
            .GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Session.Get<Main>("Main"));

        /// <summary>
        /// The percentage the wheel landed on, read from the Paddle after a spin; the tests add 10
        /// to it when the discount is shared.
        /// </summary>
        public static int Prize => Session.Get<Paddle>("DiscountWheelCanvas/Paddle/Paddle").DiscountValue;

        /// <summary>
        /// Rounds half away from zero to cents: with a prize of 5 plus the share's 10, 44.36 × 85 /
        /// 100 = 37.706 gives "$37.71 USD".
        /// </summary>
        public static string Usd(decimal d) => "$" + Math.Round(d, 2, MidpointRounding.AwayFromZero).ToString("F2") + " USD";
    }

    public class CheckoutTests
    {
        [Fact]
        public void PaysTheCartWithTheWheelAndShareDiscountAndSavesTheAddress()
        {
            using var s = Checkout.Start();
            Checkout.AddToCart(s, "32810000005");
            Checkout.AddToCart(s, "32810000002", "M");
            Checkout.Fill(s);
            // A swipe with 9 is fast enough to spin the wheel (a swipe with 1 only asks for a
            // faster one); the waits let the wheel stop and, after sharing, the payment finish.
            string paid = s.Do("send Main Validate", "swipe DiscountWheelCanvas/Wheel 9 0 10", "wait 10",
                               "send Main ShareForDiscount", "wait 3");
            Assert.Contains("anim MessageCanvas/PaymentSuccessful Popup", paid);
            // Sharing adds 10 points to the wheel's prize, and the assertion requires the wheel to
            // have given more than zero.
            int off = Checkout.Prize + 10;
            Assert.True(off > 10);
            Assert.Equal(Checkout.Usd(44.36m * (100 - off) / 100), Session.Text("CartCanvas/CheckoutHeader/Panel/Price"));
            // After paying, the cart counter shows 0 and no object tagged CartItem is left.
            Assert.Equal("0", Session.Text("ProductListCanvas/Header/Cart/Text"));
            Assert.Empty(GameObject.FindGameObjectsWithTag("CartItem"));

            // Next time: the orders come back from the server and the form holds the saved address.
            Checkout.NewProcess();
            s.Start(0);
            s.Do("send Main FBLogin", "send Main ShowOrderHistory");
            const string o = "OrderHistoryCanvas/ScrollRect/Container/";
            // Each order line carries the same rate: with off at 15, 16.24 × 85 / 100 = 13.804
            // gives "$13.80 USD".
            Assert.Equal(Checkout.Usd(16.24m * (100 - off) / 100), Session.Text(o + "32810000005/Information/Total/Total"));
            Assert.Equal(Checkout.Usd(28.12m * (100 - off) / 100), Session.Text(o + "32810000002/Information/Total/Total"));
            // The raw orders JSON keeps the discount as a string and the address as codes (US, CA)
            // taken from the dropdown indexes 191 and 4.
            string orders = Session.Get<Database>("Database").OrdersJSONResponse;
            Assert.Contains("\"extra_discount\":\"" + off + "\"", orders);
            Assert.Contains("\"state_prov\":\"CA\",\"postal_code\":\"90210\",\"country\":\"US\"", orders);
            Assert.Equal("Ann", Session.Get<InputField>(Checkout.A + "FirstName").text);
            Assert.Equal("Springfield", Session.Get<InputField>(Checkout.A + "City").text);
            Assert.Equal(191, Session.Get<Dropdown>(Checkout.A + "Country").value);
            Assert.Equal(4, Session.Get<Dropdown>(Checkout.A + "StateProv").value);
            Assert.Equal("90210", Session.Get<InputField>(Checkout.A + "ZIPPostalCode").text);

            // Paying again without touching the restored dropdowns sends their country and region codes.
            Checkout.AddToCart(s, "32810000005");
            Checkout.FillCard(s);
            Assert.Contains("PaymentSuccessful", s.Do("send Main ShowCheckout", "send Main Validate", "swipe DiscountWheelCanvas/Wheel 9 0 10",
                                                      "wait 10", "send Main ShareDiscountRefused", "wait 3"));
            Checkout.NewProcess();
            s.Start(0);
            s.Do("send Main FBLogin");
            orders = Session.Get<Database>("Database").OrdersJSONResponse;
            // Split gives one more piece than there are matches: the two items of the first
            // payment and the one of the second make three matches, so four pieces.
            Assert.Equal(3, orders.Split("\"state_prov\":\"CA\",\"postal_code\":\"90210\",\"country\":\"US\"").Length - 1);
        }
    }

    public class CheckoutBranches
    {
        [Fact]
        public void AnEmptyFieldAsksToDoubleCheckAndAsksForNoToken()
        {
            using var s = Checkout.Start();
            // The quoted empty string types an empty city; the rest of the form is filled as
            // usual.
            Checkout.Fill(s, city: "\"\"");
            string shown = s.Do("send Main Validate");
            Assert.Contains("anim MessageCanvas/DoubleCheckAddress Popup", shown);
            // No [UniStripe] line is printed, so no card token is asked for while the address is
            // incomplete, and the wheel stays hidden.
            Assert.DoesNotContain("[UniStripe]", shown);
            Assert.False(GameObject.Find("DiscountWheelCanvas").activeSelf);
        }

        [Fact]
        public void ADeclinedCardOrARefusedChargeShowsPaymentUnsuccessfulWithTheReason()
        {
            using var s = Checkout.Start();   // nothing in the cart
            Checkout.Fill(s, card: "4242424242424241");
            string declined = s.Do("send Main Validate");
            Assert.Contains("anim MessageCanvas/PaymentUnsuccessful Popup", declined);
            Assert.Equal("Your card number is incorrect.", Session.Text("MessageCanvas/PaymentUnsuccessful/Text"));
            Assert.False(GameObject.Find("DiscountWheelCanvas").activeSelf);
            // PayNow takes raycasts again after the decline, so the button can be pressed once
            // more.
            Assert.True(Session.Get<Image>("CheckoutCanvas/CheckoutFooter/Panel/PayNow").raycastTarget);

            // With the good card the wheel runs and the share is refused, but the charge then
            // fails because the cart is empty, and the wheel is hidden again.
            s.Do("type " + Checkout.C + "CardNumber " + Checkout.Good, "send Main Validate",
                 "swipe DiscountWheelCanvas/Wheel 9 0 10", "wait 10", "send Main ShareDiscountRefused", "wait 3");
            Assert.Equal("Your cart is empty.", Session.Text("MessageCanvas/PaymentUnsuccessful/Text"));
            Assert.False(GameObject.Find("DiscountWheelCanvas").activeSelf);
        }

        [Fact]
        public void ASlowSwipeAsksForFasterAndARefusedShareChargesTheSpinPrizeOnly()
        {
            using var s = Checkout.Start();
            Checkout.AddToCart(s, "32810000005");
            Checkout.Fill(s);
            s.Do("send Main Validate");
            // Setting alpha to 0 first lets the next assertions show the slow swipe raising it to
            // 1 and the fast swipe lowering it again.
            Session.Get<CanvasGroup>("DiscountWheelCanvas/Swipe/Faster").alpha = 0;   // hidden, as the scene holds it
            s.Do("swipe DiscountWheelCanvas/Wheel 1 0 10", "wait 10");
            Assert.Equal(1f, Session.Get<CanvasGroup>("DiscountWheelCanvas/Swipe/Faster").alpha);
            // A slow swipe does not take the wheel through to the end, so AllDone stays false.
            Assert.False(SpinWheel.AllDone);

            string spun = s.Do("swipe DiscountWheelCanvas/Wheel 9 0 10", "wait 10");
            Assert.Equal(0f, Session.Get<CanvasGroup>("DiscountWheelCanvas/Swipe/Faster").alpha);
            Assert.Contains("anim ShareDiscountCanvas ShowShareDiscount", spun);
            int prize = Checkout.Prize;
            Assert.True(prize > 0);
            // The box shows the prize taken from 16.24 alone: a prize of 5 gives 0.812, shown as
            // "$0.81".
            Assert.Equal("$" + (16.24m * prize / 100).ToString("F2"), Session.Text("DiscountWheelCanvas/Box/Discount"));

            // The charge fails (no connection); the next try is discounted from the whole total again.
            s.Disconnect();
            Assert.Contains("PaymentUnsuccessful", s.Do("send Main ShareDiscountRefused", "wait 3"));
            s.Reconnect();
            s.Do("send Main Validate", "swipe DiscountWheelCanvas/Wheel 9 0 10", "wait 10");
            prize = Checkout.Prize;
            Assert.Equal("$" + (16.24m * prize / 100).ToString("F2"), Session.Text("DiscountWheelCanvas/Box/Discount"));

            Assert.Contains("PaymentSuccessful", s.Do("send Main ShareDiscountRefused", "wait 3"));
            // With the share refused only the spin prize comes off, with no extra 10.
            Assert.Equal(Checkout.Usd(16.24m * (100 - prize) / 100), Session.Text("CartCanvas/CheckoutHeader/Panel/Price"));
        }

        [Fact]
        public void CountryAndRegionGiveTheirCodes()
        {
            using var s = Checkout.Start();
            s.Do("send Main ShowCheckout");
            // Each row holds the country's option index, its code, the region's option index, the
            // label shown for that region and the code sent for it.
            var regions = new (int Country, string Code, int Region, string Name, string RegionCode)[]
            {
                (6, "AR", 14, "Neuquén", "NEUQUÉN"), (24, "BR", 25, "São Paulo", "SP"), (32, "CA", 10, "Quebec", "QC"),
                (82, "IN", 25, "National Capital Territory of Delhi", "Delhi (NCT)"), (86, "IT", 85, "Roma", "RM"),
                (88, "JP", 40, "Tokyo", "TOKYO-TO"), (113, "MX", 22, "Quintana Roo", "Q ROO"),
                (179, "TH", 2, "Bangkok", "Bangkok"), (191, "US", 4, "California", "CA"),
            };
            foreach (var r in regions)
            {
                // SelectCountry is sent before the region is picked, so each region index is read
                // against the new country's list.
                s.Do("select " + Checkout.A + "Country " + r.Country, "send Main SelectCountry",
                     "select " + Checkout.A + "StateProv " + r.Region, "send Main SelectProvince");
                Assert.Equal(r.Code, Checkout.Code("CountryCode"));
                Assert.Equal(r.Name, Session.Text(Checkout.A + "StateProv/Label"));
                Assert.Equal(r.RegionCode, Checkout.Code("ProvinceCode"));
            }

            // France has no list: the typed region is sent and saved.
            s.Do("select " + Checkout.A + "Country 62", "send Main SelectCountry");
            Assert.Equal("FR", Checkout.Code("CountryCode"));
            Assert.False(GameObject.Find(Checkout.A + "StateProv").activeSelf);
            Assert.True(GameObject.Find(Checkout.A + "StateProvText").activeSelf);
            // The typed region is taken up only on Validate, which also stores it in Login's
            // statics.
            s.Do("type " + Checkout.A + "StateProvText IDF", "send Main Validate");
            Assert.Equal("IDF", Checkout.Code("ProvinceCode"));
            Assert.Equal((1000, "IDF"), (Login.Province, Login.ProvinceCode));
        }

        [Fact]
        public void CardBrandShowsTheBrandsIconAndNoneForUnionPay()
        {
            using var s = Checkout.Start();
            s.Do("send Main ShowCheckout");
            // Each call types a number and sends CardBrand, returning the icon sprite's name or
            // null when none is set; calls run one after another, so a brand without an icon must
            // clear the previous one.
            Func<string, string> icon = number =>
            {
                s.Do("type " + Checkout.C + "CardNumber " + number, "send Main CardBrand");
                return Session.Get<Image>(Checkout.C + "CardNumber/CardImage").sprite?.name;
            };
            Assert.Equal("CardVisa", icon(Checkout.Good));
            Assert.Equal("CardMastercard", icon("5555555555554444"));
            Assert.Equal("CardAmex", icon("378282246310005"));
            Assert.Equal("CardDiscover", icon("6011111111111117"));
            Assert.Equal("CardJCB", icon("3530111333300000"));
            Assert.Equal("CardDiners", icon("30569309025904"));
            Assert.Null(icon("6200000000000005"));   // UnionPay: no icon, not the last card's
        }
    }
}
