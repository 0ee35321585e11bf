// The app's scenes, which are not in the repo: each builder makes only what that scene would hold
// before it starts (the objects carrying the scripts, their inspector references, the prefabs and
// what the code needs to exist beforehand). Everything else the code finds by path is made by the
// engine stand-in's Find when first used.
using UnityEngine;
using UnityEngine.UI;
using UniStripe;

public static class Scenes
{
    const string StripeKey = "pk_test_shopapp";       // the publishable key set in the inspector
    const string LocalPage = "local.html";            // src/StreamingAssets/local.html

    /// <summary>Registers scenes 0..3 with the console device (again on each call: same builders).</summary>
    public static void Register()
    {
        ConsoleDevice.RegisterScene(0, Shop);
        ConsoleDevice.RegisterScene(1, CardDemo);
        ConsoleDevice.RegisterScene(2, WebViewDemo);
        ConsoleDevice.RegisterScene(3, ScrapperDemo);
    }

    // Scene 0, the shop.
    static void Shop()
    {
        var camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<BlurBehind>();

        var main = new GameObject("Main").AddComponent<Main>();
        main.gameObject.AddComponent<AudioSource>();
        var login = new GameObject("Login").AddComponent<Login>();
        var database = new GameObject("Database").AddComponent<Database>();
        var fps = new GameObject("OptimizeFPS").AddComponent<OptimizeFPS>();
        new GameObject("UniStripeManager").AddComponent<UniStripeManager>().stripePublishableKey = StripeKey;
        var share = new GameObject("UniShare").AddComponent<UniShare>();
        new GameObject("Navigator").AddComponent<Navigator>();

        // Canvases the scripts reference or name by path before anything makes them.
        var productList = new GameObject("ProductListCanvas");
        var content = Child(productList, "ScrollRect/Content");
        Child(productList, "ScrollRect").AddComponent<ScrollRect>().content = content.GetComponent<RectTransform>();
        content.AddComponent<FiltersVisibility>().MainScript = main;
        var itemCanvas = new GameObject("ItemCanvas");
        var mainMenu = new GameObject("MainMenuCanvas");
        var wishlist = new GameObject("WishlistCanvas");
        Child(wishlist, "WishlistScrollrect/WishlistContentHolder");
        var cart = new GameObject("CartCanvas");
        Child(cart, "CartScrollRect/CartItemsContainer");
        // The checkout's Country and StateProv dropdowns: On Value Changed is wired to Main in the editor.
        var address = Child(new GameObject("CheckoutCanvas"), "FormLayoutGroup/AddressContainer");
        Child(address, "Country").AddComponent<Dropdown>().onValueChanged.AddListener(_ => main.SelectCountry());
        Child(address, "StateProv").AddComponent<Dropdown>().onValueChanged.AddListener(_ => main.SelectProvince());

        // The discount wheel: a body with triggers round it and a paddle that they pass.
        var wheelCanvas = new GameObject("DiscountWheelCanvas");
        var wheel = Child(wheelCanvas, "Wheel");
        var body = wheel.AddComponent<Rigidbody2D>();
        body.inertia = 400f;       // a swipe of Mouse X 6 for 10 frames: about 4 turns, asleep after ~6.5 s
        body.angularDrag = 1f;
        wheel.AddComponent<AudioSource>();
        foreach (var trigger in new[] { "Trigger1", "Trigger2", "Trigger3", "Trigger5", "Trigger10" })
            Child(wheel, "Triggers/" + trigger).AddComponent<PolygonCollider2D>().isTrigger = true;
        var paddleObject = Child(wheelCanvas, "Paddle/Paddle");
        var paddle = paddleObject.AddComponent<Paddle>();
        paddleObject.AddComponent<AudioSource>();
        paddleObject.AddComponent<PolygonCollider2D>().enabled = false;   // SpinWheel enables it on a press
        var spin = wheel.AddComponent<SpinWheel>();
        spin.OptimizeFPSScript = fps;
        spin.PaddleScript = paddle;
        spin.MainScript = main;
        spin.PaddleHit = new[] { Clip("PaddleHit") };

        // Prefabs, with the tags and tagged children the code looks for.
        var cartPrefab = Prefab("CartPrefab", "CartItem");
        Child(cartPrefab, "OptionsContainer/PriceQtyDelete/PriceShipping/Price").tag = "ItemPrice";
        Child(cartPrefab, "OptionsContainer/PriceQtyDelete/PriceShipping/Shipping").tag = "ItemShipping";
        var wishlistPrefab = Prefab("WishlistPrefab");

        main.Version = "1.0";
        main.DatabaseScript = database;
        main.OptimizeFPSScript = fps;
        main.LoginScript = login;
        main.SpinWheelScript = spin;
        main.UniShareScript = share;
        main.ProductContainer = Prefab("ProductContainer", "Item");
        main.ProductSpacer = Prefab("ProductSpacer");
        main.WishlistHeart = Child(productList, "Header/Heart");
        main.HeartPrefab = Prefab("HeartPrefab");
        main.WishlistPrefab = wishlistPrefab;
        main.CartPrefab = cartPrefab;
        main.ItemContainer = Prefab("ItemContainer", "ItemPage");
        main.ItemCanvas = itemCanvas;
        main.ScrollImage = Prefab("ScrollImage");
        main.OptionContainer = Prefab("OptionContainer");
        main.OptionChoiceText = Prefab("OptionChoiceText");          // clones found as "OptionChoiceText(Clone)"
        main.OptionChoiceImage = Prefab("OptionChoiceImage");        // and "OptionChoiceImage(Clone)"
        main.ListToPageExpander = Prefab("ListToPageExpander");
        main.RatingContainer = Prefab("RatingContainer");
        main.AverageRatingContainer = Prefab("AverageRatingContainer"); // "AverageRatingContainer(Clone)"
        main.WishlistCanvas = wishlist;
        main.CartCanvas = cart;
        main.InactivePool = Prefab("InactivePool");                  // "InactivePool(Clone)"
        main.ProductListPanel = content;
        main.ProductListCanvas = productList;
        main.DiscountWheelCanvas = wheelCanvas;
        main.SearchBox = Child(productList, "Header/TextBox/InputField").AddComponent<InputField>();
        main.Click = Clip("Click");
        main.Ding = Clip("Ding");
        main.Whoosh = Clip("Whoosh");
        main.Close = Clip("Close");
        main.Boop = Clip("Boop");
        main.MainMenuCanvas = mainMenu;
        main.CardVisa = Icon("CardVisa");
        main.CardMastercard = Icon("CardMastercard");
        main.CardAmex = Icon("CardAmex");
        main.CardDiscover = Icon("CardDiscover");
        main.CardJCB = Icon("CardJCB");
        main.CardDiners = Icon("CardDiners");

        login.MainScript = main;
        login.OptimizeFPSScript = fps;
        login.DatabaseScript = database;
        login.WishlistPrefab = wishlistPrefab;
        login.CartPrefab = cartPrefab;
        login.OrderHistoryPrefab = Prefab("OrderHistoryPrefab");
        database.MainScript = main;
        fps.MainScript = main;
    }

    // Scene 1, the card demo.
    static void CardDemo()
    {
        new GameObject("UniStripeDemo").AddComponent<UniStripeDemo>().skin = Skin("UniStripeDemoSkin");
        new GameObject("UniStripeManager").AddComponent<UniStripeManager>().stripePublishableKey = StripeKey;
        new GameObject("Navigator").AddComponent<Navigator>();
    }

    // Scene 2, the web view demo: a count-down to a web view of the local page, and a page
    // loaded from StreamingAssets or from text.
    static void WebViewDemo()
    {
        var webView = new GameObject("CountDownWebView");
        webView.SetActive(false);
        webView.AddComponent<UniWebView>().url = UniWebViewHelper.streamingAssetURLForPath(LocalPage);
        var top = new GameObject("TopSceneManager").AddComponent<TopSceneManager>();
        top.webview = webView;
        top.countDownText = Child(new GameObject("Canvas"), "CountDownText").AddComponent<Text>();

        var local = new GameObject("LocalHTMLSceneManager").AddComponent<LocalHTMLSceneManager>();
        local.fileName = LocalPage;
        local.htmlText = "<html><body><h1>Hello from text</h1><p>This page was loaded from a string.</p></body></html>";
        new GameObject("Navigator").AddComponent<Navigator>();
    }

    // Scene 3, the search scraper.
    static void ScrapperDemo()
    {
        new GameObject("Scrapper").AddComponent<Scrapper>();
        new GameObject("Navigator").AddComponent<Navigator>();
    }

    /// <summary>The object at path below parent; the engine's Transform.Find makes each missing part.</summary>
    static GameObject Child(GameObject parent, string path) => parent.transform.Find(path).gameObject;

    static GameObject Prefab(string name, string tag = null)
    {
        var prefab = GameObject.CreatePrefab(name);
        if (tag != null) prefab.tag = tag;
        return prefab;
    }

    static AudioClip Clip(string name) => AudioClip.Create(name, 1, 1, 44100, false);

    static Sprite Icon(string name)
    {
        var sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        sprite.name = name;
        return sprite;
    }

    static GUISkin Skin(string name)
    {
        var skin = ScriptableObject.CreateInstance<GUISkin>();
        skin.name = name;
        return skin;
    }
}
