/*
 * Runs the shop's startup and fills its product list. Start runs as a Unity coroutine. It first
 * initializes the Facebook SDK or reuses an existing session; every login path (Start,
 * InitCallback, WaitForLogin, LoginCallback) ends by setting Login.UserID, calling ProcessLogin
 * and requesting the profile photo and name. Start then waits for the system status request and
 * stops at the maintenance or update panel when needed, then reads the price markup from that
 * response. After resetting counters and checkout widgets it starts GetCountryCode and GetProducts
 * without waiting for either. GetProducts reads a wholesale search page with regexes, builds a row
 * per item with a marked-up price, then downloads each image and wires the row's buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Facebook.Unity;
using System;
using System.Globalization;
using System.Text.RegularExpressions;

public partial class Main : MonoBehaviour
{

    /// <summary>
    /// Declared as IEnumerator, so Unity runs Start as a coroutine; that is what allows the
    /// per-frame wait on the status request below.
    /// </summary>
    IEnumerator Start()
    {

        // FB.Init is asynchronous, and the login steps then happen in InitCallback. The else
        // branch repeats those same steps for an SDK that is already initialized, so the two
        // blocks must be changed together.
        if (!FB.IsInitialized)
        {
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            FB.ActivateApp();

            if (FB.IsLoggedIn == false)
            {
                // Started by name rather than by IEnumerator because LoginCallback stops it with
                // StopCoroutine("WaitForLogin"), which only finds coroutines started by name.
                StartCoroutine("WaitForLogin");
            }
            else
            {
                FB.API("/me/picture", HttpMethod.GET, ProfilePhotoCallback);
                FB.API("/me?fields=id,first_name,last_name,email", HttpMethod.GET, NameCallback);
                AccessToken aToken = AccessToken.CurrentAccessToken;
                Login.UserID = aToken.UserId;
                LoginScript.ProcessLogin();
            }
        }

        // The status request runs as its own coroutine. GetSystemStatusRunning is polled once per
        // frame until it clears, and SystemResponse is read only after that.
        StartCoroutine(DatabaseScript.GetSystemStatus());

        while (DatabaseScript.GetSystemStatusRunning == true) { yield return null; }

        // A response containing "off" anywhere shows the maintenance panel. Alpha 1 makes the
        // panel visible and blocksRaycasts lets it take every touch, so the UI below is unusable,
        // and the yield break means no products are ever requested.
        if (DatabaseScript.SystemResponse.Contains("off"))
        {
            GameObject.Find("MaintenancePanel").GetComponent<CanvasGroup>().alpha = 1.0f;
            GameObject.Find("MaintenancePanel").GetComponent<CanvasGroup>().blocksRaycasts = true;
            yield break;
        }

        // Plain substring checks: if the response contains "yes" but not the current Version text,
        // an update is required. For example, a response containing "yes" and some other version
        // string blocks the app at the update panel.
        if (DatabaseScript.SystemResponse.Contains("yes") && !DatabaseScript.SystemResponse.Contains(Version))
        {
            GameObject.Find("UpdateRequired").GetComponent<CanvasGroup>().alpha = 1.0f;
            GameObject.Find("UpdateRequired").GetComponent<CanvasGroup>().blocksRaycasts = true;
            yield break;
        }

        // The status response is read with a regex rather than a JSON parser; it expects the
        // markup as a quoted string, e.g. "markup":"1.25" leaves 1.25, read with a dot whatever the
        // device's culture. Without a markup (no key, or the status request failed) nothing can be
        // priced, so the maintenance panel is shown instead.
        Match RegexMarkup = Regex.Match(DatabaseScript.SystemResponse, "\"markup\":\"[\\s\\S]*?\"");
        string Markup = Regex.Replace(RegexMarkup.ToString(), "\"markup\":\"", string.Empty);
        Markup = Regex.Replace(Markup, "\"", string.Empty);
        if (!float.TryParse(Markup, NumberStyles.Float, CultureInfo.InvariantCulture, out MarkupAmount))
        {
            GameObject.Find("MaintenancePanel").GetComponent<CanvasGroup>().alpha = 1.0f;
            GameObject.Find("MaintenancePanel").GetComponent<CanvasGroup>().blocksRaycasts = true;
            yield break;
        }

        // Startup defaults: both counters start at zero and are copied into every header badge
        // below, so a later count change must update the same Text objects.
        CartNum = 0;
        WishNum = 0;
        InitialFilters = true;
        CountryCode = "AF";
        ProvinceCode = "---";
        Province = 1000;

        GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").SetActive(false);
        GameObject.Find("ProductListCanvas/Header/Cart/Text").GetComponent<Text>().text = CartNum.ToString();
        GameObject.Find("ItemCanvas/Header/Cart/Text").GetComponent<Text>().text = CartNum.ToString();
        GameObject.Find("ProductListCanvas/Header/Heart/Text").GetComponent<Text>().text = WishNum.ToString();
        GameObject.Find("ItemCanvas/Header/Heart/Text").GetComponent<Text>().text = WishNum.ToString();
        GameObject.Find("WishlistCanvas/WishlistScrollrect/NumItemsBack/Text").GetComponent<Text>().text = WishNum.ToString() + " items";

        // The card expiry dropdown is rebuilt from the device clock: the list is cleared, the
        // label shows the current year, and ten options are added for Y through Y+9.
        GameObject.Find("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/ExpirationContainer/ExpirationYear").GetComponent<Dropdown>().options.Clear();
        int Year = System.DateTime.Now.Year;
        GameObject.Find("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/ExpirationContainer/ExpirationYear/Label").GetComponent<Text>().text = Year.ToString();
        GameObject.Find("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/ExpirationContainer/ExpirationYear").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData(Year.ToString()));
        Year++;
        GameObject.Find("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/ExpirationContainer/ExpirationYear").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData(Year.ToString()));
        Year++;
        GameObject.Find("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/ExpirationContainer/ExpirationYear").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData(Year.ToString()));
        Year++;
        GameObject.Find("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/ExpirationContainer/ExpirationYear").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData(Year.ToString()));
        Year++;
        GameObject.Find("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/ExpirationContainer/ExpirationYear").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData(Year.ToString()));
        Year++;
        GameObject.Find("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/ExpirationContainer/ExpirationYear").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData(Year.ToString()));
        Year++;
        GameObject.Find("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/ExpirationContainer/ExpirationYear").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData(Year.ToString()));
        Year++;
        GameObject.Find("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/ExpirationContainer/ExpirationYear").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData(Year.ToString()));
        Year++;
        GameObject.Find("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/ExpirationContainer/ExpirationYear").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData(Year.ToString()));
        Year++;
        GameObject.Find("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/ExpirationContainer/ExpirationYear").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData(Year.ToString()));

        // The menu opens with only the Off battery-saver image visible, matching BatterySaverLevel
        // 0, and with sounds on.
        GameObject.Find("MainMenuCanvas/Main/BatterySaver/Off").GetComponent<Image>().enabled = true;
        GameObject.Find("MainMenuCanvas/Main/BatterySaver/Low").GetComponent<Image>().enabled = false;
        GameObject.Find("MainMenuCanvas/Main/BatterySaver/Med").GetComponent<Image>().enabled = false;
        GameObject.Find("MainMenuCanvas/Main/BatterySaver/High").GetComponent<Image>().enabled = false;
        GameObject.Find("MainMenuCanvas/Main/Sounds/ToggleOn").GetComponent<Image>().enabled = true;
        BatterySaverLevel = 0;
        Sounds = true;
        NativeScreenWidth = Screen.width;
        NativeScreenHeight = Screen.height;
        Instantiate(InactivePool);
        // The country lookup is not awaited. IPCountryCode stays unset until it finishes, and
        // product loading starts right away.
        StartCoroutine(GetCountryCode());
        FirstLoad = true;

        Sort = "default";

        // This is the first product request. FirstLoad is true, so GetProducts shows the welcome
        // line instead of a result count and then clears the flag.
        StartCoroutine(GetProducts("..."));

    }

    /// <summary>
    /// Fetches the IP lookup page and expects the JSON shown inside HTML, with HTML-escaped quotes,
    /// e.g. &amp;quot;country&amp;quot;: &amp;quot;XX&amp;quot;. Only the value is kept in
    /// IPCountryCode, and it is empty when the pattern is not found.
    /// </summary>
    IEnumerator GetCountryCode()
    {
        string url = "http://ipinfo.io/";
        WWW Website = new WWW(url);
        yield return Website;
        string html = Website.text;
        Match RegexIPCountryCode = Regex.Match(html, "&quot;country&quot;: &quot;[\\s\\S]*?&quot;");
        IPCountryCode = Regex.Replace(RegexIPCountryCode.ToString(), "&quot;country&quot;: &quot;", string.Empty);
        IPCountryCode = Regex.Replace(IPCountryCode, "&quot;", string.Empty);
    }

    /// <summary>
    /// Called by the SDK once FB.Init finishes. When login is still pending it waits for a session
    /// rather than showing the login screen at once.
    /// </summary>
    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();

            if (FB.IsLoggedIn == false)
            {
                StartCoroutine("WaitForLogin");
            }
            else
            {
                FB.API("/me/picture", HttpMethod.GET, ProfilePhotoCallback);
                FB.API("/me?fields=id,first_name,last_name,email", HttpMethod.GET, NameCallback);
                AccessToken aToken = AccessToken.CurrentAccessToken;
                Login.UserID = aToken.UserId;
                LoginScript.ProcessLogin();
            }
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    /// <summary>
    /// The SDK calls this when it hides or shows the game, e.g. around its own dialogs. A timeScale
    /// of 0 freezes time-based updates until the game is shown again.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Gives an existing session up to about three seconds (30 polls of 0.1 s) to report logged in
    /// before showing the login screen.
    /// </summary>
    IEnumerator WaitForLogin()
    {
        // TimeElapsed grows only by the 0.1 s steps below, so the timeout counts polls rather than
        // real time spent in other frames.
        float TimeElapsed = 0.0f;

        while (true)
        {

            if (TimeElapsed >= 3.0f)
            {
                GameObject.Find("LoginCanvas").GetComponent<CanvasGroup>().alpha = 1.0f;
                GameObject.Find("LoginCanvas").GetComponent<CanvasGroup>().blocksRaycasts = true;
                yield break;
            }

            // A session that turns up in time gets the profile requests at once. The splash fade
            // and ProcessLogin follow a fixed two-second pause.
            if (FB.IsLoggedIn)
            {
                FB.API("/me/picture", HttpMethod.GET, ProfilePhotoCallback);
                FB.API("/me?fields=id,first_name,last_name,email", HttpMethod.GET, NameCallback);
                yield return new WaitForSeconds(2.0f);
                StartCoroutine("FadeOutSplash");
                AccessToken aToken = AccessToken.CurrentAccessToken;
                Login.UserID = aToken.UserId;
                LoginScript.ProcessLogin();
                yield break;
            }

            yield return new WaitForSeconds(0.1f);
            TimeElapsed += 0.1f;

        }

        yield return null;
    }

    IEnumerator FadeOutSplash()
    {
        // Replays the splash's FadeOut clip. The object is looked up again each frame, and
        // IncreaseFPS is called every frame while the clip plays.
        GameObject.Find("SplashCanvas").GetComponent<Animation>().Play("FadeOut");

        while (GameObject.Find("SplashCanvas").GetComponent<Animation>().IsPlaying("FadeOut"))
        {
            OptimizeFPSScript.IncreaseFPS();
            yield return null;
        }

        yield return null;
    }

    public void FBLogin()
    {
        // The three read permissions requested at login, including email, which NameCallback later
        // reads from the profile response. The result arrives in LoginCallback.
        var permissions = new List<string>();
        permissions.Add("public_profile");
        permissions.Add("email");
        permissions.Add("user_friends");

        FB.LogInWithReadPermissions(permissions, LoginCallback);
    }

    public void FBShare()
    {
        // Shares the app's link with a title, a description and a preview image; the outcome goes
        // to ShareForDiscountCallback.
        FB.ShareLink(
        new System.Uri("http://www.zenrerel.com"),
        "Zenrerel",
        "Shopping -> Simplified",
        new System.Uri("http://www.zenrerel.com/mobile_app/images/facebook_ad.png"),
        ShareForDiscountCallback);
    }

    void LoginCallback(ILoginResult result)
    {
        // The result object is not inspected; success is judged only by FB.IsLoggedIn after the
        // call. Any other outcome, cancel or error, brings the login canvas back.
        if (FB.IsLoggedIn)
        {
            AccessToken aToken = AccessToken.CurrentAccessToken;
            Debug.Log(aToken.UserId);

            // Only logs the granted permissions, so a denied email permission is not detected
            // here.
            foreach (string perm in aToken.Permissions)
            {
                Debug.Log(perm);
            }

            Login.UserID = aToken.UserId;

            // This sign-in is handled here, so the wait for an existing session ends.
            StopCoroutine("WaitForLogin");
            StartCoroutine(FadeOutSplash());
            LoginScript.ProcessLogin();
            FB.API("/me/picture", HttpMethod.GET, ProfilePhotoCallback);
            FB.API("/me?fields=id,first_name,last_name,email", HttpMethod.GET, NameCallback);
        }
        else
        {
            GameObject.Find("LoginCanvas").GetComponent<CanvasGroup>().alpha = 1.0f;
            GameObject.Find("LoginCanvas").GetComponent<CanvasGroup>().blocksRaycasts = true;
            Debug.Log("User cancelled login");
        }
    }

    void ProfilePhotoCallback(IGraphResult result)
    {
        // The photo is applied only when the request reports no error and a texture arrived;
        // otherwise the placeholder stays.
        if (string.IsNullOrEmpty(result.Error) && result.Texture != null)
        {
            GameObject.Find("MainMenuCanvas/Main/ProfilePicName/Photo").GetComponent<RawImage>().texture = result.Texture;
        }
    }

    void NameCallback(IGraphResult result)
    {
        // The fields are pulled from the result's text with non-greedy regexes instead of a JSON
        // parser. A missing key leaves that field an empty string.
        if (string.IsNullOrEmpty(result.Error) && result != null)
        {
            Match RegexFirstName = Regex.Match(result.ToString(), "\"first_name\":\"[\\s\\S]*?\"");
            FBFirstName = Regex.Replace(RegexFirstName.ToString(), "\"first_name\":\"", string.Empty);
            FBFirstName = Regex.Replace(FBFirstName, "\"", string.Empty);

            Match RegexLastName = Regex.Match(result.ToString(), "\"last_name\":\"[\\s\\S]*?\"");
            FBLastName = Regex.Replace(RegexLastName.ToString(), "\"last_name\":\"", string.Empty);
            FBLastName = Regex.Replace(FBLastName, "\"", string.Empty);

            Match RegexEmail = Regex.Match(result.ToString(), "\"email\":\"[\\s\\S]*?\"");
            Email = Regex.Replace(RegexEmail.ToString(), "\"email\":\"", string.Empty);
            Email = Regex.Replace(Email, "\"", string.Empty);
            Email = Regex.Replace(Email, "\\\\u0040", "@");

            GameObject.Find("MainMenuCanvas/Main/ProfilePicName/Text").GetComponent<Text>().text = FBFirstName + " " + FBLastName;
        }
    }

    protected void HandleResult(IResult result)
    {
    }

    public void Rate()
    {
        // Opens the app's listing through the market: URI scheme.
        Application.OpenURL("market://details?id=com.teltazo.zenrerel");
    }

    /// <summary>
    /// Loads one results page for a keyword in two passes. Rows and prices are built first, then
    /// images download one at a time, so the list is usable before the pictures arrive.
    /// ProductsLoaded is false until both passes finish.
    /// </summary>
    IEnumerator GetProducts(string SearchKeyword)
    {

        // The product list replaces the order history and the cart, so both are closed before
        // CurrentPage changes.
        if (CurrentPage == "OrderHistory")
        {
            HideOrderHistory();
        }

        CurrentPage = "ProductList";

        if (CartIsOpen == true)
        {
            HideCart();
        }

        ProductsLoaded = false;
        MainLayoutGroupActive = true;
        // Only a new keyword calls ResetProducts; the same keyword keeps the existing rows, and
        // this call adds the current page below them.
        if (SearchKeyword != CurrentKeyword)
        {
            CurrentKeyword = SearchKeyword;
            ResetProducts();
        }

        // A keyword search takes precedence over category browsing, so a non-empty keyword clears
        // CategoryID before the URL is built.
        if (SearchKeyword != string.Empty)
        {
            CategoryID = string.Empty;
        }

        // The keyword is URL-escaped, while CategoryID, Sort, page and OnSale are inserted as they
        // stand.
        string url = "https://www.aliexpress.com/wholesale?isFreeShip=y&SearchText=" + WWW.EscapeURL(SearchKeyword) + "&CatId=" + CategoryID + "&g=y&SortType=" + Sort + "&page=" + page + "&isOnSale=" + OnSale;

        UnityWebRequest Website = UnityWebRequest.Get(url);
        Website.SetRequestHeader("User-Agent", "Mozilla/5.0 &#40Windows NT 10.0; Win64; x64&#41 AppleWebKit/537.36 &#40KHTML, like Gecko&#41 Chrome/60.0.3112.101 Safari/537.36");
        yield return Website.Send();

        string html = Website.downloadHandler.text;
        Website.Dispose();

        // Each product is the HTML from an item div up to its wishlist div. The non-greedy match
        // keeps neighbouring items apart, and the count of matches sets how many rows are built.
        Regex r = new Regex("<div class=\"item\">[\\s\\S]*?<div class=\"add-to-wishlist\">");

        MatchCollection matches = r.Matches(html);

        Match regexNumProducts = Regex.Match(html, "<strong class=\"search-count\">[\\s\\S]*?<\\/strong>");
        string NumProducts = Regex.Replace(regexNumProducts.ToString(), "<strong class=\"search-count\">", string.Empty);
        NumProducts = Regex.Replace(NumProducts, "<\\/strong>", string.Empty);
        NumProducts = Regex.Replace(NumProducts, ",", string.Empty);

        // A missing count element (no results, or a failed request) counts as 0; the comma strip
        // above is needed because the page formats the count with thousands separators, e.g.
        // "12,345" becomes 12345 and is shown again as "12,345".
        int Count;
        int.TryParse(NumProducts, out Count);
        NumProducts = string.Format("{0:#,0}", Count);

        if (FirstLoad == true)
        {
            GameObject.Find("ProductListCanvas/ScrollRect/Content/NumResults").GetComponent<Text>().text = "Thank you for shopping on Zenrerel!";
            FirstLoad = false;
        }
        else GameObject.Find("ProductListCanvas/ScrollRect/Content/NumResults").GetComponent<Text>().text = "Found <color=#03a9f4>" + NumProducts + "</color> Products";

        int ItemNum = 1;

        foreach (Match match in matches)
        {
            Match regexTitle = Regex.Match(match.ToString(), "title=\"[\\s\\S]*?\"");
            string title = Regex.Replace(regexTitle.ToString(), "title=\"", string.Empty);
            title = Regex.Replace(title, "\"", string.Empty);
            title = Regex.Replace(title, "&amp;", "&");
            title = Regex.Replace(title, "&#33;", "!");
            title = Regex.Replace(title, "&#35;", "#");
            title = Regex.Replace(title, "&#37;", "%");
            title = Regex.Replace(title, "&#39;", "'");
            title = Regex.Replace(title, "&#43;", "+");
            title = Regex.Replace(title, "&#58;", ":");
            title = Regex.Replace(title, "&quot;", "\"");

            Match regexProductID = Regex.Match(match.ToString(), "/[\\d]*?.html");
            string ProductID = Regex.Replace(regexProductID.ToString(), "/", string.Empty);
            ProductID = Regex.Replace(ProductID, ".html", string.Empty);

            // The price is the text after "US $" up to the closing span. Anything from " - " on is
            // dropped, so a price range keeps its lower end.
            Match regexPrice = Regex.Match(match.ToString(), "itemprop=\"price\">US \\$[\\s\\S]*?<\\/span>");
            string price = Regex.Replace(regexPrice.ToString(), "itemprop=\"price\">US \\$", string.Empty);
            price = Regex.Replace(price, "<\\/span>", string.Empty);
            price = Regex.Replace(price, " - [\\s\\S]*", string.Empty);
            float fltPrice;
            // Parsed with a dot as the decimal mark whatever the device culture, then scaled by
            // the markup and rounded to cents. For example, "3.20 - 4.10" becomes 3.20, times 1.25
            // gives 4.0, shown as $4.00; an unparsable price stays 0 and shows $0.00.
            float.TryParse(price, NumberStyles.Float, CultureInfo.InvariantCulture, out fltPrice);
            fltPrice = fltPrice * MarkupAmount;
            fltPrice = Mathf.Round(fltPrice * 100f) / 100f;

            // Each row is spawned at ItemPosY. The list panel then grows 121 units and ItemPosY
            // drops by the same amount, and both fields keep their values between calls.
            GameObject ProductItem = Instantiate(ProductContainer, new Vector2(0, ItemPosY), Quaternion.identity);
            ProductListPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(ProductListPanel.GetComponent<RectTransform>().sizeDelta.x, ProductListPanel.GetComponent<RectTransform>().sizeDelta.y + 121.0f);

            ProductItem.transform.SetParent(GameObject.Find("ProductListCanvas/ScrollRect/Content/ItemsContainer").transform, false);
            // The row object takes the product ID as its name, so rows are later found by path
            // from that ID. Its ItemNum child is renamed to the row's 1-based position on this
            // page.
            ProductItem.name = ProductID;
            GameObject.Find("ProductListCanvas/ScrollRect/Content/ItemsContainer/" + ProductID + "/ItemNum").name = ItemNum.ToString();

            // A product already in the wishlist has a child with its ID under the wishlist holder.
            // Its heart button is disabled so it cannot be added twice.
            if (GameObject.Find("WishlistCanvas/WishlistScrollrect/WishlistContentHolder/" + ProductID) != null)
            {
                GameObject.Find("ProductListCanvas/ScrollRect/Content/ItemsContainer/" + ProductID + "/TitlePriceContainer/PriceWishlistContainer/AddToWishlistButton").GetComponent<Button>().interactable = false;
            }

            ProductItem.transform.Find("TitlePriceContainer/ProductTitle/Text").GetComponent<Text>().text = title;
            ProductItem.transform.Find("TitlePriceContainer/PriceWishlistContainer/Price").GetComponent<Text>().text = "<color=#03a9f4>$" + fltPrice.ToString("F2", CultureInfo.InvariantCulture) + "</color>";
            ProductItem.transform.Find("TitlePriceContainer/PriceWishlistContainer/RegularPrice").GetComponent<Text>().text = string.Empty;
            ProductItem.transform.Find("TitlePriceContainer/PriceWishlistContainer/RegularPrice/Strikethrough").GetComponent<Image>().enabled = false;

            ItemPosY = ItemPosY - 121;
            ItemNum++;

        }

        OptimizeFPSScript.IncreaseFPS();

        foreach (Match match in matches)
        {
            Match regexTitle = Regex.Match(match.ToString(), "title=\"[\\s\\S]*?\"");
            string title = Regex.Replace(regexTitle.ToString(), "title=\"", string.Empty);
            title = Regex.Replace(title, "\"", string.Empty);
            title = Regex.Replace(title, "&amp;", "&");
            title = Regex.Replace(title, "&#33;", "!");
            title = Regex.Replace(title, "&#35;", "#");
            title = Regex.Replace(title, "&#37;", "%");
            title = Regex.Replace(title, "&#39;", "'");
            title = Regex.Replace(title, "&#43;", "+");
            title = Regex.Replace(title, "&#58;", ":");
            title = Regex.Replace(title, "&quot;", "\"");

            // The ID is the digits in the first link ending in .html inside the item, with the
            // slash and extension stripped.
            Match regexProductID = Regex.Match(match.ToString(), "/[\\d]*?.html");
            string ProductID = Regex.Replace(regexProductID.ToString(), "/", string.Empty);
            ProductID = Regex.Replace(ProductID, ".html", string.Empty);

            Match regexImageLink = Regex.Match(match.ToString(), "src=\"//[\\s\\S]*?\"");
            string ImageLink = Regex.Replace(regexImageLink.ToString(), "src=\"//", "http://");
            ImageLink = Regex.Replace(ImageLink, "\"", string.Empty);

            // Yielding on each download runs the images in turn, in page order; the list keeps
            // responding between them.
            WWW MyProductImage = new WWW(ImageLink);
            yield return MyProductImage;

            // The list may have been reset or replaced while the image downloaded, so the row is
            // looked up again. Image, animation and button wiring are applied only if it still
            // exists.
            if (GameObject.Find("ProductListCanvas/ScrollRect/Content/ItemsContainer/" + ProductID) != null)
            {
                GameObject.Find("ProductListCanvas/ScrollRect/Content/ItemsContainer/" + ProductID + "/ProductImage").GetComponent<RawImage>().texture = MyProductImage.texture;
                GameObject.Find("ProductListCanvas/ScrollRect/Content/ItemsContainer/" + ProductID + "/ProductImage").GetComponent<Animation>().Play("DialogOpen");
                SetButtonAction(ProductID, page, title, ImageLink);
                SetTextLinkAction(ProductID, page, title, ImageLink);
                SetHeartAction(ProductID, ImageLink);
            }
            MyProductImage.Dispose();

            ItemNum++;
        }

        // Set only after every image pass completes, so an empty page still ends with
        // ProductsLoaded true.
        ProductsLoaded = true;

        yield return new WaitForEndOfFrame();

    }

    private void SetButtonAction(string SKU, int Page, string title, string ImageURL)
    {
        // Removing the existing listeners first means a row wired again gets one handler instead
        // of several. The lambda captures SKU and ImageURL, so the click opens this row's product.
        GameObject.Find("ProductListCanvas/ScrollRect/Content/ItemsContainer/" + SKU + "/ProductImage").GetComponent<Button>().onClick.RemoveAllListeners();
        GameObject.Find("ProductListCanvas/ScrollRect/Content/ItemsContainer/" + SKU + "/ProductImage").GetComponent<Button>().onClick.AddListener(() => 
        {
            StartCoroutine(ShowProduct(SKU, ImageURL)); 
        }
        );
    }

    private void SetTextLinkAction(string SKU, int Page, string title, string ImageURL)
    {
        // The title opens the same product view as the image, so a tap on either one leads to the
        // same place.
        GameObject.Find("ProductListCanvas/ScrollRect/Content/ItemsContainer/" + SKU + "/TitlePriceContainer/ProductTitle").GetComponent<Button>().onClick.RemoveAllListeners();
        GameObject.Find("ProductListCanvas/ScrollRect/Content/ItemsContainer/" + SKU + "/TitlePriceContainer/ProductTitle").GetComponent<Button>().onClick.AddListener(() =>
        {
            StartCoroutine(ShowProduct(SKU, ImageURL));
        }
        );
    }

    private void SetHeartAction(string SKU, string ImageURL)
    {
        // The heart starts AddToWishlist with this row's ID and image URL. Rows whose button was
        // disabled above still get the listener but cannot fire it.
        GameObject.Find("ProductListCanvas/ScrollRect/Content/ItemsContainer/" + SKU + "/TitlePriceContainer/PriceWishlistContainer/AddToWishlistButton").GetComponent<Button>().onClick.RemoveAllListeners();
        GameObject.Find("ProductListCanvas/ScrollRect/Content/ItemsContainer/" + SKU + "/TitlePriceContainer/PriceWishlistContainer/AddToWishlistButton").GetComponent<Button>().onClick.AddListener(() => 
        {
            StartCoroutine(AddToWishlist(SKU, ImageURL));
        }
        );
    }

}
