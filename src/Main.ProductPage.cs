/*
 * Coroutine that opens a product page. It animates the tap from whichever list it came from,
 * downloads the AliExpress item HTML for the SKU, and fills a fresh clone of the item page
 * template with parsed fields: title, order count, satisfaction, one option card per property with
 * its choices, and a price when the item has no options. The caller picks the source list by
 * setting WishlistClick, CartClick or HistoryClick before starting it. The first flag found set is
 * cleared, and with none set the product list is assumed. The method rewrites the shared fields
 * Option1 to Choice3, Quantity, NumOptions, SkuProducts, CurrentPage, ReviewPage and ReviewSKU.
 * Review loading runs in separate coroutines, and gallery images stream in only after the loading
 * panel has faded out.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using UnityEngine.Networking;
using System.Globalization;

public partial class Main : MonoBehaviour
{
    // Gets item datas from AliExpress.com, then parses the data. 
    IEnumerator ShowProduct(string SKU, string ImageURL)
    {
        // Paired with DecreaseFPS on the error path and after the final fade-out, so the higher
        // rate lasts for the loading phase.
        OptimizeFPSScript.IncreaseFPS(); // Increase FPS to compensate to resource usage of downloading the webpage, images, and parsing the web data.
        Audio.clip = Click;
        Audio.Play();
        // Selection state is reset first so options picked on a previously viewed item do not
        // carry over to this one.
        Quantity = 1; // Quantity, options, and choices (text and image).
        Option1 = string.Empty;
        Choice1 = string.Empty;
        Option2 = string.Empty;
        Choice2 = string.Empty;
        Option3 = string.Empty;
        Choice3 = string.Empty;
        string Shipping = "0";
        Animation LoadingPanel;
        // The flags are tested in this order, and only the branch that matches clears its own
        // flag. Each of these three branches disables the tapped image button while the loading
        // panel's FadeIn plays, then re-enables it.
        if (WishlistClick)
        {
            GameObject.Find("WishlistCanvas/WishlistScrollrect/WishlistContentHolder/" + SKU + "/ProductImage").GetComponent<Button>().interactable = false;
            ItemCanvas.GetComponent<CanvasGroup>().alpha = 1f;
            ItemCanvas.GetComponent<CanvasGroup>().blocksRaycasts = true;
            WishlistClick = false;
            LoadingPanel = GameObject.Find("LoadingCanvas").GetComponent<Animation>();
            LoadingPanel.Play("FadeIn");
            CurrentPage = "Loading";
            // Each pass yields one frame until the FadeIn clip stops, raising the frame rate again
            // every frame.
            while (LoadingPanel.IsPlaying("FadeIn"))
            {
                OptimizeFPSScript.IncreaseFPS();
                yield return null;
            }
            GameObject.Find("WishlistCanvas/WishlistScrollrect/WishlistContentHolder/" + SKU + "/ProductImage").GetComponent<Button>().interactable = true;
        }
        else if (CartClick)
        {
            GameObject.Find("CartCanvas/CartScrollRect/CartItemsContainer/" + SKU + "/ProductImage").GetComponent<Button>().interactable = false;
            ItemCanvas.GetComponent<CanvasGroup>().alpha = 1f;
            ItemCanvas.GetComponent<CanvasGroup>().blocksRaycasts = true;
            CartClick = false;
            LoadingPanel = GameObject.Find("LoadingCanvas").GetComponent<Animation>();
            LoadingPanel.Play("FadeIn");
            CurrentPage = "Loading";
            while (LoadingPanel.IsPlaying("FadeIn"))
            {
                OptimizeFPSScript.IncreaseFPS();
                yield return null;
            }
            GameObject.Find("CartCanvas/CartScrollRect/CartItemsContainer/" + SKU + "/ProductImage").GetComponent<Button>().interactable = true;
        }
        else if (HistoryClick)
        {
            GameObject.Find("OrderHistoryCanvas/ScrollRect/Container/" + SKU + "/ProductImage").GetComponent<Button>().interactable = false;
            ItemCanvas.GetComponent<CanvasGroup>().alpha = 1f;
            ItemCanvas.GetComponent<CanvasGroup>().blocksRaycasts = true;
            HistoryClick = false;
            LoadingPanel = GameObject.Find("LoadingCanvas").GetComponent<Animation>();
            LoadingPanel.Play("FadeIn");
            CurrentPage = "Loading";
            while (LoadingPanel.IsPlaying("FadeIn"))
            {
                OptimizeFPSScript.IncreaseFPS();
                yield return null;
            }
            GameObject.Find("OrderHistoryCanvas/ScrollRect/Container/" + SKU + "/ProductImage").GetComponent<Button>().interactable = true;
        }
        else
        {
            // Product list path: the row's Expander animation plays in place of a FadeIn, and the
            // loading canvas is then shown at once by setting its CanvasGroup, not by animating
            // it.
            GameObject.Find("ProductListCanvas/ScrollRect/Content/ItemsContainer/" + SKU + "/ProductImage").GetComponent<Button>().interactable = false;
            GameObject.Find("ProductListCanvas/ScrollRect/Content/ItemsContainer/" + SKU + "/TitlePriceContainer/ProductTitle").GetComponent<Button>().interactable = false;
            Animation Expander = GameObject.Find("ProductListCanvas/ScrollRect/Content/ItemsContainer/" + SKU + "/Expander").GetComponent<Animation>();
            Expander.Play("ExpanderGrow");
            while (Expander.IsPlaying("ExpanderGrow"))
            {
                OptimizeFPSScript.IncreaseFPS();
                yield return null;
            }
            ItemCanvas.GetComponent<CanvasGroup>().alpha = 1f;
            ItemCanvas.GetComponent<CanvasGroup>().blocksRaycasts = true;
            GameObject.Find("LoadingCanvas").GetComponent<CanvasGroup>().alpha = 1f;
            GameObject.Find("LoadingCanvas").GetComponent<CanvasGroup>().blocksRaycasts = true;
            CurrentPage = "Loading";
            // The expander is hidden again after it has grown, so the list row looks normal when
            // the item page is closed.
            GameObject.Find("ProductListCanvas/ScrollRect/Content/ItemsContainer/" + SKU + "/Expander").GetComponent<CanvasGroup>().alpha = 0;
            GameObject.Find("ProductListCanvas/ScrollRect/Content/ItemsContainer/" + SKU + "/Expander").GetComponent<CanvasGroup>().blocksRaycasts = false;
            GameObject.Find("ProductListCanvas/ScrollRect/Content/ItemsContainer/" + SKU + "/ProductImage").GetComponent<Button>().interactable = true;
            GameObject.Find("ProductListCanvas/ScrollRect/Content/ItemsContainer/" + SKU + "/TitlePriceContainer/ProductTitle").GetComponent<Button>().interactable = true;
        }
        // Destroy is deferred by Unity until the end of the frame, so the old page object still
        // exists while the new clone is built below.
        Destroy(GameObject.FindWithTag("ItemPage")); // Destroy previous item page if any.
        GameObject.Find("ItemCanvas").GetComponent<CanvasGroup>().blocksRaycasts = true;
        // Clone item page.
        GameObject.Find("LoadingCanvas/Status").GetComponent<Text>().text = "Loading Info...";
        // At this moment the clone is still a root object, so the path
        // "Item_<SKU>/Footer/QtyPrice" on the next lines resolves to it before it is parented.
        GameObject ItemContainerClone = Instantiate(ItemContainer, ItemContainer.transform.position, ItemContainer.transform.rotation);
        ItemContainerClone.transform.name = "Item_" + SKU;
        GameObject.Find("Item_" + SKU + "/Footer/QtyPrice").SetActive(false); // Disable quantities and prices until an option is selected, if any.
        ItemContainerClone.transform.SetParent(GameObject.Find("ItemCanvas").transform, false);
        // In uGUI the first sibling is drawn before its later siblings in the canvas.
        ItemContainerClone.transform.SetAsFirstSibling(); // Place in front the cloned item page canvas.
        SetCloseAction(SKU); // Set event for close button.
        // The item page is addressed only by its numeric SKU, with "-" filling the slug part of
        // the path.
        string url = "https://www.aliexpress.com/item/-/" + SKU + ".html"; // Get item page.
        var Website = UnityWebRequest.Get(url);
        Website.SetRequestHeader("User-Agent", "Mozilla/5.0 &#40Windows NT 10.0; Win64; x64&#41 AppleWebKit/537.36 &#40KHTML, like Gecko&#41 Chrome/60.0.3112.101 Safari/537.36");
        // Send yields until the request has finished or failed.
        yield return Website.Send();
        // A failed request (no answer, or an error status) is reported and the page closed again,
        // instead of showing it empty.
        if (Website.isNetworkError || Website.isHttpError)
        {
            // The request is disposed and the frame rate dropped before leaving, balancing the
            // IncreaseFPS at the start.
            Debug.LogError("Item page not loaded: " + url + " " + Website.error);
            Website.Dispose();
            GameObject.Find("LoadingCanvas").GetComponent<Animation>().Play("FadeOut");
            OptimizeFPSScript.DecreaseFPS();
            StartCoroutine(CloseItemPage());
            yield break;
        }
        // The whole page HTML is kept in this string, and every later field is cut out of it with
        // regular expressions.
        string html = Website.downloadHandler.text;
        Website.Dispose();
        // Parse product title.
        Match regexTitle = Regex.Match(html, "itemprop=\"name\">[\\s\\S]*?<\\/h1>");
        string title = Regex.Replace(regexTitle.ToString(), "itemprop=\"name\">", string.Empty);
        title = Regex.Replace(title, "<\\/h1>", string.Empty);
        // Only the entities listed here are decoded, one Replace each; any other entity stays in
        // the title as literal text.
        title = Regex.Replace(title, "&amp;", "&");
        title = Regex.Replace(title, "&#33;", "!");
        title = Regex.Replace(title, "&#35;", "#");
        title = Regex.Replace(title, "&#37;", "%");
        title = Regex.Replace(title, "&#39;", "'");
        title = Regex.Replace(title, "&#43;", "+");
        title = Regex.Replace(title, "&#58;", ":");
        title = Regex.Replace(title, "&quot;", "\"");
        GameObject.Find("ItemCanvas/Header/Title/Text").GetComponent<Text>().text = title;
        // The block runs from skuProducts=[ to the first closing bracket. It is stored on the
        // field SkuProducts, read below for the no-option price and passed to every choice action.
        Match regexSkuProductsBlock = Regex.Match(html, "skuProducts=\\[[\\s\\S]*?]");
        SkuProducts = regexSkuProductsBlock.ToString();
        // Set event for wishlist button.
        SetWishlistButtonAction(SKU, ImageURL);
        // Set event for show description button.
        SetShowDescriptionAction(SKU, title);
        SetShareItemAction(SKU, ImageURL, title); // Set shared item event.
        // Parse number of people that purchased the product.
        Match regexNumOrders = Regex.Match(html, "id=\"j-order-num\">[\\s\\S]*? orders<\\/span>");
        string NumOrders = Regex.Replace(regexNumOrders.ToString(), "id=\"j-order-num\">", string.Empty);
        NumOrders = Regex.Replace(NumOrders, " orders<\\/span>", string.Empty);
        ItemCanvas.transform.Find("Item_" + SKU + "/ContentScrollRect/ContentLayoutGroup/NumOrders").GetComponent<Text>().text = "<color=#03a9f4>" + NumOrders + "</color>" + " people purchased this item.";
        // Parse number of people that are satisfied with the product.
        Match regexSatisfaction = Regex.Match(html, "<span class=\"ui-rating-star\"[\\s\\S]*?<span style=\"width:[\\s\\S]*?%;\">Rated");
        string Satisfaction = Regex.Replace(regexSatisfaction.ToString(), "<span class=\"ui-rating-star\"[\\s\\S]*?<span style=\"width:[\\s\\S]*?", string.Empty);
        Satisfaction = Regex.Replace(Satisfaction, "%;\">Rated", string.Empty);
        ItemCanvas.transform.Find("Item_" + SKU + "/ContentScrollRect/ContentLayoutGroup/Satisfaction").GetComponent<Text>().text = "<color=#03a9f4>" + Satisfaction + "%</color>" + " of them are satisfied with their purchase.";
        // Parse block that have options. (i.e. colors, sizes, etc.)
        Match regexPropertyList = Regex.Match(html, "<div id=\"j-product-info-sku\">[\\s\\S]*?<div class=\"buynow-custom\">");
        string PropertyListBlock = regexPropertyList.ToString();
        // Parse options one at a time.
        Regex OptionHeader = new Regex("<dl class=\"p-property-item\">[\\s\\S]*?<\\/dl>");
        MatchCollection OptionHtmls = OptionHeader.Matches(PropertyListBlock);
        int OptionNum = 0;
        NumOptions = 0;
        Option1Selected = false;
        Option2Selected = false;
        Option3Selected = false;
        GameObject.Find("LoadingCanvas/Status").GetComponent<Text>().text = "Loading Options...";
        // OptionNum numbers options from 1 for tagging. NumOptions keeps the total that decides
        // below whether a price can be shown yet.
        foreach (Match OptionMatch in OptionHtmls)
        {
            OptionNum += 1;
            NumOptions += 1;
            // Expand footer to fit options.
            GameObject.Find("Item_" + SKU + "/Footer").GetComponent<RectTransform>().sizeDelta = new Vector2(GameObject.Find("Item_" + SKU + "/Footer").GetComponent<RectTransform>().sizeDelta.x, GameObject.Find("Item_" + SKU + "/Footer").GetComponent<RectTransform>().sizeDelta.y + 61);
            // Shrinks content scrollrect to fit options.
            GameObject.Find("Item_" + SKU + "/ContentScrollRect").GetComponent<RectTransform>().offsetMin = new Vector2(GameObject.Find("Item_" + SKU + "/ContentScrollRect").GetComponent<RectTransform>().offsetMin.x, GameObject.Find("Item_" + SKU + "/ContentScrollRect").GetComponent<RectTransform>().offsetMin.y + 61);
            string OptionHtml = OptionMatch.ToString();
            // Parse option name.
            Match regexSkuPropertyName = Regex.Match(OptionHtml, "<dt class=\"p-item-title\">[\\s\\S]*?<\\/dt>");
            string SkuPropertyName = regexSkuPropertyName.ToString();
            SkuPropertyName = Regex.Replace(SkuPropertyName, "<dt class=\"p-item-title\">", string.Empty);
            SkuPropertyName = Regex.Replace(SkuPropertyName, ":<\\/dt>", string.Empty);
            GameObject OptionClone = Instantiate(OptionContainer); // Clone options.
            OptionClone.transform.SetParent(GameObject.Find("ItemCanvas/Item_" + SKU + "/Footer").transform, false);
            OptionClone.transform.SetAsLastSibling(); // Place in front the cloned option.
            OptionClone.transform.Find("OptionNameContainer/OptionNameText").GetComponent<Text>().text = SkuPropertyName; // Card title = Option name
            OptionClone.name = SkuPropertyName;
            // Parse block that have choices within an option. (i.e. red, blue, green, etc.)
            Regex ChoiceHeader = new Regex("<li[\\s\\S]*?</li>");
            MatchCollection ChoiceHtmls = ChoiceHeader.Matches(OptionHtml);
            foreach (Match ChoiceHtml in ChoiceHtmls)
            {
                string Choice = ChoiceHtml.ToString();
                Match regexPropertyValueId = Regex.Match(Choice, "data-sku-id=\"[\\s\\S]*?\"");
                string PropertyValueId = regexPropertyValueId.ToString();
                PropertyValueId = Regex.Replace(PropertyValueId, "data-sku-id=\"", string.Empty);
                PropertyValueId = Regex.Replace(PropertyValueId, "\"", string.Empty);
                // For an image choice, src is the thumbnail and bigpic the large image. When no
                // img tag matches, all three strings are empty. Example: src="a.jpg" title="Red"
                // bigpic="b.jpg" gives thumbnail a.jpg and large image b.jpg.
                Match regexImageTag = Regex.Match(Choice, "<img src=\"[\\s\\S]*?\"/>");
                string PropertyValueName = regexImageTag.ToString();
                string skuPropertyImageSummPath = regexImageTag.ToString();
                string skuPropertyImagePath = regexImageTag.ToString();
                if (regexImageTag.Success) // Parse image choice.
                {
                    PropertyValueName = PropertyValueId; // When no PropertyValueName detected, set equal to PropertyValueId
                    skuPropertyImageSummPath = Regex.Replace(skuPropertyImageSummPath, "<img src=\"", string.Empty);
                    skuPropertyImageSummPath = Regex.Replace(skuPropertyImageSummPath, "\" title=\"[\\s\\S]*?\" bigpic=\"[\\s\\S]*?\"/>", string.Empty);
                    skuPropertyImagePath = Regex.Replace(skuPropertyImagePath, "<img src=\"[\\s\\S]*?bigpic=\"", string.Empty);
                    skuPropertyImagePath = Regex.Replace(skuPropertyImagePath, "\"/>", string.Empty);
                }
                if (!regexImageTag.Success) // Not image, just text.
                {
                    // Text choices need a bare <li> opening tag, and the name is the span text.
                    // Example: <li><a href="#"><span>XL</span></a></li> gives XL.
                    Match regexSpan = Regex.Match(Choice, "<li>[\\s\\S]*?</li>");
                    PropertyValueName = regexSpan.ToString();
                    PropertyValueName = Regex.Replace(PropertyValueName, "<li>[\\s\\S]*?<span>", string.Empty);
                    PropertyValueName = Regex.Replace(PropertyValueName, "</span></a></li>", string.Empty);
                }
                // A JSON-style "skuColorValue":"#FF0000" inside the choice gives #FF0000. When
                // absent, the string stays empty.
                Match regexskuColorValue = Regex.Match(Choice, "\"skuColorValue\":\"[\\s\\S]*?\"");
                string skuColorValue = regexskuColorValue.ToString();
                if (regexskuColorValue.Success) // Parse color.
                {
                    skuColorValue = Regex.Replace(skuColorValue, "\"skuColorValue\":\"", string.Empty);
                    skuColorValue = Regex.Replace(skuColorValue, "\"", string.Empty);
                }
                // Card type is chosen in this order: an image thumbnail if one was parsed, then a
                // colour swatch, then a plain text label.
                if (skuPropertyImageSummPath != string.Empty)
                {
                    GameObject OptionChoiceImageClone = Instantiate(OptionChoiceImage);
                    OptionChoiceImageClone.transform.SetParent(GameObject.Find("Item_" + SKU + "/Footer/" + SkuPropertyName + "/OptionChoices/OptionChoicesScrollRect/OptionChoicesLayoutGroup").transform, false);
                    // WWW downloads the thumbnail, and the coroutine yields until it completes
                    // before the texture is assigned.
                    WWW MyOptionImage = new WWW(skuPropertyImageSummPath);
                    yield return MyOptionImage;
                    // Find returns the first object named "OptionChoiceImage(Clone)". Earlier
                    // clones are renamed below, so only the newest one still carries that name.
                    // The rename must stay before the next clone is made.
                    GameObject.Find("Item_" + SKU + "/Footer/" + SkuPropertyName + "/OptionChoices/OptionChoicesScrollRect/OptionChoicesLayoutGroup/OptionChoiceImage(Clone)").GetComponent<RawImage>().texture = MyOptionImage.texture;
                    MyOptionImage.Dispose();
                    OptionChoiceImageClone.transform.SetAsLastSibling();
                    OptionChoiceImageClone.name = PropertyValueName;
                    // Tags mark which option a card belongs to. Only options 1 to 3 are tagged,
                    // and any later option gets no tag.
                    if (OptionNum == 1) { OptionChoiceImageClone.tag = "Option1"; }
                    if (OptionNum == 2) { OptionChoiceImageClone.tag = "Option2"; }
                    if (OptionNum == 3) { OptionChoiceImageClone.tag = "Option3"; }
                    // The zoom action receives the large bigpic image, not the thumbnail shown on
                    // the card.
                    SetThumbZoomAction(SKU, SkuPropertyName, PropertyValueName, skuPropertyImagePath);
                }
                else if (skuColorValue != string.Empty)
                {
                    GameObject OptionChoiceTextClone = Instantiate(OptionChoiceText);
                    OptionChoiceTextClone.transform.SetParent(GameObject.Find("Item_" + SKU + "/Footer/" + SkuPropertyName + "/OptionChoices/OptionChoicesScrollRect/OptionChoicesLayoutGroup").transform, false);
                    Color newCol;
                    // The swatch colour is applied only when the value parses as an HTML colour.
                    // Otherwise the template's colour stays.
                    if (ColorUtility.TryParseHtmlString(skuColorValue, out newCol))
                    {
                        // As with image cards, the newest clone is found by its default "(Clone)"
                        // name, which works because earlier cards were renamed.
                        GameObject.Find("Item_" + SKU + "/Footer/" + SkuPropertyName + "/OptionChoices/OptionChoicesScrollRect/OptionChoicesLayoutGroup/OptionChoiceText(Clone)").GetComponent<Image>().color = newCol;
                    }
                    OptionChoiceTextClone.transform.SetAsLastSibling();
                    OptionChoiceTextClone.name = PropertyValueName;
                    if (OptionNum == 1) { OptionChoiceTextClone.tag = "Option1"; }
                    if (OptionNum == 2) { OptionChoiceTextClone.tag = "Option2"; }
                    if (OptionNum == 3) { OptionChoiceTextClone.tag = "Option3"; }
                }
                else
                {
                    GameObject OptionChoiceTextClone = Instantiate(OptionChoiceText);
                    OptionChoiceTextClone.transform.SetParent(GameObject.Find("Item_" + SKU + "/Footer/" + SkuPropertyName + "/OptionChoices/OptionChoicesScrollRect/OptionChoicesLayoutGroup").transform, false);
                    WWW MyOptionImage = new WWW(skuPropertyImageSummPath);
                    yield return MyOptionImage;
                    MyOptionImage.Dispose();
                    // The label is found through the default clone name. The rename just below
                    // must therefore follow it, so the next text card does not get this label.
                    GameObject.Find("Item_" + SKU + "/Footer/" + SkuPropertyName + "/OptionChoices/OptionChoicesScrollRect/OptionChoicesLayoutGroup/OptionChoiceText(Clone)/Text").GetComponent<Text>().text = PropertyValueName;
                    OptionChoiceTextClone.transform.SetAsLastSibling();
                    OptionChoiceTextClone.name = PropertyValueName;
                    if (OptionNum == 1) { OptionChoiceTextClone.tag = "Option1"; }
                    if (OptionNum == 2) { OptionChoiceTextClone.tag = "Option2"; }
                    if (OptionNum == 3) { OptionChoiceTextClone.tag = "Option3"; }
                }
                // Set event for choosing an option.
                SetChoiceAction(SKU, title, ImageURL, Shipping, SkuProducts, PropertyListBlock, OptionNum, SkuPropertyName, PropertyValueId, PropertyValueName, skuPropertyImageSummPath, skuColorValue);
            }
        }
        // QtyPrice is shown again and moved to the end of the footer, placing it after all option
        // cards.
        GameObject.Find("Item_" + SKU + "/Footer/QtyPrice").SetActive(true);
        GameObject.Find("Item_" + SKU + "/Footer/QtyPrice").transform.SetAsLastSibling();
        // Disable buttons until the buyers have selected all options available.
        GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Add To Cart").GetComponent<Button>().interactable = false;
        GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Add To Cart/Text").GetComponent<Text>().color = new Color32(66, 66, 66, 100);
        GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Qty/Dropdown").GetComponent<Dropdown>().interactable = false;
        GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/TextPrice").SetActive(false);
        GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/Shipping").SetActive(false);
        GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/TextSelectOptions").SetActive(true);
        // Only items with no options get a price here, because there is no choice to wait for.
        if (NumOptions == 0)
        {
            // Parse and compute item price with markup.
            Match regexPriceCalcPrice = Regex.Match(SkuProducts, "actSkuCalPrice\":\"[\\s\\S]*?\"");
            // Example: "actSkuCalPrice":"12.50" gives 12.50. The capital S keeps this pattern from
            // matching the plain skuCalPrice fallback.
            string PriceCalcPrice = regexPriceCalcPrice.ToString();
            PriceCalcPrice = Regex.Replace(PriceCalcPrice, "actSkuCalPrice\":\"", string.Empty);
            PriceCalcPrice = Regex.Replace(PriceCalcPrice, "\"", string.Empty);
            // The first price field is tried first, then the second. If neither is present the
            // string stays empty, and the price 0.
            if (PriceCalcPrice == string.Empty || PriceCalcPrice == null)
            {
                Match regexCalcPrice = Regex.Match(SkuProducts, "skuCalPrice\":\"[\\s\\S]*?\"");
                PriceCalcPrice = regexCalcPrice.ToString();
                PriceCalcPrice = Regex.Replace(PriceCalcPrice, "skuCalPrice\":\"", string.Empty);
                PriceCalcPrice = Regex.Replace(PriceCalcPrice, "\"", string.Empty);
            }
            // The page's prices are read with a dot whatever the device's culture. An empty or
            // malformed price leaves 0, as on the product list.
            float ZenrerelPrice;
            float.TryParse(PriceCalcPrice, NumberStyles.Float, CultureInfo.InvariantCulture, out ZenrerelPrice);
            // Worked example: 9.99 with a MarkupAmount of 1.15 gives 11.4885. Multiplying by 100
            // and rounding gives 1149, shown as $11.49. Mathf.Round sends exact halves to the even
            // integer.
            ZenrerelPrice *= MarkupAmount;
            ZenrerelPrice = Mathf.Round(ZenrerelPrice * 100.0f) / 100.0f;
            // Enable buttons on item without options.
            GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Add To Cart").GetComponent<Button>().interactable = true;
            GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Add To Cart/Text").GetComponent<Text>().color = new Color32(66, 66, 66, 255);
            GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Qty/Dropdown").GetComponent<Dropdown>().interactable = true;
            GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/TextPrice").SetActive(true);
            GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/Shipping").SetActive(true);
            GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/TextSelectOptions").SetActive(false);
            // The "f2" format with invariant culture always gives two decimals and a dot, for
            // example $15.00.
            GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/TextPrice").GetComponent<Text>().text = "$" + ZenrerelPrice.ToString("f2", CultureInfo.InvariantCulture); // Apply price.
            // Shipping is held as a string, and "0" selects the free-shipping label.
            if (Shipping == "0") // Set shipping status.
            {
                GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/Shipping").GetComponent<Text>().text = "Free Shipping";
            }
            else
            {
                GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/Shipping").GetComponent<Text>().text = "Plus $" + Shipping + " Shipping";
            }
            // Set item data.
            Option1 = string.Empty;
            Choice1 = string.Empty;
            Option2 = string.Empty;
            Choice2 = string.Empty;
            Option3 = string.Empty;
            Choice3 = string.Empty;
            // Set add to cart event.
            GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Add To Cart").GetComponent<Button>().onClick.RemoveAllListeners();
            // Option1 to Choice3 and Quantity are fields, so the listener reads their values when
            // clicked, not now. ZenrerelPrice is a local and is fixed at this value.
            GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Add To Cart").GetComponent<Button>().onClick.AddListener(() => StartCoroutine(AddToCart(SKU, title, ImageURL, ZenrerelPrice, Shipping, Option1, Choice1, Option2, Choice2, Option3, Choice3, Quantity)));
            // Set quantity event.
            GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Qty/Dropdown").GetComponent<Dropdown>().onValueChanged.RemoveAllListeners();
            GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Qty/Dropdown").GetComponent<Dropdown>().onValueChanged.AddListener((int value) => ChangeQuantity(SKU, title, ImageURL, ZenrerelPrice, Shipping, Option1, Choice1, Option2, Choice2, Option3, Choice3, Quantity));
        }
        // Parse product reviews (Overall rating, customer rating, reviews).
        GameObject.Find("LoadingCanvas/Status").GetComponent<Text>().text = "Loading Reviews...";
        // Rating and reviews load in their own coroutines, and this method does not wait for them.
        // Reviews start at page 1 for this SKU, stored on the fields before the call.
        StartCoroutine(GetAverageRating(SKU));
        ReviewPage = 1;
        ReviewSKU = SKU;
        StartCoroutine(GetReviews(ReviewSKU, ReviewPage));
        // The loading panel fades out while the frame rate stays raised each frame, as during the
        // fade-in.
        LoadingPanel = GameObject.Find("LoadingCanvas").GetComponent<Animation>();
        LoadingPanel.Play("FadeOut");
        while (LoadingPanel.IsPlaying("FadeOut"))
        {
            OptimizeFPSScript.IncreaseFPS();
            yield return null;
        }
        // The page counts as open and usable from here, before the gallery images below have
        // loaded.
        ItemPageActive = true;
        OptimizeFPSScript.DecreaseFPS(); // Adjust FPS back to normal.
        CurrentPage = "Item";
        Match regexImageBlock = Regex.Match(html, "window.runParams.imageBigViewURL[\\s\\S]*?window.runParams.mainBigPic");
        string ImageBlock = regexImageBlock.ToString();
        Regex ScrollImageHeader = new Regex("\"http[\\s\\S]*?\"");
        MatchCollection images = ScrollImageHeader.Matches(ImageBlock);
        // Parse and adds scroll images.
        int ScrollImageIndex = 1;
        foreach (Match image in images)
        {
            string ScrollImageURL = image.ToString();
            ScrollImageURL = Regex.Replace(ScrollImageURL, "\"", string.Empty);
            GameObject ScrollImageClone = Instantiate(ScrollImage);
            ScrollImageClone.transform.SetParent(GameObject.Find("Item_" + SKU + "/ContentScrollRect/ContentLayoutGroup/ImageScrollRect/ImagesLayoutGroup").transform, false);
            // Each clone gets a 1-based index name, so the Find after the download yield can
            // locate it. The index is also passed to its zoom action.
            ScrollImageClone.transform.name = "ScrollImage" + ScrollImageIndex;
            WWW MyScrollImage = new WWW(ScrollImageURL);
            // Images download one after another, so each appears in the gallery as soon as its own
            // download finishes.
            yield return MyScrollImage;
            GameObject.Find("Item_" + SKU + "/ContentScrollRect/ContentLayoutGroup/ImageScrollRect/ImagesLayoutGroup/ScrollImage" + ScrollImageIndex).GetComponent<RawImage>().texture = MyScrollImage.texture;
            MyScrollImage.Dispose();
            SetZoomImageButtonAction(SKU, ScrollImageURL, ScrollImageIndex);
            ScrollImageIndex += 1;
        }
    }
}
