/*
 * Part of the Main component: it reads product ratings and reviews out of downloaded page text
 * with regular expressions and builds UI rows from them, and it handles the product-list filters,
 * the sort dropdowns and the menu, wishlist, cart and photo-zoom overlays. Update is the hub.
 * Escape acts as a back button chosen by the CurrentPage string, and scrolling near the bottom
 * asks for the next page of products or reviews. The loaded flags stop a second request while one
 * is running. Every filter change calls ResetProducts and then GetProducts from page one. The
 * overlays share one blur panel, whose click listener each opener replaces with its own close
 * action.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Globalization;

public partial class Main : MonoBehaviour {


    /// <summary>
    /// Downloads the evaluation page for SKU and extracts three values: the rating before " out of
    /// 5", the width percentage of the star span, and the count after "Based on ". Each value is
    /// found by a match, and then the fixed prefix and suffix are stripped with Regex.Replace. A
    /// failed match turns into an empty string, which is harmless because nothing is used unless
    /// all three matched.
    /// </summary>
    IEnumerator GetAverageRating(string SKU) {
        string url = "http://m.aliexpress.com/getSiteProductEvaluation.htm?productId=" + SKU;
        WWW Website = new WWW(url);
        yield return Website;
        string html = Website.text;

        // The lazy [\s\S]*? stops at the first "out of 5</span>" after the opening tag, so only
        // the text between the two is kept.
        Match regexAvgRating = Regex.Match(html, "<span>[\\s\\S]*?out of 5<\\/span>");
        string AvgRating = Regex.Replace(regexAvgRating.ToString(), "<span>", string.Empty);
        AvgRating = Regex.Replace(AvgRating, " out of 5<\\/span>", string.Empty);

        Match regexAvgRatingPercent = Regex.Match(html, "<span style=\"width:[\\s\\S]*?%;\"><\\/span>");
        string AvgRatingPercent = Regex.Replace(regexAvgRatingPercent.ToString(), "<span style=\"width:", string.Empty);
        AvgRatingPercent = Regex.Replace(AvgRatingPercent, "%;\"><\\/span>", string.Empty);

        Match regexNumRatings = Regex.Match(html, "Based on [\\s\\S]*? rating");
        string NumRatings = Regex.Replace(regexNumRatings.ToString(), "Based on ", string.Empty);
        NumRatings = Regex.Replace(NumRatings, " rating", string.Empty);

        // The widget is built only when all three pieces were found; otherwise the item page gets
        // no average-rating row.
        if (regexAvgRating.Success && regexAvgRatingPercent.Success && regexNumRatings.Success) {
            GameObject AverageRatingClone = Instantiate(AverageRatingContainer);
            AverageRatingClone.transform.SetParent(GameObject.Find("ContentLayoutGroup").transform, false);
            // Index 4 puts the row in the fifth slot of the content layout group, among the item
            // page's other rows.
            AverageRatingClone.transform.SetSiblingIndex(4);
            // The invariant culture makes '.' the decimal point on every device. For example, a
            // width of 92.4 gives 0.924 * 160 = 147.84 px of the 160 px star bar.
            float percent = (float.Parse(AvgRatingPercent, CultureInfo.InvariantCulture) / 100f) * 160f;
            // Looked up by the "(Clone)" name that Instantiate gave the row above.
            GameObject.Find("AverageRatingContainer(Clone)/StarContainer/StarMask/DarkBlue").GetComponent<RectTransform>().sizeDelta = new Vector2(percent, 50f);
            GameObject.Find("AverageRatingContainer(Clone)/RatingText").GetComponent<Text>().text = AvgRating + " out of 5 (Based on " + NumRatings + " reviews)";
        }
    }

    /// <summary>
    /// Appends one page of reviews for SKU. ReviewsLoaded is false while this runs and true again
    /// at the end, and Update waits for that before it asks for the next page.
    /// </summary>
    IEnumerator GetReviews(string SKU, int ReviewPage) {
        ReviewsLoaded = false;
        string url = "http://m.aliexpress.com/evaluation/ajax/getProductEvaluationDetail.htm?productId=" + SKU + "&page=" + ReviewPage;
        WWW Website = new WWW(url);
        yield return Website;
        string html = Website.text;

        // Each match is one review record, from {"gmtValid" up to the first "} after it. The four
        // fields are then read from inside that record only.
        Regex r = new Regex("{\"gmtValid\"[\\s\\S]*?\"}");
        foreach (Match m in r.Matches(html)) {
            Match regexDate = Regex.Match(m.ToString(), "\"gmtValid\":\"[\\s\\S]*?\"");
            string Date = Regex.Replace(regexDate.ToString(), "\"gmtValid\":\"", string.Empty);
            Date = Regex.Replace(Date, "\"", string.Empty);

            Match regexName = Regex.Match(m.ToString(), "\"buyerName\":\"[\\s\\S]*?\"");
            string Name = Regex.Replace(regexName.ToString(), "\"buyerName\":\"", string.Empty);
            Name = Regex.Replace(Name, "\"", string.Empty);

            Match regexRating = Regex.Match(m.ToString(), "\"buyerEval\":\"[\\s\\S]*?\"");
            string Rating = Regex.Replace(regexRating.ToString(), "\"buyerEval\":\"", string.Empty);
            Rating = Regex.Replace(Rating, "\"", string.Empty);

            Match regexReview = Regex.Match(m.ToString(), "\"buyerFeedback\":\"[\\s\\S]*?\"");
            string Review = Regex.Replace(regexReview.ToString(), "\"buyerFeedback\":\"", string.Empty);
            Review = Regex.Replace(Review, "\"", string.Empty);
            // The pattern \\\\n matches a literal backslash followed by n, as escaped in the
            // response text, and turns it into a real newline. \r also becomes a newline, so
            // "\r\n" yields two line breaks, and \t is dropped.
            Review = Regex.Replace(Review, "\\\\n", "\n");
            Review = Regex.Replace(Review, "\\\\r", "\n");
            Review = Regex.Replace(Review, "\\\\t", string.Empty);


            GameObject RatingClone = Instantiate(RatingContainer);
            RatingClone.transform.SetParent(GameObject.Find("ContentLayoutGroup").transform, false);
            RatingClone.transform.SetAsLastSibling();
            // The clone is named date plus buyer name so the GameObject.Find paths below can reach
            // its children. Two reviews with the same date and name share a name, and Find returns
            // only one of them.
            RatingClone.name = Date + Name;
            GameObject.Find(Date + Name + "/Review/").GetComponent<Text>().text = Review;
            GameObject.Find(Date + Name + "/NameDate/Name").GetComponent<Text>().text = Name;
            GameObject.Find(Date + Name + "/NameDate/Date").GetComponent<Text>().text = Date;
            // buyerEval is read as a whole number out of 100. For example, 80 gives 0.8 * 80 = 64
            // px of an 80 px star bar. If the field is empty or not numeric, int.Parse throws, the
            // coroutine ends there, and ReviewsLoaded stays false.
            float percent = (int.Parse(Rating) / 100f) * 80f;
            GameObject.Find(Date + Name + "/StarContainer/StarMask/DarkBlue").GetComponent<RectTransform>().sizeDelta = new Vector2(percent, 20f);
        }
        ReviewsLoaded = true;
    }

    /// <summary>
    /// Runs every frame: first Escape navigation, then the two scroll-triggered loaders.
    /// </summary>
    private void Update() {
        // Escape closes whatever CurrentPage names. On the product list it quits the application,
        // and on "Loading" it hides the loading canvas and backs out of the item page.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (CurrentPage == "Item") {
                StartCoroutine(CloseItemPage());
            }
            else if (CurrentPage == "Cart") {
                HideCart();
            }
            else if (CurrentPage == "OrderHistory") {
                HideOrderHistory();
            }
            else if (CurrentPage == "Menu") {
                CloseMenu();
            }
            else if (CurrentPage == "Wishlist") {
                ToggleWishlist();
            }
            else if (CurrentPage == "ZoomImage") {
                ZoomImageClose();
            }
            else if (CurrentPage == "Checkout") {
                HideCheckout();
            }
            else if (CurrentPage == "Loading") {
                GameObject.Find("LoadingCanvas").GetComponent<CanvasGroup>().alpha = 0f;
                StartCoroutine(CloseItemPage());
            }
            else if (CurrentPage == "ProductList") {
                Application.Quit();
            }
        }

        // Infinite scroll for the product list. The normalized position is 1 at the top and 0 at
        // the bottom, and the threshold is 1/(page*3). For example, on page 1 loading starts at or
        // below 0.333 and page becomes 2; the next threshold is 1/6 ≈ 0.167. The threshold
        // tightens as the content grows.
        if (MainLayoutGroupActive) {
            float scrollPos = ProductListCanvasScrollRect.verticalNormalizedPosition;
            float Pos = (1f / (page * 3));
            // ProductsLoaded must be true, so reaching the threshold again while a load is in
            // flight does not start a second request.
            if (scrollPos <= Pos && ProductsLoaded) {
                page++;
                StartCoroutine(GetProducts(CurrentKeyword));
            }
        }

        // The same scheme for reviews, using ReviewPage and ReviewsLoaded. ContentScrollRect is
        // looked up by name every frame while the item page is active.
        if (ItemPageActive) {
            float scrollPos = GameObject.Find("ContentScrollRect").GetComponent<ScrollRect>().verticalNormalizedPosition;
            float Pos = (1f / (ReviewPage * 3));
            if (scrollPos <= Pos && ReviewsLoaded) {
                ReviewPage++;
                StartCoroutine(GetReviews(ReviewSKU, ReviewPage));
            }
        }
    }

    /// <summary>
    /// Toggles FreeShipping between "f" and empty. There are two copies of the checkmark, one in
    /// the scrolling content and one in the fixed filter panel. Turning the filter on shows only
    /// the scrolling copy, and both copies are hidden when it is off. The product list is then
    /// reset and reloaded from page one.
    /// </summary>
    public void ChangeFreeShipping() {
        Audio.clip = Click;
        Audio.Play();
        if (FreeShipping != "f") {
            FreeShipping = "f";
            GameObject.Find("ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/FreeShip/Box/Checkmark").GetComponent<Image>().enabled = true;
            GameObject.Find("ProductListCanvas/FiltersContainer/Panel/FreeShip/Box/Checkmark").GetComponent<Image>().enabled = false;
        }
        else {
            FreeShipping = string.Empty;
            GameObject.Find("ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/FreeShip/Box/Checkmark").GetComponent<Image>().enabled = false;
            GameObject.Find("ProductListCanvas/FiltersContainer/Panel/FreeShip/Box/Checkmark").GetComponent<Image>().enabled = false;
        }

        ResetProducts();
        StartCoroutine(GetProducts(CurrentKeyword));
    }

    /// <summary>
    /// Toggles OnSale between "true" and empty, with the same two-checkmark handling and reload as
    /// ChangeFreeShipping.
    /// </summary>
    public void ChangeOnSale() {
        Audio.clip = Click;
        Audio.Play();
        if (OnSale != "true") {
            OnSale = "true";
            GameObject.Find("ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/OnSale/Box/Checkmark").GetComponent<Image>().enabled = true;
            GameObject.Find("ProductListCanvas/FiltersContainer/Panel/OnSale/Box/Checkmark").GetComponent<Image>().enabled = false;
        }
        else {
            OnSale = string.Empty;
            GameObject.Find("ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/OnSale/Box/Checkmark").GetComponent<Image>().enabled = false;
            GameObject.Find("ProductListCanvas/FiltersContainer/Panel/OnSale/Box/Checkmark").GetComponent<Image>().enabled = false;
        }

        ResetProducts();
        StartCoroutine(GetProducts(CurrentKeyword));
    }

    /// <summary>
    /// Sets Sort and reloads the list. On the first call, while InitialFilters is false, it
    /// collapses the fixed panel's dropdown and then sets InitialFilters. Every later call
    /// collapses the scrolling panel's dropdown instead. An unrecognised SortType is still stored
    /// but leaves both labels unchanged.
    /// </summary>
    public void ChangeSort(string SortType) {
        Audio.clip = Click;
        Audio.Play();

        if (!InitialFilters) {
            InitialFilters = true;
            // Puts the list straight back at y 150 and hides its mask without playing the close
            // animation.
            GameObject.Find("ProductListCanvas/FiltersContainer/Panel/Sort/ListMask/List").transform.localPosition = new Vector2(GameObject.Find("ProductListCanvas/FiltersContainer/Panel/Sort/ListMask/List").transform.localPosition.x, 150f);
            GameObject.Find("ProductListCanvas/FiltersContainer/Panel/Sort/ListMask").SetActive(false);
            Sort1IsOpen = false;
        }
        else {
            InitialFilters = true;
            GameObject.Find("ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/Sort/ListMask/List").transform.localPosition = new Vector2(GameObject.Find("ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/Sort/ListMask/List").transform.localPosition.x, 150f);
            GameObject.Find("ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/Sort/ListMask").SetActive(false);
            Sort2IsOpen = false;
        }
        // Both label copies below are updated so the fixed panel and the scrolling panel show the
        // same choice.
        Sort = SortType;
        if (SortType == "default") {
            GameObject.Find("ProductListCanvas/FiltersContainer/Panel/Sort/Text").GetComponent<Text>().text = "Best Match";
            GameObject.Find("ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/Sort/Text").GetComponent<Text>().text = "Best Match";
        }
        if (SortType == "price_asc") {
            GameObject.Find("ProductListCanvas/FiltersContainer/Panel/Sort/Text").GetComponent<Text>().text = "Price (Up)";
            GameObject.Find("ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/Sort/Text").GetComponent<Text>().text = "Price (Up)";
        }
        if (SortType == "price_desc") {
            GameObject.Find("ProductListCanvas/FiltersContainer/Panel/Sort/Text").GetComponent<Text>().text = "Price (Down)";
            GameObject.Find("ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/Sort/Text").GetComponent<Text>().text = "Price (Down)";
        }
        if (SortType == "total_tranpro_desc") {
            GameObject.Find("ProductListCanvas/FiltersContainer/Panel/Sort/Text").GetComponent<Text>().text = "Popularity";
            GameObject.Find("ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/Sort/Text").GetComponent<Text>().text = "Popularity";
        }
        if (SortType == "total_weight_score_desc") {
            GameObject.Find("ProductListCanvas/FiltersContainer/Panel/Sort/Text").GetComponent<Text>().text = "Seller Rating";
            GameObject.Find("ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/Sort/Text").GetComponent<Text>().text = "Seller Rating";
        }
        ResetProducts();
        StartCoroutine(GetProducts(CurrentKeyword));
    }

    /// <summary>
    /// Started by name so it runs as a coroutine on this component.
    /// </summary>
    public void OpenSort() {
        StartCoroutine("OpenSortCo");
    }
    IEnumerator OpenSortCo() {
        Audio.clip = Click;
        Audio.Play();
        // Sort1IsOpen changes only after the animation finishes. A second click during the
        // animation still sees the old state and plays the same animation again.
        if (!Sort1IsOpen) {
            GameObject.Find("ProductListCanvas/FiltersContainer/Panel/Sort/ListMask").SetActive(true);
            DropDownAnim.Play("DropDownOpen");
            // Each frame while the clip plays, IncreaseFPS is called and one frame is yielded; the
            // same loop is used by every overlay animation below.
            while (DropDownAnim.IsPlaying("DropDownOpen")) {
                OptimizeFPSScript.IncreaseFPS();
                yield return null;
            }
            Sort1IsOpen = true;
        }
        else {
            DropDownAnim.Play("DropDownClose");
            while (DropDownAnim.IsPlaying("DropDownClose")) {
                OptimizeFPSScript.IncreaseFPS();
                yield return null;
            }
            // The mask is deactivated only after the close clip ends, so the list stays visible
            // while it slides shut.
            GameObject.Find("ProductListCanvas/FiltersContainer/Panel/Sort/ListMask").SetActive(false);
            Sort1IsOpen = false;
        }
    }

    /// <summary>
    /// Mirrors OpenSort for the dropdown inside the scrolling content, using DropDown2Anim and
    /// Sort2IsOpen.
    /// </summary>
    public void OpenSort2() {
        StartCoroutine("OpenSort2Co");
    }
    IEnumerator OpenSort2Co() {
        Audio.clip = Click;
        Audio.Play();
        if (!Sort2IsOpen) {
            GameObject.Find("ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/Sort/ListMask").SetActive(true);
            DropDown2Anim.Play("DropDownOpen");
            while (DropDown2Anim.IsPlaying("DropDownOpen")) {
                OptimizeFPSScript.IncreaseFPS();
                yield return null;
            }
            Sort2IsOpen = true;
        }
        else {
            DropDown2Anim.Play("DropDownClose");
            while (DropDown2Anim.IsPlaying("DropDownClose")) {
                OptimizeFPSScript.IncreaseFPS();
                yield return null;
            }
            GameObject.Find("ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/Sort/ListMask").SetActive(false);
            Sort2IsOpen = false;
        }
    }

    public void OpenMenu() {
        StartCoroutine("OpenMenuCo");
    }
    /// <summary>
    /// Opens the main menu. Turning off the product list's GraphicRaycaster keeps taps from
    /// reaching the list behind the menu, and the menu canvas is made visible and clickable before
    /// the slide-in plays.
    /// </summary>
    IEnumerator OpenMenuCo() {
        Audio.clip = Click;
        Audio.Play();
        CurrentPage = "Menu";
        GameObject.Find("ProductListCanvas").GetComponent<GraphicRaycaster>().enabled = false;
        MainMenuCanvas.GetComponent<CanvasGroup>().alpha = 1f;
        MainMenuCanvas.GetComponent<CanvasGroup>().blocksRaycasts = true;
        Camera.main.GetComponent<BlurBehind>().enabled = true;
        GameObject.Find("Blur/Panel").GetComponent<RawImage>().enabled = true;
        GameObject.Find("MainMenuCanvas/Main").GetComponent<Animation>().Play("OpenMenu");
        while (GameObject.Find("MainMenuCanvas/Main").GetComponent<Animation>().IsPlaying("OpenMenu")) {
            OptimizeFPSScript.IncreaseFPS();
            yield return null;
        }
        // The blur panel is shared by the menu, the wishlist and the zoom view, so its old
        // listener is removed and one that closes the menu is bound. This happens only after the
        // animation, so a tap during the animation runs whatever was bound before.
        GameObject.Find("Blur/Panel").GetComponent<Button>().onClick.RemoveAllListeners();
        GameObject.Find("Blur/Panel").GetComponent<Button>().onClick.AddListener(delegate {
            BlurButtonPress("MainMenu");
        });
    }

    public void CloseMenu() {
        StartCoroutine("CloseMenuCo");
    }
    /// <summary>
    /// Closes in the reverse order of OpenMenuCo. CurrentPage and the blur panel image change at
    /// once. The camera blur, the canvas visibility and the list raycaster wait until the close
    /// clip has finished.
    /// </summary>
    IEnumerator CloseMenuCo() {
        Audio.clip = Close;
        Audio.Play();
        CurrentPage = "ProductList";
        GameObject.Find("Blur/Panel").GetComponent<RawImage>().enabled = false;
        Animation MenuAnimation = GameObject.Find("MainMenuCanvas/Main").GetComponent<Animation>();
        MenuAnimation.Play("CloseMenu");
        while (MenuAnimation.IsPlaying("CloseMenu")) {
            OptimizeFPSScript.IncreaseFPS();
            yield return null;
        }
        Camera.main.GetComponent<BlurBehind>().enabled = false;
        MainMenuCanvas.GetComponent<CanvasGroup>().alpha = 0f;
        MainMenuCanvas.GetComponent<CanvasGroup>().blocksRaycasts = false;
        GameObject.Find("ProductListCanvas").GetComponent<GraphicRaycaster>().enabled = true;
    }

    /// <summary>
    /// Category must name a direct child of MainMenuCanvas, because it is used as a path segment.
    /// </summary>
    public void OpenSubmenu(string Category) {
        StartCoroutine(OpenSubMenuCo(Category));
    }
    IEnumerator OpenSubMenuCo(string Category) {
        Audio.clip = Click;
        Audio.Play();
        GameObject.Find("MainMenuCanvas/" + Category).GetComponent<Animation>().Play("OpenMenu");
        while (GameObject.Find("MainMenuCanvas/" + Category).GetComponent<Animation>().IsPlaying("OpenMenu")) {
            OptimizeFPSScript.IncreaseFPS();
            yield return null;
        }
        // SubMenuIsOpen becomes true only once the slide-in has finished.
        SubMenuIsOpen = true;
    }

    public void CloseSubmenu(string Category) {
        StartCoroutine(CloseSubMenuCo(Category));
    }
    IEnumerator CloseSubMenuCo(string Category) {
        Audio.clip = Close;
        Audio.Play();
        GameObject.Find("MainMenuCanvas/" + Category).GetComponent<Animation>().Play("CloseMenu");
        while (GameObject.Find("MainMenuCanvas/" + Category).GetComponent<Animation>().IsPlaying("CloseMenu")) {
            OptimizeFPSScript.IncreaseFPS();
            yield return null;
        }
        SubMenuIsOpen = false;
    }

    /// <summary>
    /// Chooses open or close from WishlistIsOpen, which the coroutines set only after their
    /// animations finish.
    /// </summary>
    public void ToggleWishlist() {
        Audio.clip = Click;
        Audio.Play();
        if (!WishlistIsOpen) {
            StartCoroutine("OpenWishlistCo");
        }
        else {
            StartCoroutine("CloseWishlistCo");
        }
    }
    IEnumerator OpenWishlistCo() {
        // An empty wishlist shows the "empty" popup instead. The Boop clip replaces the click set
        // in ToggleWishlist, and CurrentPage is left unchanged.
        if (WishNum <= 0) {
            Audio.clip = Boop;
            Audio.Play();
            GameObject.Find("MessageCanvas/WishlistEmpty").GetComponent<Animation>().Play("Popup");
            while (GameObject.Find("MessageCanvas/WishlistEmpty").GetComponent<Animation>().IsPlaying("Popup")) {
                OptimizeFPSScript.IncreaseFPS();
                yield return null;
            }
            yield break;
        }
        CurrentPage = "Wishlist";
        GameObject.Find("ProductListCanvas").GetComponent<GraphicRaycaster>().enabled = false;
        GameObject.Find("WishlistCanvas").GetComponent<CanvasGroup>().alpha = 1f;
        GameObject.Find("WishlistCanvas").GetComponent<CanvasGroup>().blocksRaycasts = true;
        Camera.main.GetComponent<BlurBehind>().enabled = true;
        GameObject.Find("Blur/Panel").GetComponent<RawImage>().enabled = true;
        GameObject.Find("WishlistCanvas/WishlistScrollrect").GetComponent<Animation>().Play("OpenWishlist");
        while (GameObject.Find("WishlistCanvas/WishlistScrollrect").GetComponent<Animation>().IsPlaying("OpenWishlist")) {
            OptimizeFPSScript.IncreaseFPS();
            yield return null;
        }
        // The flag is set before the blur listener is bound, so a tap on the blur panel goes
        // through ToggleWishlist and closes the wishlist.
        WishlistIsOpen = true;
        GameObject.Find("Blur/Panel").GetComponent<Button>().onClick.RemoveAllListeners();
        GameObject.Find("Blur/Panel").GetComponent<Button>().onClick.AddListener(delegate {
            BlurButtonPress("Wishlist");
        });
    }

    /// <summary>
    /// Resets CurrentPage and hides the blur image at once, then waits for the close clip before
    /// hiding the canvas, turning off the camera blur and giving input back to the product list.
    /// </summary>
    IEnumerator CloseWishlistCo() {
        Audio.clip = Close;
        Audio.Play();
        CurrentPage = "ProductList";
        GameObject.Find("Blur/Panel").GetComponent<RawImage>().enabled = false;
        Animation WishlistAnimation = GameObject.Find("WishlistCanvas/WishlistScrollrect").GetComponent<Animation>();
        WishlistAnimation.Play("CloseWishlist");
        while (WishlistAnimation.IsPlaying("CloseWishlist")) {
            OptimizeFPSScript.IncreaseFPS();
            yield return null;
        }
        WishlistIsOpen = false;
        GameObject.Find("WishlistCanvas").GetComponent<CanvasGroup>().alpha = 0f;
        GameObject.Find("WishlistCanvas").GetComponent<CanvasGroup>().blocksRaycasts = false;
        Camera.main.GetComponent<BlurBehind>().enabled = false;
        GameObject.Find("ProductListCanvas").GetComponent<GraphicRaycaster>().enabled = true;
    }

    public void ShowCart() {
        StartCoroutine("ShowCartCo");
    }
    /// <summary>
    /// Shows the cart, or the "empty" popup when CartNum is zero or less. UpdateCartTotal runs
    /// before the fade so the totals are already filled in. The canvas blocks raycasts from the
    /// start of the fade.
    /// </summary>
    IEnumerator ShowCartCo() {
        Audio.clip = Click;
        Audio.Play();
        if (CartNum <= 0) {
            Audio.clip = Boop;
            Audio.Play();
            GameObject.Find("MessageCanvas/CartEmpty").GetComponent<Animation>().Play("Popup");
            while (GameObject.Find("MessageCanvas/CartEmpty").GetComponent<Animation>().IsPlaying("Popup")) {
                OptimizeFPSScript.IncreaseFPS();
                yield return null;
            }
            yield break;
        }
        UpdateCartTotal();
        CartCanvas.GetComponent<CanvasGroup>().blocksRaycasts = true;
        GameObject.Find("CartCanvas").GetComponent<Animation>().Play("FadeIn");
        while (GameObject.Find("CartCanvas").GetComponent<Animation>().IsPlaying("FadeIn")) {
            OptimizeFPSScript.IncreaseFPS();
            yield return null;
        }
        // Clearing ItemPageActive stops the review scroll loader in Update. CurrentPage becomes
        // "Cart" only after the fade, so Escape during the fade still acts on the previous page.
        ItemPageActive = false;
        CurrentPage = "Cart";

        yield return null;
    }

    public void HideCart() {
        StartCoroutine("CoHideCart");
    }
    /// <summary>
    /// If InitialFilters is still false, meaning no sort has been chosen yet, the fixed filter
    /// panel fades back in before the cart fades out. The filter panel takes input again in either
    /// case.
    /// </summary>
    IEnumerator CoHideCart() {
        Audio.clip = Close;
        Audio.Play();
        CurrentPage = "ProductList";
        if (!InitialFilters) {
            GameObject.Find("ProductListCanvas/FiltersContainer").GetComponent<Animation>().Play("FadeIn");
            while (GameObject.Find("ProductListCanvas/FiltersContainer").GetComponent<Animation>().IsPlaying("FadeIn")) {
                OptimizeFPSScript.IncreaseFPS();
                yield return null;
            }
        }
        GameObject.Find("ProductListCanvas/FiltersContainer").GetComponent<CanvasGroup>().blocksRaycasts = true;
        GameObject.Find("CartCanvas").GetComponent<Animation>().Play("FadeOut");
        while (GameObject.Find("CartCanvas").GetComponent<Animation>().IsPlaying("FadeOut")) {
            OptimizeFPSScript.IncreaseFPS();
            yield return null;
        }
        CartCanvas.GetComponent<CanvasGroup>().blocksRaycasts = false;
        CartIsOpen = false;

        yield return null;
    }

    /// <summary>
    /// A category choice clears the search box and CurrentKeyword so the new list is not narrowed
    /// by an earlier search. Both the submenu and the main menu start closing without being waited
    /// on, and the list is then reset and reloaded.
    /// </summary>
    public void ChooseCategory(string CatID, string MenuName) {
        Audio.clip = Click;
        Audio.Play();
        GameObject.Find("ProductListCanvas/Header/TextBox/InputField").GetComponent<InputField>().text = string.Empty;
        CurrentKeyword = string.Empty;
        CategoryID = CatID;
        GameObject.Find("Blur/Panel").GetComponent<RawImage>().enabled = false;
        GameObject.Find("MainMenuCanvas/" + MenuName).GetComponent<Animation>().Play("CloseMenu");
        GameObject.Find("MainMenuCanvas/Main").GetComponent<Animation>().Play("CloseMenu");
        GameObject.Find("ProductListCanvas").GetComponent<GraphicRaycaster>().enabled = true;
        ResetProducts();
        StartCoroutine(GetProducts(CurrentKeyword));
    }

    /// <summary>
    /// Returns the product list to its first-page state. With page back at 1 the scroll threshold
    /// in Update returns to 1/3. Every object tagged "Item" and the current pool are destroyed, the
    /// panel goes back to the top at a height of 160, and a new pool is created.
    /// </summary>
    private void ResetProducts() {
        page = 1;
        AllItems = GameObject.FindGameObjectsWithTag("Item");
        for (int i = 0; i < AllItems.Length; i++) {
            Destroy(AllItems[i]);
        }
        // Destroy takes effect at the end of the frame, so until then the old pool and the new one
        // both exist under the name "InactivePool(Clone)".
        Destroy(GameObject.Find("InactivePool(Clone)"));
        ItemPosY = -173;
        ProductListPanel.transform.localPosition = new Vector2(ProductListPanel.transform.localPosition.x, 0f);
        ProductListPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(ProductListPanel.GetComponent<RectTransform>().sizeDelta.x, 160f);
        Instantiate(InactivePool);
    }

    /// <summary>
    /// Runs whatever close action the blur panel is currently bound to. Any other MenuType does
    /// nothing.
    /// </summary>
    public void BlurButtonPress(string MenuType) {
        if (MenuType == "Wishlist") {
            ToggleWishlist();
        }
        if (MenuType == "MainMenu") {
            CloseMenu();
        }
        if (MenuType == "ZoomImage") {
            ZoomImageClose();
        }
    }

    /// <summary>
    /// Opens the zoom overlay and loads ImageURL into it. CurrentPage and ZoomedImageURL are set
    /// first, and the blur panel is rebound before the fade, so a tap or Escape during the fade
    /// already closes the zoom.
    /// </summary>
    IEnumerator ZoomImage(string SKU, string ImageURL, int ScrollImageIndex) {
        Audio.clip = Click;
        Audio.Play();
        CurrentPage = "ZoomImage";
        ZoomedImageURL = ImageURL;
        GameObject.Find("Blur/Panel").GetComponent<Button>().onClick.RemoveAllListeners();
        GameObject.Find("Blur/Panel").GetComponent<Button>().onClick.AddListener(delegate {
            BlurButtonPress("ZoomImage");
        });
        Camera.main.GetComponent<BlurBehind>().enabled = true;
        GameObject.Find("Blur/Panel").GetComponent<RawImage>().enabled = true;
        GameObject.Find("PhotoZoom").GetComponent<Animation>().Play("FadeIn");
        while (GameObject.Find("PhotoZoom").GetComponent<Animation>().IsPlaying("FadeIn")) {
            OptimizeFPSScript.IncreaseFPS();
            yield return null;
        }
        // The overlay starts taking input only after its fade-in, and only then does the full
        // image download begin.
        GameObject.Find("PhotoZoom").GetComponent<CanvasGroup>().blocksRaycasts = true;
        WWW MyZoomImage = new WWW(ImageURL);
        yield return MyZoomImage;

        // As in ZoomThumbImage: only the open zoom's own picture, when it downloaded.
        if (CurrentPage == "ZoomImage" && ZoomedImageURL == ImageURL && string.IsNullOrEmpty(MyZoomImage.error)) {
            GameObject.Find("PhotoZoom/Background/Outline/ImageMask/Photo").GetComponent<RawImage>().texture = MyZoomImage.texture;
        }
        // The request is disposed whether or not its texture was applied.
        MyZoomImage.Dispose();
        yield return null;
    }

    /// <summary>
    /// Called from Escape in Update and from the blur panel listener bound in ZoomImage.
    /// </summary>
    public void ZoomImageClose() {
        StartCoroutine("ZoomImageCloseCo");
    }
}
