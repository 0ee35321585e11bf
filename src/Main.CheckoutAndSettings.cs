/*
 * Runs the checkout flow and the main-menu settings toggles. ValidateCo reads the address form
 * into Login and saves it, checks the required fields and starts PayNow, which reads the card form
 * and asks UniStripeManager for a token. A token opens the discount wheel through
 * ShowDiscountWheel; once SpinWheel.AllDone is set, the wheel's ExtraDiscount is taken and
 * ShowShareDiscount follows. ChargeCardCo posts the token, the address and the discounted total to
 * the charge endpoint, then either empties the cart or returns to Checkout. The methods share
 * _token, TotalPrice, ExtraDiscount, CurrentPage and the SpinWheel flags, and each screen change
 * waits for its animation before it enables touches.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using System;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UniStripe;

public partial class Main : MonoBehaviour {

    /// <summary>
    /// Reads the address fields as typed, copies them into Login and saves them before any check,
    /// so an incomplete address is still stored. Only after that are blanks replaced with "---" and
    /// the required fields checked. If the check fails, Boop plays, the DoubleCheckAddress popup is
    /// shown and the coroutine ends there.
    /// </summary>
    IEnumerator ValidateCo(){
        string FirstName = GameObject.Find ("CheckoutCanvas/FormLayoutGroup/AddressContainer/FirstName/Text").GetComponent<Text>().text;
        string LastName = GameObject.Find ("CheckoutCanvas/FormLayoutGroup/AddressContainer/LastName/Text").GetComponent<Text>().text;
        string Address = GameObject.Find ("CheckoutCanvas/FormLayoutGroup/AddressContainer/Address/Text").GetComponent<Text>().text;
        string Address2 = GameObject.Find ("CheckoutCanvas/FormLayoutGroup/AddressContainer/Address2/Text").GetComponent<Text>().text;
        string City = GameObject.Find ("CheckoutCanvas/FormLayoutGroup/AddressContainer/City/Text").GetComponent<Text>().text;
        string ZipPostalCode = GameObject.Find ("CheckoutCanvas/FormLayoutGroup/AddressContainer/ZIPPostalCode/Text").GetComponent<Text>().text;
        // Phone is not read from the form; this literal is sent with every charge.
        string Phone = "555-555-5555";

        Login.FirstName = FirstName;
        Login.LastName = LastName;
        // Email, and CountryCode further down, are class fields and are not read from this form.
        Login.Email = Email;

        Login.Address1 = Address;
        Login.Address2 = Address2;
        Login.City = City;

        // Login stores the Country dropdown's index, while PayNow is passed the CountryCode field.
        Login.Country = GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/Country").GetComponent<Dropdown>().value;
        // When Province equals 1000, the province is taken from the free-text StateProvText field
        // and stored as both the ProvinceCode field and Login.ProvinceCode, with Login.Province
        // set to 1000. Otherwise Login gets the StateProv dropdown's index and the existing
        // ProvinceCode field.
        if(Province != 1000){
            Login.Province = GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().value;
            Login.ProvinceCode = ProvinceCode;
        }else{
            ProvinceCode = GameObject.Find ("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProvText/Text").GetComponent<Text>().text;
            Login.ProvinceCode = GameObject.Find ("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProvText/Text").GetComponent<Text>().text; 
            Login.Province = 1000;
        }

        Login.PostalCode = ZipPostalCode;
        LoginScript.SaveAddress();

        // SaveAddress has already run, so Login keeps the empty Address2 and ProvinceCode. The
        // "---" values go only to PayNow, and to the ProvinceCode class field, which keeps that
        // value afterwards.
        if(Address2 == string.Empty){ Address2 = "---"; }
        if(ProvinceCode == string.Empty){ ProvinceCode = "---"; }



        // Address2, the province and Email are not part of this check.
        if(FirstName != string.Empty && LastName != string.Empty && Address != string.Empty && City != string.Empty && ZipPostalCode != string.Empty){
            Audio.clip = Click;
            Audio.Play(); 
            StartCoroutine(PayNow(FirstName, LastName, Address, Address2, City, CountryCode, ProvinceCode, ZipPostalCode, Email, Phone));
        }else{
            Audio.clip = Boop;
            Audio.Play(); 
            GameObject.Find ("MessageCanvas/DoubleCheckAddress").GetComponent<Animation>().Play ("Popup");
            // Each animation wait in these files follows this pattern: it yields once per frame
            // and keeps the frame rate raised until the animation stops.
            while (GameObject.Find ("MessageCanvas/DoubleCheckAddress").GetComponent<Animation>().IsPlaying ("Popup")){ OptimizeFPSScript.IncreaseFPS();  yield return null; }
        }

        yield return null;
    }

    /// <summary>
    /// Starts card tokenization and returns after one frame; the result comes later through one of
    /// the two callbacks. Until a callback or the charge restores it, the Pay Now button ignores
    /// taps and shows its Eyes graphic in place of its label.
    /// </summary>
    IEnumerator PayNow(string FirstName, string LastName, string Address, string Address2, string City, string CountryCode, string ProvinceCode, string ZipPostalCode, string Email, string Phone){
        string CardNumber = GameObject.Find ("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/CardNumber/Text").GetComponent<Text>().text;
        // Dropdown indices start at 0, so month index 0 becomes month 1. The year index is an
        // offset from the current year: index 2 means two years from now.
        int CardExpMonth = GameObject.Find ("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/ExpirationContainer/ExpirationMonth").GetComponent<Dropdown>().value + 1;
        int CardExpYear = GameObject.Find ("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/ExpirationContainer/ExpirationYear").GetComponent<Dropdown>().value + DateTime.Now.Year;
        string CardCVC = GameObject.Find ("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/SecurityCodeContainer/SecurityCode/Text").GetComponent<Text>().text;

        Card card = new Card(CardNumber, CardExpMonth, CardExpYear, CardCVC);
        GameObject.Find("CheckoutCanvas/CheckoutFooter/Panel/PayNow").GetComponent<Image>().raycastTarget = false;
        GameObject.Find("CheckoutCanvas/CheckoutFooter/Panel/PayNow/Text").GetComponent<CanvasGroup>().alpha = 0f;
        GameObject.Find("CheckoutCanvas/CheckoutFooter/Panel/PayNow/Eyes").GetComponent<CanvasGroup>().alpha = 1f;
        // Clearing both keeps a token or error from an earlier attempt from being taken as this
        // attempt's result.
        _token = null;
        _error = null;
        // On success, the token is stored in _token for ChargeCardCo and the wheel opens with the
        // same address values. On failure, the button is re-enabled and UniStripe's error message
        // appears in the PaymentUnsuccessful popup.
        UniStripeManager.instance.CreateToken(card, token => {
            _token = token.tokenId;
            Debug.Log("[UniStripe] Got Token");
            ShowDiscountWheel(FirstName, LastName, Address, Address2, City, CountryCode, ProvinceCode, ZipPostalCode, Email, Phone);
        }, error => {
            Audio.clip = Boop;
            Audio.Play(); 
            _error = error;
            Debug.Log("[UniStripe] Encountered an error: " + _error.type);
            Debug.Log("[UniStripe] Error Message: " + _error.message);
            GameObject.Find("CheckoutCanvas/CheckoutFooter/Panel/PayNow").GetComponent<Image>().raycastTarget = true;
            GameObject.Find("CheckoutCanvas/CheckoutFooter/Panel/PayNow/Text").GetComponent<CanvasGroup>().alpha = 1f;
            GameObject.Find("CheckoutCanvas/CheckoutFooter/Panel/PayNow/Eyes").GetComponent<CanvasGroup>().alpha = 0f;
            GameObject.Find ("MessageCanvas/PaymentUnsuccessful/Text").GetComponent<Text>().text = _error.message;
            GameObject.Find ("MessageCanvas/PaymentUnsuccessful").GetComponent<Animation>().Play ("Popup");
        });

        yield return null;
    }

    /// <summary>
    /// ChargeCard only launches ChargeCardCo, which needs _token already set by the success
    /// callback in PayNow.
    /// </summary>
    private void ChargeCard(string FirstName, string LastName, string Address, string Address2, string City, string CountryCode, string ProvinceCode, string ZipPostalCode, string Email, string Phone){ StartCoroutine(ChargeCardCo(FirstName, LastName, Address, Address2, City, CountryCode, ProvinceCode, ZipPostalCode, Email, Phone)); }
    IEnumerator ChargeCardCo(string FirstName, string LastName, string Address, string Address2, string City, string CountryCode, string ProvinceCode, string ZipPostalCode, string Email, string Phone){
        // The discounted total is this charge's own, so a refused charge leaves TotalPrice whole for the next try.
        float ChargedPrice = TotalPrice - (TotalPrice * (ExtraDiscount /100));
        // Numbers are written in the invariant culture so the server always gets a dot as the
        // decimal separator; a ChargedPrice of 45.5 is sent as "45.50".
        WWWForm form = new WWWForm();

        form.AddField("stripeToken", _token);
        form.AddField("user_id", Login.UserID);
        form.AddField("first_name", FirstName);
        form.AddField("last_name", LastName);
        form.AddField("address1", Address);
        form.AddField("address2", Address2);
        form.AddField("city", City);
        form.AddField("state_prov", ProvinceCode);
        form.AddField("postal_code", ZipPostalCode);
        form.AddField("country", CountryCode);
        form.AddField("email", Email);
        form.AddField("phone", Phone);
        form.AddField("extra_discount", ExtraDiscount.ToString(CultureInfo.InvariantCulture));
        form.AddField("total", ChargedPrice.ToString("F2", CultureInfo.InvariantCulture));

        // The loading indicator on the wheel canvas is shown for the duration of the request and
        // hidden right after it, whatever the outcome.
        OptimizeFPSScript.IncreaseFPS();
        GameObject.Find("DiscountWheelCanvas/Loading").GetComponent<Image>().enabled = true; GameObject.Find("DiscountWheelCanvas/Loading").GetComponent<Animation>().enabled = true;
        byte[] rawData = form.data;
        string url = "https://www.storefront.example/mobile_app/stripe/charge.php";
        WWW www = new WWW(url, rawData);
        yield return www;
        GameObject.Find("DiscountWheelCanvas/Loading").GetComponent<Image>().enabled = false; GameObject.Find("DiscountWheelCanvas/Loading").GetComponent<Animation>().enabled = false;
        // Success depends only on whether the response body contains SUCCESS. Any other body takes
        // the failure branch and becomes the text of the failure popup.
        if (www.text.Contains ("SUCCESS")) {
            Audio.clip = Ding;
            Audio.Play(); 
            // Both price headers show the amount actually charged before the cart is cleared.
            GameObject.Find("CartCanvas/CheckoutHeader/Panel/Price").GetComponent<Text>().text = "$" + ChargedPrice.ToString("F2", CultureInfo.InvariantCulture) + " USD";
            GameObject.Find("CheckoutCanvas/CheckoutHeader/Panel/Price").GetComponent<Text>().text = "$" + ChargedPrice.ToString("F2", CultureInfo.InvariantCulture) + " USD";

            // Resetting the wheel flags makes the next ShowDiscountWheelCo wait for a new spin
            // rather than pass straight through its AllDone loop.
            SpinWheel.AllDone = false;SpinWheel.FastEnough = false;
            GameObject.Find("CartCanvas").GetComponent<CanvasGroup>().alpha = 0;
            GameObject.Find("CartCanvas").GetComponent<CanvasGroup>().blocksRaycasts = false;
            GameObject.Find("CheckoutCanvas/CheckoutFooter/Panel/PayNow").GetComponent<Image>().raycastTarget = true;
            GameObject.Find("CheckoutCanvas/CheckoutFooter/Panel/PayNow/Text").GetComponent<CanvasGroup>().alpha = 1f;
            GameObject.Find("CheckoutCanvas/CheckoutFooter/Panel/PayNow/Eyes").GetComponent<CanvasGroup>().alpha = 0f;
            GameObject.Find ("MessageCanvas/PaymentSuccessful").GetComponent<Animation>().Play ("Popup");
            while (GameObject.Find ("MessageCanvas/PaymentSuccessful").GetComponent<Animation>().IsPlaying ("Popup")){ OptimizeFPSScript.IncreaseFPS();  yield return null; }

            GameObject.Find("DiscountWheelCanvas").GetComponent<Animation>().Play("FadeOut");
            while (GameObject.Find("DiscountWheelCanvas").GetComponent<Animation>().IsPlaying("FadeOut")){ OptimizeFPSScript.IncreaseFPS();  yield return null; }
            // Returns the wheel text and the wheel to fixed starting positions and hides Swipe,
            // Paddle and Box, so the next ShowDiscountWheelCo begins from the same layout. The
            // failure branch performs the same reset.
            GameObject.Find("DiscountWheelCanvas/Text").GetComponent<RectTransform>().localPosition = new Vector2(0f, 66.3f);
            GameObject.Find("DiscountWheelCanvas/Wheel").GetComponent<RectTransform>().localPosition = new Vector2(0f, -516f);
            GameObject.Find("DiscountWheelCanvas/Swipe").GetComponent<CanvasGroup>().alpha = 0;
            GameObject.Find("DiscountWheelCanvas/Paddle/Paddle").GetComponent<CanvasGroup>().alpha = 0;
            GameObject.Find("DiscountWheelCanvas/Box").GetComponent<CanvasGroup>().alpha = 0;
            GameObject.Find("DiscountWheelCanvas/Box/Discount").GetComponent<Text>().text = string.Empty;
            DiscountWheelCanvas.SetActive(false);
            // Lowers the frame rate again once the wheel canvas is inactive.
            OptimizeFPSScript.DecreaseFPS(); 

            // HideCheckoutCo runs up to its first yield immediately and sets CurrentPage to Cart,
            // so the ProductList assignment below has to come after this call to be the page that
            // remains. All CartItem-tagged objects are then destroyed, and the count, total and
            // discount are reset.
            StartCoroutine("HideCheckoutCo");
            GameObject[] CartItems = GameObject.FindGameObjectsWithTag ("CartItem");
            foreach(GameObject CartItem in CartItems){ Destroy(CartItem); }
            CartNum = 0;
            GameObject.Find ("ProductListCanvas/Header/Cart/Text").GetComponent<Text>().text = CartNum.ToString();
            GameObject.Find ("ItemCanvas/Header/Cart/Text").GetComponent<Text>().text = CartNum.ToString();
            TotalPrice = 0; ExtraDiscount = 0;

            CurrentPage = "ProductList";
        } else {
            Audio.clip = Boop;
            Audio.Play(); 
            SpinWheel.AllDone = false;SpinWheel.FastEnough = false;
            GameObject.Find("CheckoutCanvas/CheckoutFooter/Panel/PayNow").GetComponent<Image>().raycastTarget = true;
            GameObject.Find("CheckoutCanvas/CheckoutFooter/Panel/PayNow/Text").GetComponent<CanvasGroup>().alpha = 1f;
            GameObject.Find("CheckoutCanvas/CheckoutFooter/Panel/PayNow/Eyes").GetComponent<CanvasGroup>().alpha = 0f;
            // The raw server response becomes the failure message. The cart and TotalPrice stay as
            // they were, so the user can pay again from Checkout.
            GameObject.Find ("MessageCanvas/PaymentUnsuccessful/Text").GetComponent<Text>().text = www.text;
            GameObject.Find ("MessageCanvas/PaymentUnsuccessful").GetComponent<Animation>().Play ("Popup");
            while (GameObject.Find ("MessageCanvas/PaymentUnsuccessful").GetComponent<Animation>().IsPlaying ("Popup")){ OptimizeFPSScript.IncreaseFPS();  yield return null; }
            GameObject.Find("DiscountWheelCanvas").GetComponent<Animation>().Play("FadeOut");
            while (GameObject.Find("DiscountWheelCanvas").GetComponent<Animation>().IsPlaying("FadeOut")){ OptimizeFPSScript.IncreaseFPS();  yield return null; }
            GameObject.Find("DiscountWheelCanvas/Text").GetComponent<RectTransform>().localPosition = new Vector2(0f, 66.3f);
            GameObject.Find("DiscountWheelCanvas/Wheel").GetComponent<RectTransform>().localPosition = new Vector2(0f, -516f);
            GameObject.Find("DiscountWheelCanvas/Swipe").GetComponent<CanvasGroup>().alpha = 0;
            GameObject.Find("DiscountWheelCanvas/Paddle/Paddle").GetComponent<CanvasGroup>().alpha = 0;
            GameObject.Find("DiscountWheelCanvas/Box").GetComponent<CanvasGroup>().alpha = 0;
            GameObject.Find("DiscountWheelCanvas/Box/Discount").GetComponent<Text>().text = string.Empty;
            DiscountWheelCanvas.SetActive(false);
            OptimizeFPSScript.DecreaseFPS(); 
            // ExtraDiscount is not cleared on this path; the next wheel spin overwrites it in
            // ShowDiscountWheelCo.
            CurrentPage = "Checkout";
        }
    }

    public void ShowCheckout(){StartCoroutine("ShowCheckoutCo");}
    /// <summary>
    /// Touches on the checkout form are enabled only after the fade-in has finished, so the form
    /// cannot be tapped mid-fade.
    /// </summary>
    IEnumerator ShowCheckoutCo(){
        Audio.clip = Click;
        Audio.Play(); 
        CurrentPage = "Checkout";
        GameObject.Find("CheckoutCanvas").GetComponent<Animation>().Play("FadeIn");
        while (GameObject.Find("CheckoutCanvas").GetComponent<Animation>().IsPlaying("FadeIn")){ OptimizeFPSScript.IncreaseFPS();  yield return null; }
        GameObject.Find("CheckoutCanvas").GetComponent<CanvasGroup>().blocksRaycasts = true;
    }

    public void HideCheckout(){StartCoroutine("HideCheckoutCo");}
    /// <summary>
    /// Blocks touches only once the fade-out has finished, then clears the card number, expiry and
    /// security code. The address fields stay filled; they were already saved through Login.
    /// </summary>
    IEnumerator HideCheckoutCo(){
        Audio.clip = Close;
        Audio.Play(); 
        CurrentPage = "Cart";
        GameObject.Find("CheckoutCanvas").GetComponent<Animation>().Play("FadeOut");
        while (GameObject.Find("CheckoutCanvas").GetComponent<Animation>().IsPlaying("FadeOut")){ OptimizeFPSScript.IncreaseFPS();  yield return null; }
        GameObject.Find("CheckoutCanvas").GetComponent<CanvasGroup>().blocksRaycasts = false;
        GameObject.Find("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/CardNumber").GetComponent<InputField>().text = string.Empty;
        GameObject.Find("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/ExpirationContainer/ExpirationMonth").GetComponent<Dropdown>().value = 0;
        GameObject.Find("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/ExpirationContainer/ExpirationYear").GetComponent<Dropdown>().value = 0;
        GameObject.Find("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/SecurityCodeContainer/SecurityCode").GetComponent<InputField>().text = string.Empty;
    }

    /// <summary>
    /// Reads the number typed so far and builds a Card only to learn its brand. After GetCardBrand,
    /// the static Card.MyCardBrand is matched against six names, and any other value removes the
    /// card image.
    /// </summary>
    public void CardBrand(){
        string CardNumber = GameObject.Find("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/CardNumber").GetComponent<InputField>().text;
        Card card = new Card(CardNumber, 1, 2017, "123");
        card.GetCardBrand();
        if(Card.MyCardBrand == "Visa"){ GameObject.Find("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/CardNumber/CardImage").GetComponent<Image>().sprite = CardVisa; }
        else if(Card.MyCardBrand == "MasterCard"){ GameObject.Find("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/CardNumber/CardImage").GetComponent<Image>().sprite = CardMastercard; }
        else if(Card.MyCardBrand == "Amex"){ GameObject.Find("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/CardNumber/CardImage").GetComponent<Image>().sprite = CardAmex; }
        else if(Card.MyCardBrand == "Discover"){ GameObject.Find("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/CardNumber/CardImage").GetComponent<Image>().sprite = CardDiscover; }
        else if(Card.MyCardBrand == "JCB"){ GameObject.Find("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/CardNumber/CardImage").GetComponent<Image>().sprite = CardJCB; }
        else if(Card.MyCardBrand == "Diners"){ GameObject.Find("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/CardNumber/CardImage").GetComponent<Image>().sprite = CardDiners; }
        else{ GameObject.Find("CheckoutCanvas/FormLayoutGroup/CreditCardContainer/CardNumber/CardImage").GetComponent<Image>().sprite = null; }
    }

    private void ShowDiscountWheel(string FirstName, string LastName, string Address, string Address2, string City, string CountryCode, string ProvinceCode, string ZipPostalCode, string Email, string Phone){ StartCoroutine(ShowDiscountWheelCo(FirstName, LastName, Address, Address2, City, CountryCode, ProvinceCode, ZipPostalCode, Email, Phone)); }
    /// <summary>
    /// The paddle's AudioSource is muted when Sounds is off, since ToggleSounds only switches
    /// AudioSources on this object. After the fade-in and the wheel's ShowWheel animation, the
    /// coroutine waits frame by frame until SpinWheel.AllDone is set, so the flow continues only
    /// after the spin has finished.
    /// </summary>
    public IEnumerator ShowDiscountWheelCo(string FirstName, string LastName, string Address, string Address2, string City, string CountryCode, string ProvinceCode, string ZipPostalCode, string Email, string Phone){
        DiscountWheelCanvas.SetActive(true);
        if(!Sounds){
            GameObject.Find("DiscountWheelCanvas/Paddle/Paddle").GetComponent<AudioSource>().mute = true;
        }else{
            GameObject.Find("DiscountWheelCanvas/Paddle/Paddle").GetComponent<AudioSource>().mute = false;
        }
        GameObject.Find("DiscountWheelCanvas").GetComponent<Animation>().Play("FadeIn");
        while (GameObject.Find("DiscountWheelCanvas").GetComponent<Animation>().IsPlaying("FadeIn")){ OptimizeFPSScript.IncreaseFPS();  yield return null; }
        GameObject.Find("DiscountWheelCanvas/Swipe").GetComponent<Animation>().Play("FadeIn");
        GameObject.Find("DiscountWheelCanvas/Paddle/Paddle").GetComponent<Animation>().Play("FadeIn");
        GameObject.Find("DiscountWheelCanvas/Text").GetComponent<Animation>().Play("ShowWheelText");
        GameObject.Find("DiscountWheelCanvas/Wheel").GetComponent<Animation>().Play("ShowWheel");
        while (GameObject.Find("DiscountWheelCanvas/Wheel").GetComponent<Animation>().IsPlaying("ShowWheel")){ OptimizeFPSScript.IncreaseFPS();  yield return null; }
        while (!SpinWheel.AllDone){ OptimizeFPSScript.IncreaseFPS();  yield return null; }
        // This check repeats the loop's exit condition. ExtraDiscount is copied from
        // SpinWheelScript and used as a percentage: the box shows TotalPrice times ExtraDiscount
        // divided by 100, to two decimals, with a dollar sign.
        if(SpinWheel.AllDone){
            ExtraDiscount = SpinWheelScript.ExtraDiscount;
            GameObject.Find("DiscountWheelCanvas/Box/Discount").GetComponent<Text>().text = "$" + (TotalPrice * (ExtraDiscount /100)).ToString("F2", CultureInfo.InvariantCulture);
            ShowShareDiscount(FirstName, LastName, Address, Address2, City, CountryCode, ProvinceCode, ZipPostalCode, Email, Phone);
        }
    }

    public void ShowOrderHistory(){StartCoroutine("ShowOrderHistoryCo");}
    /// <summary>
    /// With no orders, the Click that just started is replaced by Boop, the NoOrdersFound popup
    /// plays, and the coroutine ends without opening the page. Otherwise, if InitialFilters is
    /// false, the filters panel is hidden and cannot be touched while history is open;
    /// HideOrderHistoryCo restores it. Here touches are enabled before the fade-in, unlike in
    /// ShowCheckoutCo.
    /// </summary>
    IEnumerator ShowOrderHistoryCo(){
        Audio.clip = Click;
        Audio.Play(); 

        if(OrderNum <= 0){
            Audio.clip = Boop;
            Audio.Play(); 
            GameObject.Find ("MessageCanvas/NoOrdersFound").GetComponent<Animation>().Play ("Popup");
            while (GameObject.Find ("MessageCanvas/NoOrdersFound").GetComponent<Animation>().IsPlaying ("Popup")){ OptimizeFPSScript.IncreaseFPS();  yield return null; }
            yield break;
        }else{
            if(!InitialFilters){
                GameObject.Find("ProductListCanvas/FiltersContainer").GetComponent<CanvasGroup>().alpha = 0;
                GameObject.Find("ProductListCanvas/FiltersContainer").GetComponent<CanvasGroup>().blocksRaycasts = false;
            }
            GameObject.Find("OrderHistoryCanvas").GetComponent<CanvasGroup>().blocksRaycasts = true;
            GameObject.Find("OrderHistoryCanvas").GetComponent<Animation>().Play("FadeIn");
            while (GameObject.Find("OrderHistoryCanvas").GetComponent<Animation>().IsPlaying("FadeIn")){ OptimizeFPSScript.IncreaseFPS();  yield return null; }
            CurrentPage = "OrderHistory";
        }

        yield return null;
    }

    public void HideOrderHistory(){StartCoroutine("HideOrderHistoryCo");}
    /// <summary>
    /// CurrentPage becomes ProductList at once, and touches are turned off before the fade-out so
    /// nothing in the history can be tapped while it disappears.
    /// </summary>
    IEnumerator HideOrderHistoryCo(){
        Audio.clip = Close;
        Audio.Play(); 
        CurrentPage = "ProductList";
        GameObject.Find("OrderHistoryCanvas").GetComponent<CanvasGroup>().blocksRaycasts = false;
        GameObject.Find("OrderHistoryCanvas").GetComponent<Animation>().Play("FadeOut");
        while (GameObject.Find("OrderHistoryCanvas").GetComponent<Animation>().IsPlaying("FadeOut")){ OptimizeFPSScript.IncreaseFPS();  yield return null; }
        if(!InitialFilters){
            GameObject.Find("ProductListCanvas/FiltersContainer").GetComponent<CanvasGroup>().alpha = 1;
            GameObject.Find("ProductListCanvas/FiltersContainer").GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        yield return null;
    }

    IEnumerator ShareItem(string SKU, string ImageURL, string Title){
        Audio.clip = Click;
        Audio.Play(); 

        // Every match of this pattern is removed from the image URL before it is passed, along
        // with SKU and Title, to UniShareScript.
        ImageURL = Regex.Replace(ImageURL, "_220x220.jpg", string.Empty);
        UniShareScript.TakeScreenshotAndShare(SKU, ImageURL, Title);
        yield return null;
    }

    public IEnumerator HideWheelText(){
        GameObject.Find("DiscountWheelCanvas/Text").GetComponent<Animation>().Play("HideWheelText");
        while (GameObject.Find("DiscountWheelCanvas/Text").GetComponent<Animation>().IsPlaying("HideWheelText")){ OptimizeFPSScript.IncreaseFPS();  yield return null; }
        yield return null;
    }

    /// <summary>
    /// Cycles through three levels. From 0, it shows Low and caps OptimizeFPS.MaxFPS at 30. From 1,
    /// it shows High and sets the master texture limit to 2, a quarter of full texture size, while
    /// the 30 cap stays. From any other level it returns to Off: MaxFPS -1, texture limit 1 (half
    /// size) and native resolution in full screen. The Med image is only ever disabled.
    /// </summary>
    public void ToggleBatterySaver(){
        if(BatterySaverLevel == 0){
            GameObject.Find("MainMenuCanvas/Main/BatterySaver/Off").GetComponent<Image>().enabled = false;
            GameObject.Find("MainMenuCanvas/Main/BatterySaver/Low").GetComponent<Image>().enabled = true;
            GameObject.Find("MainMenuCanvas/Main/BatterySaver/Med").GetComponent<Image>().enabled = false;
            GameObject.Find("MainMenuCanvas/Main/BatterySaver/High").GetComponent<Image>().enabled = false;
            OptimizeFPS.MaxFPS = 30;
            BatterySaverLevel = 1;
        } else if(BatterySaverLevel == 1){
            GameObject.Find("MainMenuCanvas/Main/BatterySaver/Off").GetComponent<Image>().enabled = false;
            GameObject.Find("MainMenuCanvas/Main/BatterySaver/Low").GetComponent<Image>().enabled = false;
            GameObject.Find("MainMenuCanvas/Main/BatterySaver/Med").GetComponent<Image>().enabled = false;
            GameObject.Find("MainMenuCanvas/Main/BatterySaver/High").GetComponent<Image>().enabled = true;
            QualitySettings.masterTextureLimit = 2;
            BatterySaverLevel = 2;
        } else {
            GameObject.Find("MainMenuCanvas/Main/BatterySaver/Off").GetComponent<Image>().enabled = true;
            GameObject.Find("MainMenuCanvas/Main/BatterySaver/Low").GetComponent<Image>().enabled = false;
            GameObject.Find("MainMenuCanvas/Main/BatterySaver/Med").GetComponent<Image>().enabled = false;
            GameObject.Find("MainMenuCanvas/Main/BatterySaver/High").GetComponent<Image>().enabled = false;
            OptimizeFPS.MaxFPS = -1;
            QualitySettings.masterTextureLimit = 1;
            Screen.SetResolution(NativeScreenWidth, NativeScreenHeight, true);
            BatterySaverLevel = 0;
        }
    }

    /// <summary>
    /// Enables or disables every AudioSource on this GameObject and keeps Sounds and the ToggleOn
    /// image in step with them. ShowDiscountWheelCo reads Sounds to mute the paddle's AudioSource,
    /// which sits on another object.
    /// </summary>
    public void ToggleSounds(){
        AudioSource[] AudioSources = GetComponents<AudioSource> ();
        if(!Sounds){
            foreach(AudioSource Source in AudioSources){ Source.enabled = true; }
            GameObject.Find("MainMenuCanvas/Main/Sounds/ToggleOn").GetComponent<Image>().enabled = true;
            Sounds = true;
        } else {
            foreach(AudioSource Source in AudioSources){ Source.enabled = false; }
            GameObject.Find("MainMenuCanvas/Main/Sounds/ToggleOn").GetComponent<Image>().enabled = false;
            Sounds = false;
        }
    }

    public void AudioClick(){
        Audio.clip = Click;
        Audio.Play(); 
    }

    /// <summary>
    /// ShareDiscountCompleted is cleared before ShowShareDiscountCo starts, so a value left over
    /// from an earlier checkout does not count for this one.
    /// </summary>
    public void ShowShareDiscount(string FirstName, string LastName, string Address, string Address2, string City, string CountryCode, string ProvinceCode, string ZipPostalCode, string Email, string Phone){ ShareDiscountCompleted = false; StartCoroutine(ShowShareDiscountCo(FirstName, LastName, Address, Address2, City, CountryCode, ProvinceCode, ZipPostalCode, Email, Phone)); }
}
