// Stands in for the shop's own back end (www.storefront.example/mobile_app/...: system.php, wishlist.php,
// cart.php, orders.php and stripe/charge.php), keeping each user's wish list, cart and orders in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace StoreServer
{
    /// <summary>JSON as the back end writes it: every value a string, no \u escapes and no escaped slash.</summary>
    static class Json
    {
        public static string Str(string s)
        {
            var b = new StringBuilder("\"");
            foreach (char c in s ?? string.Empty)
            {
                switch (c)
                {
                    case '"': b.Append("\\\""); break;
                    case '\\': b.Append("\\\\"); break;
                    case '\n': b.Append("\\n"); break;
                    case '\r': b.Append("\\r"); break;
                    case '\t': b.Append("\\t"); break;
                    default: if (c >= ' ') b.Append(c); break;
                }
            }
            return b.Append('"').ToString();
        }

        /// <summary>An object of string values, keys in the order given.</summary>
        public static string Obj(params (string Key, string Value)[] fields) =>
            "{" + string.Join(",", fields.Select(f => Str(f.Key) + ":" + Str(f.Value))) + "}";

        public static string Array(IEnumerable<string> items) => "[" + string.Join(",", items) + "]";

        public static string Money(decimal d) => d.ToString("0.00", CultureInfo.InvariantCulture);
    }

    public sealed class Backend
    {
        sealed class CartRow
        {
            public string Sku, Title, Image, Option1, Choice1, Option2, Choice2, Option3, Choice3, Added;
            public decimal Price, Shipping;
            public int Quantity;
        }

        sealed class OrderRow
        {
            public int Id;
            public CartRow Item;
            public string Date, Shipped = "0000-00-00", Tracking = string.Empty;
            public decimal Total, ExtraDiscount;
            public Dictionary<string, string> Address;
        }

        sealed class User
        {
            public readonly List<(string Sku, string Image, string Added)> Wishlist = new List<(string, string, string)>();
            public readonly List<CartRow> Cart = new List<CartRow>();
            public readonly List<OrderRow> Orders = new List<OrderRow>();
        }

        static readonly string[] AddressFields =
            { "first_name", "last_name", "address1", "address2", "city", "state_prov", "postal_code", "country", "email", "phone" };

        readonly Settings _settings;
        readonly Dictionary<string, User> _users = new Dictionary<string, User>();
        int _lastOrderId;

        public Backend(Settings settings) { _settings = settings; }

        public Response Handle(Request r)
        {
            string action = r.Query.TryGetValue("action", out string a) ? a : string.Empty;
            lock (_users)
            {
                switch (r.Path)
                {
                    case "/mobile_app/system.php": return System(action);
                    case "/mobile_app/wishlist.php": return Wishlist(action, r);
                    case "/mobile_app/cart.php": return Cart(action, r);
                    case "/mobile_app/orders.php": return Orders(action, r);
                    case "/mobile_app/stripe/charge.php": return Charge(r);
                    default: return Response.NotFound();
                }
            }
        }

        User UserOf(Request r)
        {
            string id = r["user_id"];
            if (id == string.Empty) return null;
            if (!_users.TryGetValue(id, out User user)) _users[id] = user = new User();
            return user;
        }

        static string Now() => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

        static Response Error(string message) => Response.Text("ERROR: " + message, "text/plain; charset=utf-8");
        static Response Ok() => Response.Text("OK", "text/plain; charset=utf-8");

        Response System(string action)
        {
            if (action != "get_status") return Error("unknown action");
            return Response.Json(Json.Obj(
                ("status", _settings.StatusOn ? "on" : "off"),
                ("update_required", _settings.UpdateRequired ? "yes" : "no"),
                ("version", _settings.Version),
                ("markup", _settings.Markup)));
        }

        Response Wishlist(string action, Request r)
        {
            User user = UserOf(r);
            if (action == "get")
                return Response.Json(Json.Array((user?.Wishlist ?? new List<(string, string, string)>())
                    .Select(w => Json.Obj(("sku", w.Sku), ("image", w.Image), ("date_added", w.Added)))));
            if (user == null) return Error("missing user_id");
            string sku = r["sku"];
            if (sku == string.Empty) return Error("missing sku");
            switch (action)
            {
                case "add":
                    if (!user.Wishlist.Any(w => w.Sku == sku)) user.Wishlist.Add((sku, r["image_url"], Now()));
                    return Ok();
                case "delete":
                    user.Wishlist.RemoveAll(w => w.Sku == sku);
                    return Ok();
                default:
                    return Error("unknown action");
            }
        }

        Response Cart(string action, Request r)
        {
            User user = UserOf(r);
            if (action == "get")
                return Response.Json(Json.Array((user?.Cart ?? new List<CartRow>()).Select(CartJson)));
            if (user == null) return Error("missing user_id");
            string sku = r["sku"];
            if (sku == string.Empty) return Error("missing sku");
            switch (action)
            {
                case "add":
                    user.Cart.Add(new CartRow
                    {
                        Sku = sku, Title = r["title"], Image = r["image"],
                        Option1 = r["option1"], Choice1 = r["choice1"],
                        Option2 = r["option2"], Choice2 = r["choice2"],
                        Option3 = r["option3"], Choice3 = r["choice3"],
                        Price = Money(r["price"]), Shipping = Money(r["shipping"]),
                        Quantity = Quantity(r["quantity"]), Added = Now(),
                    });
                    return Ok();
                case "delete":
                    user.Cart.RemoveAll(c => c.Sku == sku);
                    return Ok();
                case "update":
                    foreach (CartRow c in user.Cart.Where(c => c.Sku == sku))
                    {
                        c.Price = Money(r["price"]);
                        c.Shipping = Money(r["shipping"]);
                        c.Quantity = Quantity(r["quantity"]);
                    }
                    return Ok();
                default:
                    return Error("unknown action");
            }
        }

        static string CartJson(CartRow c) => Json.Obj(
            ("sku", c.Sku), ("description", c.Title), ("image", c.Image),
            ("option1", c.Option1), ("choice1", c.Choice1), ("option2", c.Option2), ("choice2", c.Choice2),
            ("option3", c.Option3), ("choice3", c.Choice3),
            ("price", Json.Money(c.Price)), ("shipping", Json.Money(c.Shipping)),
            ("quantity", c.Quantity.ToString(CultureInfo.InvariantCulture)), ("date_added", c.Added));

        Response Orders(string action, Request r)
        {
            if (action != "get") return Error("unknown action");
            User user = UserOf(r);
            return Response.Json(Json.Array((user?.Orders ?? new List<OrderRow>()).Select(o =>
            {
                var fields = new List<(string, string)>
                {
                    ("id", o.Id.ToString(CultureInfo.InvariantCulture)), ("sku", o.Item.Sku), ("date", o.Date),
                    ("description", o.Item.Title), ("image", o.Item.Image),
                    ("option1", o.Item.Option1), ("choice1", o.Item.Choice1), ("option2", o.Item.Option2),
                    ("choice2", o.Item.Choice2), ("option3", o.Item.Option3), ("choice3", o.Item.Choice3),
                    ("price", Json.Money(o.Item.Price)), ("shipping", Json.Money(o.Item.Shipping)),
                    ("quantity", o.Item.Quantity.ToString(CultureInfo.InvariantCulture)),
                    ("extra_discount", o.ExtraDiscount.ToString("0.##", CultureInfo.InvariantCulture)),
                    ("total", Json.Money(o.Total)),
                };
                fields.AddRange(AddressFields.Select(f => (f, o.Address[f])));
                fields.Add(("shipped", o.Shipped));
                fields.Add(("tracking_number", o.Tracking));
                return Json.Obj(fields.ToArray());
            })));
        }

        /// <summary>
        /// Takes the token the card plug-in made and turns the user's cart into orders: each row's price and
        /// shipping times its quantity, less extra_discount per cent. Answers SUCCESS, or the reason it did not.
        /// </summary>
        Response Charge(Request r)
        {
            string token = r["stripeToken"];
            if (token == string.Empty) return Reason("No payment token was sent.");
            // Only the tok_ prefix of the token is checked, and no card is charged through Stripe.
            if (!token.StartsWith("tok_", StringComparison.Ordinal) || token.Length <= 4)
                return Reason("Invalid payment token.");
            User user = UserOf(r);
            if (user == null) return Reason("Please sign in first.");
            if (user.Cart.Count == 0) return Reason("Your cart is empty.");
            decimal discount = Money(r["extra_discount"]);
            if (discount < 0 || discount > 100) return Reason("Invalid discount.");

            var address = AddressFields.ToDictionary(f => f, f => r[f]);
            string date = Now();
            foreach (CartRow c in user.Cart)
            {
                decimal gross = (c.Price + c.Shipping) * c.Quantity;
                user.Orders.Add(new OrderRow
                {
                    Id = ++_lastOrderId, Item = c, Date = date, Address = address, ExtraDiscount = discount,
                    Total = Math.Round(gross * (100 - discount) / 100m, 2, MidpointRounding.AwayFromZero),
                });
            }
            user.Cart.Clear();
            return Response.Text("SUCCESS", "text/plain; charset=utf-8");
        }

        static Response Reason(string text) => Response.Text(text, "text/plain; charset=utf-8");

        /// <summary>A number as the app writes it (float.ToString, so maybe a decimal comma); 0 when empty.</summary>
        static decimal Money(string s)
        {
            s = (s ?? string.Empty).Trim();
            if (s.Contains(',') && !s.Contains('.')) s = s.Replace(',', '.');
            return decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal d)
                ? Math.Round(d, 2, MidpointRounding.AwayFromZero) : 0m;
        }

        static int Quantity(string s) => int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int q) && q > 0 ? q : 1;
    }
}
