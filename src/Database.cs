/*
 * Sends the app's wishlist, cart, order-history and system-status requests to the store server as
 * Unity coroutines, and leaves each reply in a public field for other scripts to poll. Each
 * coroutine raises its busy flag, posts a WWWForm (the status check sends a plain GET instead),
 * yields until the request ends, prints any error, stores the reply text and disposes the request
 * before lowering the flag. A caller starts one with StartCoroutine and waits for its flag to go
 * false before reading the matching response field. The wishlist and cart write calls share
 * CoroutineRunning, while the cart fetch, order history and status check each have their own flag.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class Database : MonoBehaviour
{
    //------------------------------ CONNECTING TO SERVER -----------------------------------

    public Main MainScript;
    /// <summary>
    /// Holds the latest reply from WishlistAdd, WishlistGet or CartGet. Whichever of them finishes
    /// last overwrites it, so read it before starting another of those calls.
    /// </summary>
    public string JSONResponse;
    public string OrdersJSONResponse;
    public string SystemResponse;
    /// <summary>
    /// Busy flag shared by all wishlist calls and by the cart add, delete and update calls, so it
    /// cannot show which of them is still in flight.
    /// </summary>
    public bool CoroutineRunning;
    public bool CartCoroutineRunning;
    public bool GetSystemStatusRunning;
    public bool OrderHistoryCoroutineRunning;

    void Start()
    {
    }

    //------------------------------ GENERAL COROUTINES -----------------------------------

    public IEnumerator WishlistAdd(string SKU, string ImageURL)
    {
        CoroutineRunning = true;

        string URL = "https://www.storefront.example/mobile_app/wishlist.php?action=add";

            WWWForm form = new WWWForm();
            form.AddField("user_id", Login.UserID);
            form.AddField("sku", SKU);
            form.AddField("image_url", ImageURL);

        WWW Website = new WWW(URL, form);

		// Resumes on a later frame once the request has completed or failed.
		yield return Website;
        if (!string.IsNullOrEmpty(Website.error)) {
			print(Website.error);
		}

        CoroutineRunning = false;
        // Unlike the other write calls, this one keeps the reply text in JSONResponse, and does so
        // even when the request reported an error.
        JSONResponse = Website.text;
        // The text is read before Dispose, because the request's data should not be used after it
        // has been disposed.
        Website.Dispose();
	}

    public IEnumerator WishlistDelete(string SKU)
    {
        CoroutineRunning = true;

        string URL = "https://www.storefront.example/mobile_app/wishlist.php?action=delete";

            WWWForm form = new WWWForm();
            form.AddField("user_id", Login.UserID);
            form.AddField("sku", SKU);

        WWW Website = new WWW(URL, form);

		yield return Website;
        if (!string.IsNullOrEmpty(Website.error)) {
			print(Website.error);
		}
        Website.Dispose();

        CoroutineRunning = false;
	}

    public IEnumerator WishlistGet()
    {
        CoroutineRunning = true;

        string URL = "https://www.storefront.example/mobile_app/wishlist.php?action=get";

            WWWForm form = new WWWForm();
            form.AddField("user_id", Login.UserID);

        WWW Website = new WWW(URL, form);

		yield return Website;
        if (!string.IsNullOrEmpty(Website.error)) {
			print(Website.error);
            // An empty string marks a failed fetch, so a caller can tell it apart from a real
            // reply.
            JSONResponse = string.Empty;
		}
        else
        {
            JSONResponse = Website.text;
        }
        Website.Dispose();

        CoroutineRunning = false;
	}

    public IEnumerator CartAdd(string SKU, string title, string ImageURL, float ZenrerelPrice, string Shipping, string Option1, string Choice1, string Option2, string Choice2, string Option3, string Choice3, int Quantity)
    {
        CoroutineRunning = true;

        string URL = "https://www.storefront.example/mobile_app/cart.php?action=add";

            WWWForm form = new WWWForm();
            form.AddField("user_id", Login.UserID);
            form.AddField("sku", SKU);
            form.AddField("title", title);
            form.AddField("image", ImageURL);
            // Invariant culture keeps a dot as the decimal separator, so 12.5 is sent as "12.5"
            // even on a device whose locale would write "12,5".
            form.AddField("price", ZenrerelPrice.ToString(CultureInfo.InvariantCulture));
            form.AddField("shipping", Shipping);
            form.AddField("option1", Option1);
            form.AddField("choice1", Choice1);
            form.AddField("option2", Option2);
            form.AddField("choice2", Choice2);
            form.AddField("option3", Option3);
            form.AddField("choice3", Choice3);
            // Uses the integer overload of AddField, which sends the number as text.
            form.AddField("quantity", Quantity);

        WWW Website = new WWW(URL, form);

        yield return Website;
        if (!string.IsNullOrEmpty(Website.error)) {
            print(Website.error);
        }
        Website.Dispose();

        CoroutineRunning = false;
    }

    public IEnumerator CartDelete(string SKU)
    {
        CoroutineRunning = true;

        string URL = "https://www.storefront.example/mobile_app/cart.php?action=delete";

            WWWForm form = new WWWForm();
            form.AddField("user_id", Login.UserID);
            form.AddField("sku", SKU);

        WWW Website = new WWW(URL, form);

        yield return Website;
        if (!string.IsNullOrEmpty(Website.error)) {
            print(Website.error);
        }
        Website.Dispose();

        CoroutineRunning = false;
    }

    public IEnumerator CartUpdate(string SKU, float ZenrerelPrice, string Shipping, int Quantity)
    {
        CoroutineRunning = true;

        string URL = "https://www.storefront.example/mobile_app/cart.php?action=update";

            WWWForm form = new WWWForm();
            form.AddField("user_id", Login.UserID);
            form.AddField("sku", SKU);
            form.AddField("price", ZenrerelPrice.ToString(CultureInfo.InvariantCulture));
            form.AddField("shipping", Shipping);
            form.AddField("quantity", Quantity);

        WWW Website = new WWW(URL, form);

        yield return Website;
        if (!string.IsNullOrEmpty(Website.error)) {
            print(Website.error);
        }
        Website.Dispose();

        CoroutineRunning = false;
    }

    public IEnumerator CartGet()
    {
        // Has its own flag, so a caller can wait for the cart fetch alone while a cart write still
        // holds CoroutineRunning raised.
        CartCoroutineRunning = true;

        string URL = "https://www.storefront.example/mobile_app/cart.php?action=get";

        WWWForm form = new WWWForm();
            form.AddField("user_id", Login.UserID);

        WWW Website = new WWW(URL, form);

        yield return Website;
        if (!string.IsNullOrEmpty(Website.error)) {
            print(Website.error);
            JSONResponse = string.Empty;
        }
        else
        {
            JSONResponse = Website.text;
        }
        Website.Dispose();

        CartCoroutineRunning = false;
    }

    public IEnumerator OrderHistoryGet()
    {
        OrderHistoryCoroutineRunning = true;

        string URL = "https://www.storefront.example/mobile_app/orders.php?action=get";

        WWWForm form = new WWWForm();
            form.AddField("user_id", Login.UserID);

        WWW OrdersWebsite = new WWW(URL, form);

        yield return OrdersWebsite;
        if (!string.IsNullOrEmpty(OrdersWebsite.error)) {
            print(OrdersWebsite.error);
            // Order history writes to its own field, so it cannot overwrite a wishlist or cart
            // reply held in JSONResponse.
            OrdersJSONResponse = string.Empty;
        }

        else
        {
            OrdersJSONResponse = OrdersWebsite.text;
        }
        OrdersWebsite.Dispose();

        OrderHistoryCoroutineRunning = false;
    }

    public IEnumerator GetSystemStatus()
    {
        GetSystemStatusRunning = true;

        string URL = "https://www.storefront.example/mobile_app/system.php?action=get_status";

        // No form is passed, so this is a plain GET and sends no user id.
        WWW Website = new WWW(URL);

        yield return Website;
        if (!string.IsNullOrEmpty(Website.error)) {
            print(Website.error);
            SystemResponse = string.Empty;
        }
        else
        {
            SystemResponse = Website.text;
        }
        Website.Dispose();

        GetSystemStatusRunning = false;
    }
}
