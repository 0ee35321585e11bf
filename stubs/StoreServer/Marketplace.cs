// Stands in for the marketplace's sites the app reads with regular expressions (www.aliexpress.com search
// and item pages, m.aliexpress.com ratings, reviews and mobile search, desc.aliexpress.com descriptions)
// and for ipinfo.io's page, written from catalog.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;

namespace StoreServer
{
    public sealed class Marketplace
    {
        /// <summary>Products on one page of the search.</summary>
        public const int SearchPageSize = 4;
        /// <summary>Reviews on one page of getProductEvaluationDetail.htm.</summary>
        public const int ReviewPageSize = 3;

        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        readonly Catalog _catalog;
        readonly Settings _settings;

        public Marketplace(Catalog catalog, Settings settings)
        {
            _catalog = catalog;
            _settings = settings;
        }

        public Response Handle(Request r)
        {
            string path = r.Path;
            if (r.Host == "desc.aliexpress.com")
                return path == "/getDescModuleAjax.htm" ? Description(r) : Response.NotFound();
            if (r.Host == "m.aliexpress.com")
            {
                switch (path)
                {
                    case "/getSiteProductEvaluation.htm": return Ratings(r);
                    case "/evaluation/ajax/getProductEvaluationDetail.htm": return Reviews(r);
                    case "/search.htm": return MobileSearchPage(r);
                    case "/search/mainsearch/asy/GetMainSearchDataJson.do": return MobileSearchJson(r);
                }
            }
            else
            {
                if (path == "/wholesale") return SearchPage(r);
                if (path.StartsWith("/item/", StringComparison.Ordinal) && path.EndsWith(".html", StringComparison.Ordinal))
                {
                    string id = path.Substring(path.LastIndexOf('/') + 1);
                    return ItemPage(id.Substring(0, id.Length - 5));
                }
            }
            return Response.NotFound();
        }

        // ---------- helpers ----------

        static string Html(string s) => (s ?? string.Empty).Replace("&", "&amp;").Replace("\"", "&quot;")
            .Replace("'", "&#39;").Replace("<", "&lt;").Replace(">", "&gt;");

        static string M(decimal d) => d.ToString("0.00", Inv);

        static string Range(decimal min, decimal max) => min == max ? M(min) : M(min) + " - " + M(max);

        static int Int(Request r, string name, int fallback) =>
            int.TryParse(r[name], NumberStyles.Integer, Inv, out int v) ? v : fallback;

        /// <summary>Words are runs of letters and digits; a product matches when its title holds every word.</summary>
        static IEnumerable<Product> Matching(IEnumerable<Product> products, string text)
        {
            var words = new List<string>();
            var word = new StringBuilder();
            foreach (char c in (text ?? string.Empty) + " ")
            {
                if (char.IsLetterOrDigit(c)) { word.Append(char.ToLowerInvariant(c)); continue; }
                if (word.Length > 0) words.Add(word.ToString());
                word.Clear();
            }
            return products.Where(p => words.All(w => p.Title.ToLowerInvariant().Contains(w)));
        }

        static bool Flag(string value) => value != string.Empty && value != "n" && value != "false" && value != "0";

        // ---------- www.aliexpress.com/wholesale ----------

        /// <summary>
        /// The search: SearchText (every word in the title; none: all), CatId, isFreeShip (y: free shipping only),
        /// isOnSale (not empty: on sale only), SortType, page. The count, then one item block a product.
        /// </summary>
        Response SearchPage(Request r)
        {
            IEnumerable<Product> found = Matching(_catalog.Products, r["SearchText"]);
            string category = r["CatId"];
            if (category != string.Empty) found = found.Where(p => p.Category == category);
            if (Flag(r["isFreeShip"])) found = found.Where(p => p.FreeShipping);
            if (Flag(r["isOnSale"])) found = found.Where(p => p.OnSale);
            switch (r["SortType"])
            {
                case "price_asc": found = found.OrderBy(p => p.MinPay); break;
                case "price_desc": found = found.OrderByDescending(p => p.MinPay); break;
                case "total_tranpro_desc": found = found.OrderByDescending(p => p.Orders); break;
                case "total_weight_score_desc": found = found.OrderByDescending(p => p.Satisfaction).ThenByDescending(p => p.RatingPercent); break;
            }
            List<Product> all = found.ToList();
            int page = Math.Max(1, Int(r, "page", 1));
            List<Product> shown = all.Skip((page - 1) * SearchPageSize).Take(SearchPageSize).ToList();

            var b = new StringBuilder();
            b.Append("<!DOCTYPE html>\n<html lang=\"en\">\n<head>\n<meta charset=\"utf-8\"/>\n<title>")
             .Append(Html(r["SearchText"])).Append(" - Buy Cheap Online | AliExpress</title>\n</head>\n<body>\n")
             .Append("<div id=\"main-wrap\" class=\"main-wrap\">\n<div class=\"search-direct\">")
             .Append("<strong class=\"search-count\">").Append(all.Count.ToString("#,0", Inv)).Append("</strong>")
             .Append(" results</div>\n<div class=\"list-item-wrap\">\n<ul id=\"hs-below-list-items\" class=\"util-clearfix son-list\">\n");
            foreach (Product p in shown)
            {
                string link = "//www.aliexpress.com/item/-/" + p.Id + ".html";
                b.Append("<li class=\"list-item\">\n<div class=\"item\">\n")
                 .Append("<div class=\"info\">\n<h3><a class=\"history-item product\" href=\"").Append(link)
                 .Append("\" title=\"").Append(Html(p.Title)).Append("\" target=\"_blank\">").Append(Html(p.Title)).Append("</a></h3>\n")
                 .Append("<span class=\"price price-m\"><span class=\"value\" itemprop=\"price\">US $")
                 .Append(Range(p.MinPay, p.MaxPay)).Append("</span><span class=\"separator\"> / </span><span class=\"unit\">piece</span></span>\n");
                if (p.OnSale)
                    b.Append("<del class=\"original-price\">US $").Append(Range(p.MinRegular, p.MaxRegular))
                     .Append("</del> <span class=\"discount\">-").Append(p.SalePercent.ToString(Inv)).Append("%</span>\n");
                b.Append(p.FreeShipping
                        ? "<strong class=\"free-s\">Free Shipping</strong>\n"
                        : "<span class=\"pnl-shipping\">Shipping: US $" + M(p.Shipping) + " / piece</span>\n")
                 .Append("<span class=\"order-num\"><em> Orders (").Append(p.Orders.ToString(Inv)).Append(")</em></span>\n</div>\n")
                 .Append("<div class=\"pic\"><a class=\"picRind\" href=\"").Append(link).Append("\"><img class=\"picCore\" src=\"")
                 .Append(p.ImageUrl(1).Replace("http:", string.Empty)).Append("_220x220.jpg\" alt=\"").Append(Html(p.Title)).Append("\"/></a></div>\n")
                 .Append("<div class=\"add-to-wishlist\"><a class=\"add-wishlist-btn\" data-product-id=\"").Append(p.Id)
                 .Append("\" href=\"javascript:void(0);\">Add to Wish List</a></div>\n</div>\n</li>\n");
            }
            b.Append("</ul>\n</div>\n<div class=\"ui-pagination-navi\">Page ").Append(page.ToString(Inv)).Append(" of ")
             .Append(Math.Max(1, (all.Count + SearchPageSize - 1) / SearchPageSize).ToString(Inv))
             .Append("</div>\n</div>\n</body>\n</html>\n");
            return Response.Text(b.ToString());
        }

        // ---------- www.aliexpress.com/item/-/ID.html ----------

        Response ItemPage(string id)
        {
            Product p = _catalog.Find(id);
            if (p == null) return Response.Text("<html><body><h1>Page Not Found</h1></body></html>", status: 404);
            string satisfaction = p.Satisfaction.ToString("0.0", Inv);

            var b = new StringBuilder();
            b.Append("<!DOCTYPE html>\n<html lang=\"en\">\n<head>\n<meta charset=\"utf-8\"/>\n<title>").Append(Html(p.Title))
             .Append(" | AliExpress</title>\n</head>\n<body>\n<div id=\"j-detail-page\" class=\"detail-page\">\n<div class=\"detail-wrap\">\n")
             .Append("<h1 class=\"product-name\" itemprop=\"name\">").Append(Html(p.Title)).Append("</h1>\n")
             .Append("<div class=\"product-star-order util-clearfix\">\n")
             .Append("<span class=\"ui-rating-star\"><span style=\"width:").Append(satisfaction).Append("%;\">Rated ")
             .Append(p.AverageStars).Append(" out of 5</span></span>\n")
             .Append("<span class=\"percent-num\">").Append(satisfaction).Append("%</span>\n")
             .Append("<span class=\"order-num\" id=\"j-order-num\">").Append(p.Orders.ToString("#,0", Inv)).Append(" orders</span>\n</div>\n")
             .Append("<div class=\"product-price\">\n<span class=\"p-symbol\">US $</span><span id=\"j-sku-discount-price\">")
             .Append(Range(p.MinPay, p.MaxPay)).Append("</span>\n");
            if (p.OnSale)
                b.Append("<del id=\"j-sku-price\">US $").Append(Range(p.MinRegular, p.MaxRegular)).Append("</del>\n");
            b.Append("</div>\n<div id=\"j-product-info-sku\">\n");
            for (int i = 0; i < p.Options.Count; i++)
            {
                ProductOption o = p.Options[i];
                b.Append("<dl class=\"p-property-item\">\n<dt class=\"p-item-title\">").Append(Html(o.Name)).Append(":</dt>\n")
                 .Append("<dd class=\"p-item-main\">\n<ul id=\"j-sku-list-").Append(i + 1)
                 .Append("\" class=\"sku-attr-list util-clearfix\" data-sku-prop-id=\"").Append(o.PropId).Append("\">\n");
                foreach (ProductChoice c in o.Choices)
                {
                    string a = "<a data-role=\"sku\" data-sku-id=\"" + c.Id + "\" id=\"sku-" + (i + 1) + "-" + c.Id + "\" href=\"javascript:void(0);\"";
                    if (o.Type == "image")
                    {
                        string big = p.ChoiceImageUrl(c);
                        b.Append("<li class=\"item-sku-image\">").Append(a).Append("><img src=\"").Append(big).Append("_50x50.jpg\" title=\"")
                         .Append(Html(c.Name)).Append("\" bigpic=\"").Append(big).Append("\"/></a></li>\n");
                    }
                    else if (o.Type == "color")
                        b.Append("<li>").Append(a).Append(" class=\"sku-color\" data-sku-prop='{\"skuColorValue\":\"").Append(c.Color)
                         .Append("\"}'><span>").Append(Html(c.Name)).Append("</span></a></li>\n");
                    else
                        b.Append("<li>").Append(a).Append("><span>").Append(Html(c.Name)).Append("</span></a></li>\n");
                }
                b.Append("</ul>\n</dd>\n</dl>\n");
            }
            b.Append("</div>\n<div class=\"product-shipping\"><span class=\"logistics-cost\">")
             .Append(p.FreeShipping ? "Free Shipping" : "Shipping: US $" + M(p.Shipping))
             .Append("</span></div>\n<div class=\"buynow-custom\">\n<a id=\"j-buy-now-btn\" class=\"buy-now\" href=\"javascript:void(0);\">Buy Now</a>\n")
             .Append("<a id=\"j-add-cart-btn\" class=\"add-to-cart\" href=\"javascript:void(0);\">Add to Cart</a>\n</div>\n</div>\n</div>\n")
             .Append("<script type=\"text/javascript\">\nwindow.runParams = {};\nvar skuProducts=")
             .Append(Json.Array(p.Skus().Select(s =>
                 "{\"skuAttr\":" + Json.Str(s.Attr) + ",\"skuPropIds\":" + Json.Str(s.PropIds) + ",\"skuVal\":" + Json.Obj(
                     ("availQuantity", "100"), ("actSkuCalPrice", M(s.Pay)), ("skuCalPrice", M(s.Regular))) + "}")))
             .Append(";\nwindow.runParams.imageBigViewURL=")
             .Append(Json.Array(Enumerable.Range(1, Math.Max(1, p.Images)).Select(k => Json.Str(p.ImageUrl(k)))))
             .Append(";\nwindow.runParams.mainBigPic=").Append(Json.Str(p.ImageUrl(1)))
             .Append(";\n</script>\n</body>\n</html>\n");
            return Response.Text(b.ToString());
        }

        // ---------- m.aliexpress.com ratings and reviews ----------

        Response Ratings(Request r)
        {
            Product p = _catalog.Find(r["productId"]);
            var b = new StringBuilder("<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\"/>\n<title>Feedback</title>\n</head>\n<body>\n");
            if (p == null || p.Reviews.Count == 0)
                b.Append("<div class=\"no-feedback\">This product has no feedback yet.</div>\n");
            else
                b.Append("<div class=\"eval-summary\">\n<div class=\"average\"><span>").Append(p.AverageStars).Append(" out of 5</span></div>\n")
                 .Append("<div class=\"star-view\"><span style=\"width:").Append(p.RatingPercent.ToString("0.#", Inv)).Append("%;\"></span></div>\n")
                 .Append("<p class=\"total\">Based on ").Append(p.Reviews.Count.ToString(Inv))
                 .Append(p.Reviews.Count == 1 ? " rating" : " ratings").Append("</p>\n</div>\n");
            return Response.Text(b.Append("</body>\n</html>\n").ToString());
        }

        Response Reviews(Request r)
        {
            Product p = _catalog.Find(r["productId"]);
            List<Review> reviews = p?.Reviews ?? new List<Review>();
            int page = Math.Max(1, Int(r, "page", 1));
            int pages = (reviews.Count + ReviewPageSize - 1) / ReviewPageSize;
            string list = Json.Array(reviews.Skip((page - 1) * ReviewPageSize).Take(ReviewPageSize).Select(v => Json.Obj(
                ("gmtValid", v.Date), ("buyerName", v.Name), ("buyerCountry", v.Country ?? string.Empty),
                ("buyerEval", v.Eval.ToString(Inv)), ("buyerFeedback", v.Feedback))));
            return Response.Json("{\"totalNum\":" + Json.Str(reviews.Count.ToString(Inv)) + ",\"totalPage\":" + Json.Str(pages.ToString(Inv))
                + ",\"currentPage\":" + Json.Str(page.ToString(Inv)) + ",\"evaViewList\":" + list + "}");
        }

        // ---------- desc.aliexpress.com ----------

        Response Description(Request r)
        {
            Product p = _catalog.Find(r["productId"]);
            // A JavaScript string in single quotes: quotes are written \&#39; and lines are joined.
            string html = (p?.Description ?? string.Empty).Replace("\r", string.Empty).Replace("\n", string.Empty).Replace("'", "\\&#39;");
            return Response.Text("window.productDescription='" + html + "';", "application/javascript; charset=utf-8");
        }

        // ---------- m.aliexpress.com mobile search (Scrapper) ----------

        Response MobileSearchPage(Request r)
        {
            string keywords = r["keywords"];
            var b = new StringBuilder("<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\"/>\n<title>")
                .Append(Html(keywords)).Append(" - AliExpress Mobile</title>\n</head>\n<body>\n<ul class=\"product-list\">\n");
            foreach (Product p in Matching(_catalog.Products, keywords.Replace('-', ' ')))
                b.Append("<li><a href=\"//m.aliexpress.com/item/").Append(p.Id).Append(".html\">").Append(Html(p.Title)).Append("</a></li>\n");
            Response response = Response.Text(b.Append("</ul>\n</body>\n</html>\n").ToString());
            response.Headers.Add(new KeyValuePair<string, string>("Set-Cookie",
                "aep_usuc_f=site=glo&c_tp=USD&region=" + _settings.Country + "&b_locale=en_US; Path=/; Domain=.aliexpress.com"));
            return response;
        }

        /// <summary>keyword (words joined by '-'), start, pageSize, freeShipping=true: the search as JSON.</summary>
        Response MobileSearchJson(Request r)
        {
            List<Product> all = Matching(_catalog.Products, r["keyword"].Replace('-', ' '))
                .Where(p => r["freeShipping"] != "true" || p.FreeShipping).ToList();
            int start = Math.Max(0, Int(r, "start", 0));
            int size = Math.Clamp(Int(r, "pageSize", 20), 1, 100);
            string items = Json.Array(all.Skip(start).Take(size).Select(p => Json.Obj(
                ("productId", p.Id), ("title", p.Title), ("price", "US $" + Range(p.MinPay, p.MaxPay)),
                ("originalPrice", "US $" + Range(p.MinRegular, p.MaxRegular)), ("imgUrl", p.ImageUrl(1) + "_220x220.jpg"),
                ("productDetailUrl", "http://m.aliexpress.com/item/" + p.Id + ".html"),
                ("freeShipping", p.FreeShipping ? "true" : "false"), ("orders", p.Orders.ToString(Inv)),
                ("averageStar", p.Reviews.Count == 0 ? string.Empty : p.AverageStars))));
            return Response.Json("{\"success\":\"true\",\"keyword\":" + Json.Str(r["keyword"]) + ",\"start\":" + Json.Str(start.ToString(Inv))
                + ",\"pageSize\":" + Json.Str(size.ToString(Inv)) + ",\"totalNum\":" + Json.Str(all.Count.ToString(Inv)) + ",\"items\":" + items + "}");
        }

        // ---------- ipinfo.io ----------

        public Response IpInfo(Request r)
        {
            // City, region, loc and org are left empty and the hostname is fixed, whereas
            // ipinfo.io fills them in from the caller's address.
            string json = Json.Obj(("ip", r.ClientAddress), ("hostname", "localhost"), ("city", string.Empty),
                ("region", string.Empty), ("country", _settings.Country), ("loc", string.Empty), ("org", string.Empty));
            if (r.Path != "/") return Response.NotFound();
            // The page shows the details as HTML-escaped JSON, one field a line, as "key": "value".
            string pretty = json.Substring(1, json.Length - 2).Replace("\",\"", "\",\n  \"").Replace("\":\"", "\": \"");
            return Response.Text("<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\"/>\n<title>IP Address Details - ipinfo.io</title>\n</head>\n"
                + "<body>\n<pre id=\"ip-details\">{\n  " + WebUtility.HtmlEncode(pretty) + "\n}</pre>\n</body>\n</html>\n");
        }
    }
}
