/*
 * Restores a signed-in user's saved profile from a JSON file and, on login, fills the app's
 * screens from three server responses. ProcessLogin starts ProcessLoginCo, which loads the profile
 * through LoadUserInfo and hides the splash and login canvases. It then runs the wishlist, cart
 * and order-history requests on DatabaseScript one after another, waiting on each one's running
 * flag before pulling fields out of its JSON text with regular expressions. Each record becomes a
 * prefab clone named by its SKU, shows a downloaded image and is wired to actions on MainScript.
 * Last, the checkout form is prefilled from the static profile fields, which SaveAddress writes
 * back to the same file.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

/// <summary>
/// On-disk form of the profile, turned to and from JSON by JsonUtility, which needs the
/// Serializable attribute and public fields. Each field mirrors one static field on Login.
/// </summary>
[System.Serializable]
class PlayerData
{
	public string StoredUserID;
	public string StoredFirstName;
	public string StoredLastName;
	public string StoredEmail;
	public string StoredAddress1;
	public string StoredAddress2;
	public string StoredCity;
	public int StoredCountry;
	public int StoredProvince;
	public string StoredProvinceCode;
	public string StoredPostalCode;
}

public class Login : MonoBehaviour 
{
	/// <summary>
	/// Profile fields are static, so every Login instance and any other script share one copy.
	/// LoadUserInfo and SaveAddress move them to and from the file, and ProcessLoginCo reads them
	/// to fill the checkout form.
	/// </summary>
	public static string UserID;
	public static string FirstName;
	public static string LastName;
	public static string Email;
	public static string Address1;
	public static string Address2;
	public static string City;
	/// <summary>
	/// Country and Province hold dropdown indexes, not names. Province is also compared against
	/// 1000 to choose between the dropdown and the free-text field.
	/// </summary>
	public static int Country;
	public static int Province;
	public static string ProvinceCode;
	public static string PostalCode;

	public Main MainScript;
	public OptimizeFPS OptimizeFPSScript;
	public Database DatabaseScript;
	public GameObject WishlistPrefab;
	public GameObject CartPrefab;
	public GameObject OrderHistoryPrefab;

	/// <summary>
	/// Set false and then true by LoadUserInfo. ProcessLoginCo waits on it before touching the UI.
	/// </summary>
	bool UserInfoLoaded;

	/// <summary>
	/// Empty; nothing runs until ProcessLogin is called.
	/// </summary>
	void Start () 
	{
		
	}

	/// <summary>
	/// Entry point for a login. It needs UserID to be set already, because LoadUserInfo matches the
	/// saved file against it.
	/// </summary>
	public void ProcessLogin()
	{
		StartCoroutine(ProcessLoginCo());
	}

	IEnumerator ProcessLoginCo()
	{
		LoadUserInfo();

		// LoadUserInfo runs synchronously and sets the flag before it returns, so this loop
		// normally ends without yielding.
		while(UserInfoLoaded == false)
		{
			yield return null;
		}

		// The canvases are hidden by zero alpha and disabled raycasts rather than deactivated, so
		// they stop drawing and stop taking clicks.
		GameObject.Find("SplashCanvas").GetComponent<CanvasGroup>().alpha = 0;
		GameObject.Find("SplashCanvas").GetComponent<CanvasGroup>().blocksRaycasts = false;

		GameObject.Find("LoginCanvas").GetComponent<CanvasGroup>().alpha = 0;
		GameObject.Find("LoginCanvas").GetComponent<CanvasGroup>().blocksRaycasts = false;

		StartCoroutine(DatabaseScript.WishlistGet());

		// Waits frame by frame until DatabaseScript clears its flag, so that JSONResponse holds
		// the wishlist reply before it is scraped.
		while(DatabaseScript.CoroutineRunning == true)
		{
			yield return null;
		}

		// Each match runs from a "sku":" key lazily to the first quote followed by a closing
		// brace, so one match covers one record from its sku field to its end. Keys that come
		// before sku in a record are not part of the match.
		Regex r = new Regex("\"sku\":\"[\\s\\S]*?\"}");
		MatchCollection matches = r.Matches(DatabaseScript.JSONResponse);
		Main.WishNum = 0;

		foreach(Match match in matches)
		{
			// Each field is pulled out in three steps: match key and value, strip the key prefix,
			// strip the remaining quote. For example "sku":"A1" becomes A1" and then A1. A missing
			// key gives an empty match and so an empty string.
			Match regexSKU = Regex.Match(match.ToString(), "\"sku\":\"[\\s\\S]*?\"");
			string SKU = Regex.Replace(regexSKU.ToString(), @"""sku"":""", string.Empty);
			SKU = Regex.Replace(SKU, "\"", string.Empty);

			Match regexImageURL = Regex.Match(match.ToString(), "\"image\":\"[\\s\\S]*?\"");
			string ImageURL = Regex.Replace(regexImageURL.ToString(), @"""image"":""", string.Empty);
			ImageURL = Regex.Replace(ImageURL, "\"", string.Empty);

			// The coroutine pauses until the image download finishes, so items load one at a time,
			// in the order of the response.
			WWW MyImage = new WWW(ImageURL);
			yield return MyImage;

			GameObject WishlistPrefabClone = Instantiate(WishlistPrefab, WishlistPrefab.transform.position, Quaternion.identity);
			WishlistPrefabClone.transform.SetParent(GameObject.Find("WishlistContentHolder").transform, false);
			// The clone is named by its SKU so that the path lookups below can reach it. SKUs must
			// be unique within the holder for a lookup to land on this clone and not an earlier
			// one.
			WishlistPrefabClone.name = SKU;

			// The texture is taken before Dispose on the next line.
			GameObject.Find("WishlistContentHolder/" + SKU + "/ProductImage/Button").GetComponent<RawImage>().texture = MyImage.texture;
			MyImage.Dispose();

			MainScript.SetWishlistAction(SKU, ImageURL);
			MainScript.SetWishlistDeleteAction(SKU);

			Main.WishNum += 1;
		}

		// Main.WishNum was reset to zero before the loop and counts one per record, so the three
		// labels show this response's item count.
		GameObject.Find("ProductListCanvas/Header/Heart/Text").GetComponent<Text>().text = Main.WishNum.ToString();
		GameObject.Find("ItemCanvas/Header/Heart/Text").GetComponent<Text>().text = Main.WishNum.ToString() ;
		GameObject.Find("WishlistCanvas/WishlistScrollrect/NumItemsBack/Text").GetComponent<Text>().text = Main.WishNum.ToString() + " items";

		// The cart reply arrives in the same JSONResponse field as the wishlist reply, so the
		// wishlist had to be parsed fully before this request starts.
		StartCoroutine(DatabaseScript.CartGet());

		while(DatabaseScript.CartCoroutineRunning == true)
		{
			yield return null;
		}

		r = new Regex("\"sku\":\"[\\s\\S]*?\"}");
		matches = r.Matches(DatabaseScript.JSONResponse);
		Main.CartNum = 0;

		foreach(Match match in matches)
		{
			Match regexSKU = Regex.Match(match.ToString(), "\"sku\":\"[\\s\\S]*?\"");
			string SKU = Regex.Replace(regexSKU.ToString(), @"""sku"":""", string.Empty);
			SKU = Regex.Replace(SKU, "\"", string.Empty);

			Match regexImageURL = Regex.Match(match.ToString(), "\"image\":\"[\\s\\S]*?\"");
			string ImageURL = Regex.Replace(regexImageURL.ToString(), @"""image"":""", string.Empty);
			ImageURL = Regex.Replace(ImageURL, "\"", string.Empty);

			Match regexTitle = Regex.Match(match.ToString(), "\"description\":\"[\\s\\S]*?\"");
			string Title = Regex.Replace(regexTitle.ToString(), @"""description"":""", string.Empty);
			Title = Regex.Replace(Title, "\"", string.Empty);

			Match regexOption1 = Regex.Match(match.ToString(), "\"option1\":\"[\\s\\S]*?\"");
			string Option1 = Regex.Replace(regexOption1.ToString(), @"""option1"":""", string.Empty);
			Option1 = Regex.Replace(Option1, "\"", string.Empty);

			Match regexChoice1 = Regex.Match(match.ToString(), "\"choice1\":\"[\\s\\S]*?\"");
			string Choice1 = Regex.Replace(regexChoice1.ToString(), @"""choice1"":""", string.Empty);
			Choice1 = Regex.Replace(Choice1, "\"", string.Empty);

			Match regexOption2 = Regex.Match(match.ToString(), "\"option2\":\"[\\s\\S]*?\"");
			string Option2 = Regex.Replace(regexOption2.ToString(), @"""option2"":""", string.Empty);
			Option2 = Regex.Replace(Option2, "\"", string.Empty);

			Match regexChoice2 = Regex.Match(match.ToString(), "\"choice2\":\"[\\s\\S]*?\"");
			string Choice2 = Regex.Replace(regexChoice2.ToString(), @"""choice2"":""", string.Empty);
			Choice2 = Regex.Replace(Choice2, "\"", string.Empty);

			Match regexOption3 = Regex.Match(match.ToString(), "\"option3\":\"[\\s\\S]*?\"");
			string Option3 = Regex.Replace(regexOption3.ToString(), @"""option3"":""", string.Empty);
			Option3 = Regex.Replace(Option3, "\"", string.Empty);

			Match regexChoice3 = Regex.Match(match.ToString(), "\"choice3\":\"[\\s\\S]*?\"");
			string Choice3 = Regex.Replace(regexChoice3.ToString(), @"""choice3"":""", string.Empty);
			Choice3 = Regex.Replace(Choice3, "\"", string.Empty);

			Match regexPrice = Regex.Match(match.ToString(), "\"price\":\"[\\s\\S]*?\"");
			string ZenrerelPrice = Regex.Replace(regexPrice.ToString(), @"""price"":""", string.Empty);
			ZenrerelPrice = Regex.Replace(ZenrerelPrice, "\"", string.Empty);

			Match regexShipping = Regex.Match(match.ToString(), "\"shipping\":\"[\\s\\S]*?\"");
			string Shipping = Regex.Replace(regexShipping.ToString(), @"""shipping"":""", string.Empty);
			Shipping = Regex.Replace(Shipping, "\"", string.Empty);

			Match regexQuantity = Regex.Match(match.ToString(), "\"quantity\":\"[\\s\\S]*?\"");
			string Quantity = Regex.Replace(regexQuantity.ToString(), @"""quantity"":""", string.Empty);
			Quantity = Regex.Replace(Quantity, "\"", string.Empty);

			WWW MyImage;

			// The first choice whose value holds "http" is treated as an image, checked in the
			// order 1, 2, 3. That image replaces the product photo, and only that choice's label
			// becomes "Same as photo". If none does, the product image is downloaded.
			if(Choice1.Contains("http") == true)
			{
				MyImage = new WWW(Choice1);
				yield return MyImage;
				Choice1 = "Same as photo";
			} else if(Choice2.Contains("http") == true)
			{
				MyImage = new WWW(Choice2);
				yield return MyImage;
				Choice2 = "Same as photo";
			} else if(Choice3.Contains("http") == true)
			{
				MyImage = new WWW(Choice3);
				yield return MyImage;
				Choice3 = "Same as photo";
			} else {
				MyImage = new WWW(ImageURL);
				yield return MyImage;
			}

			GameObject CartPrefabClone = Instantiate(CartPrefab, CartPrefab.transform.position, Quaternion.identity);
			CartPrefabClone.transform.SetParent(GameObject.Find("CartItemsContainer").transform, false);
			CartPrefabClone.name = SKU;

			GameObject.Find("CartItemsContainer/" + SKU + "/ProductImage").GetComponent<RawImage>().texture = MyImage.texture;
			MyImage.Dispose();

			// An option row is filled only when its choice is non-empty, so a record missing
			// choiceN leaves that row as the prefab has it.
			if(Choice1 != string.Empty)
			{
				GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer/Option1/OptionName").GetComponent<Text>().text = Option1 + ": ";
				GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer/Option1/ChoiceName").GetComponent<Text>().text = Choice1;
			}

			if(Choice2 != string.Empty)
			{
				GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer/Option2/OptionName").GetComponent<Text>().text = Option2 + ": ";
				GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer/Option2/ChoiceName").GetComponent<Text>().text = Choice2;
			}

			if(Choice3 != string.Empty)
			{
				GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer/Option3/OptionName").GetComponent<Text>().text = Option3 + ": ";
				GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer/Option3/ChoiceName").GetComponent<Text>().text = Choice3;
			}

			// The line price is unit price times quantity, e.g. "12.50" × "3" gives $37.50. The
			// server's dot-decimal prices are read and written in the invariant culture; float.Parse
			// and int.Parse throw on an empty or malformed value, which stops the whole coroutine.
			GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer/PriceQtyDelete/PriceShipping/Price").GetComponent<Text>().text = "$" + (float.Parse(ZenrerelPrice, CultureInfo.InvariantCulture) * int.Parse(Quantity)).ToString("F2", CultureInfo.InvariantCulture);

			// Only the exact string "0.00" counts as free. Any other text is parsed and multiplied
			// by quantity.
			if(Shipping == "0.00")
			{
				GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer/PriceQtyDelete/PriceShipping/Shipping").GetComponent<Text>().text = "Free Shipping";
			} else {
				GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer/PriceQtyDelete/PriceShipping/Shipping").GetComponent<Text>().text = "$" + (float.Parse(Shipping, CultureInfo.InvariantCulture) * int.Parse(Quantity)).ToString("F2", CultureInfo.InvariantCulture) + " Shipping";
			}

			// Dropdown indexes start at zero, so quantity 3 selects index 2. The value is set
			// before the listener is added, so this initial set does not call ChangeCartQuantity.
			GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer/PriceQtyDelete/Qty/Dropdown").GetComponent<Dropdown>().value = int.Parse(Quantity) - 1;
			// The locals are declared inside the loop body, so each listener captures its own
			// item's values. The quantity it passes is the one parsed from the response.
			GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer/PriceQtyDelete/Qty/Dropdown").GetComponent<Dropdown>().onValueChanged.AddListener(delegate 
				{
					MainScript.ChangeCartQuantity(SKU, Title, ImageURL, float.Parse(ZenrerelPrice, CultureInfo.InvariantCulture), Shipping, Option1, Choice1, Option2, Choice2, Option3, Choice3, int.Parse(Quantity));
				});
			// Delete and button actions are keyed by SKU, matching the clone's name.
			MainScript.SetCartDeleteAction(SKU);
			MainScript.SetCartButtonAction(SKU, ImageURL);

			Main.CartNum += 1;
		}

		// Main.CartNum counts the cart records parsed above and feeds both header badges.
		GameObject.Find("ProductListCanvas/Header/Cart/Text").GetComponent<Text>().text = Main.CartNum.ToString();
		GameObject.Find("ItemCanvas/Header/Cart/Text").GetComponent<Text>().text = Main.CartNum.ToString();

		// Order history is read from OrdersJSONResponse, a separate field from the one the
		// wishlist and cart used, and is waited on through its own running flag.
		StartCoroutine(DatabaseScript.OrderHistoryGet());

		while(DatabaseScript.OrderHistoryCoroutineRunning == true)
		{
			yield return null;
		}

		// Each match starts at a record's opening brace with an "id" key and runs lazily to the
		// first closing brace, so a record holding a nested brace would be cut short there.
		r = new Regex("{\"id\":\"[\\s\\S]*?}");
		matches = r.Matches(DatabaseScript.OrdersJSONResponse);
		Main.OrderNum = 0;

		foreach(Match match in matches)
		{
			Match regexSKU = Regex.Match(match.ToString(), "\"sku\":\"[\\s\\S]*?\"");
			string SKU = Regex.Replace(regexSKU.ToString(), @"""sku"":""", string.Empty);
			SKU = Regex.Replace(SKU, "\"", string.Empty);

			Match regexPurchaseDate = Regex.Match(match.ToString(), "\"date\":\"[\\s\\S]*?\"");
			string PurchaseDate = Regex.Replace(regexPurchaseDate.ToString(), @"""date"":""", string.Empty);
			PurchaseDate = Regex.Replace(PurchaseDate, "\"", string.Empty);
			// Removes any hh:mm:ss time, leaving the date part and any separator that was before
			// the time.
			PurchaseDate = Regex.Replace(PurchaseDate, @"\d\d:\d\d:\d\d", string.Empty);

			Match regexImageURL = Regex.Match(match.ToString(), "\"image\":\"[\\s\\S]*?\"");
			string ImageURL = Regex.Replace(regexImageURL.ToString(), @"""image"":""", string.Empty);
			ImageURL = Regex.Replace(ImageURL, "\"", string.Empty);

			Match regexTitle = Regex.Match(match.ToString(), "\"description\":\"[\\s\\S]*?\"");
			string Title = Regex.Replace(regexTitle.ToString(), @"""description"":""", string.Empty);
			Title = Regex.Replace(Title, "\"", string.Empty);

			Match regexOption1 = Regex.Match(match.ToString(), "\"option1\":\"[\\s\\S]*?\"");
			string Option1 = Regex.Replace(regexOption1.ToString(), @"""option1"":""", string.Empty);
			Option1 = Regex.Replace(Option1, "\"", string.Empty);

			Match regexChoice1 = Regex.Match(match.ToString(), "\"choice1\":\"[\\s\\S]*?\"");
			string Choice1 = Regex.Replace(regexChoice1.ToString(), @"""choice1"":""", string.Empty);
			Choice1 = Regex.Replace(Choice1, "\"", string.Empty);

			Match regexOption2 = Regex.Match(match.ToString(), "\"option2\":\"[\\s\\S]*?\"");
			string Option2 = Regex.Replace(regexOption2.ToString(), @"""option2"":""", string.Empty);
			Option2 = Regex.Replace(Option2, "\"", string.Empty);

			Match regexChoice2 = Regex.Match(match.ToString(), "\"choice2\":\"[\\s\\S]*?\"");
			string Choice2 = Regex.Replace(regexChoice2.ToString(), @"""choice2"":""", string.Empty);
			Choice2 = Regex.Replace(Choice2, "\"", string.Empty);

			Match regexOption3 = Regex.Match(match.ToString(), "\"option3\":\"[\\s\\S]*?\"");
			string Option3 = Regex.Replace(regexOption3.ToString(), @"""option3"":""", string.Empty);
			Option3 = Regex.Replace(Option3, "\"", string.Empty);

			Match regexChoice3 = Regex.Match(match.ToString(), "\"choice3\":\"[\\s\\S]*?\"");
			string Choice3 = Regex.Replace(regexChoice3.ToString(), @"""choice3"":""", string.Empty);
			Choice3 = Regex.Replace(Choice3, "\"", string.Empty);

			Match regexPrice = Regex.Match(match.ToString(), "\"price\":\"[\\s\\S]*?\"");
			string ZenrerelPrice = Regex.Replace(regexPrice.ToString(), @"""price"":""", string.Empty);
			ZenrerelPrice = Regex.Replace(ZenrerelPrice, "\"", string.Empty);

			Match regexShipping = Regex.Match(match.ToString(), "\"shipping\":\"[\\s\\S]*?\"");
			string Shipping = Regex.Replace(regexShipping.ToString(), @"""shipping"":""", string.Empty);
			Shipping = Regex.Replace(Shipping, "\"", string.Empty);

			Match regexQuantity = Regex.Match(match.ToString(), "\"quantity\":\"[\\s\\S]*?\"");
			string Quantity = Regex.Replace(regexQuantity.ToString(), @"""quantity"":""", string.Empty);
			Quantity = Regex.Replace(Quantity, "\"", string.Empty);

			Match regexTotal = Regex.Match(match.ToString(), "\"total\":\"[\\s\\S]*?\"");
			string Total = Regex.Replace(regexTotal.ToString(), @"""total"":""", string.Empty);
			Total = Regex.Replace(Total, "\"", string.Empty);


			Match regexShipped = Regex.Match(match.ToString(), "\"shipped\":\"[\\s\\S]*?\"");
			string Shipped = Regex.Replace(regexShipped.ToString(), @"""shipped"":""", string.Empty);
			Shipped = Regex.Replace(Shipped, "\"", string.Empty);

			Match regexTracking = Regex.Match(match.ToString(), "\"tracking_number\":\"[\\s\\S]*?\"");
			string Tracking = Regex.Replace(regexTracking.ToString(), @"""tracking_number"":""", string.Empty);
			Tracking = Regex.Replace(Tracking, "\"", string.Empty);

			WWW MyImage;

			// Same image-choice rule as in the cart loop: the first choice holding "http" supplies
			// the picture and is relabelled.
			if(Choice1.Contains("http") == true)
			{
				MyImage = new WWW(Choice1);
				yield return MyImage;
				Choice1 = "Same as photo";
			} else if(Choice2.Contains("http") == true)
			{
				MyImage = new WWW(Choice2);
				yield return MyImage;
				Choice2 = "Same as photo";
			} else if(Choice3.Contains("http") == true)
			{
				MyImage = new WWW(Choice3);
				yield return MyImage;
				Choice3 = "Same as photo";
			} else {
				MyImage = new WWW(ImageURL);
				yield return MyImage;
			}

			GameObject OrderHistoryItemPrefabClone = Instantiate(OrderHistoryPrefab, OrderHistoryPrefab.transform.position, Quaternion.identity);
			OrderHistoryItemPrefabClone.transform.SetParent(GameObject.Find("OrderHistoryCanvas/ScrollRect/Container").transform, false);
			OrderHistoryItemPrefabClone.name = SKU;

			GameObject.Find("OrderHistoryCanvas/ScrollRect/Container/" + SKU + "/ProductImage").GetComponent<RawImage>().texture = MyImage.texture;
			MyImage.Dispose();

			GameObject.Find("OrderHistoryCanvas/ScrollRect/Container/" + SKU + "/Information/Date/Date").GetComponent<Text>().text = PurchaseDate;
			GameObject.Find("OrderHistoryCanvas/ScrollRect/Container/" + SKU + "/Information/Quantity/Quantity").GetComponent<Text>().text = Quantity;
			// Total is shown as received, with no parsing, unlike the cart prices.
			GameObject.Find("OrderHistoryCanvas/ScrollRect/Container/" + SKU + "/Information/Total/Total").GetComponent<Text>().text = "$" + Total + " USD";

			// The all-zero date string is shown as "Processing Order"; any other value is shown as
			// the shipped date text.
			if(Shipped == "0000-00-00")
			{
				GameObject.Find("OrderHistoryCanvas/ScrollRect/Container/" + SKU + "/Information/Status/Status").GetComponent<Text>().text = "Processing Order";
			} else {
				GameObject.Find("OrderHistoryCanvas/ScrollRect/Container/" + SKU + "/Information/Status/Status").GetComponent<Text>().text = Shipped;
			}

			// A missing or empty tracking_number gives an empty string, which is shown as "N/A".
			if(Tracking == string.Empty)
			{
				GameObject.Find("OrderHistoryCanvas/ScrollRect/Container/" + SKU + "/Information/Tracking/Tracking").GetComponent<Text>().text = "N/A";
			} else {
				GameObject.Find("OrderHistoryCanvas/ScrollRect/Container/" + SKU + "/Information/Tracking/Tracking").GetComponent<Text>().text = Tracking;
			}
			MainScript.SetOrderHistoryButtonAction(SKU, ImageURL);

			Main.OrderNum += 1;
		}

		// The address form is filled only when FirstName holds a value, which LoadUserInfo sets
		// from a matching saved file.
		if(FirstName != null)
		{
			print("Province: " + Province);
			GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/FirstName").GetComponent<InputField>().text = FirstName;
			GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/LastName").GetComponent<InputField>().text = LastName;
			GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/Address").GetComponent<InputField>().text = Address1;
			GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/Address2").GetComponent<InputField>().text = Address2;
			GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/City").GetComponent<InputField>().text = City;

			// Country is a dropdown index, set directly.
			GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/Country").GetComponent<Dropdown>().value = Country;

			if(Province != 1000)
			{
				// Enables the dropdown before setting its value. GameObject.Find only finds active
				// objects, so StateProv and StateProvText, which may be hidden, are found through
				// their parent.
				GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer").transform.Find("StateProv").gameObject.SetActive(true);
				GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer").transform.Find("StateProvText").gameObject.SetActive(false);
				// Found by full path only after SetActive(true) above, since GameObject.Find skips
				// inactive objects.
				GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().value = Province;
			} else {
				// With Province at 1000 the free-text field is used, and ProvinceCode holds the
				// typed value.
				GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProvText").GetComponent<InputField>().text = ProvinceCode;
			}

			GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/ZIPPostalCode").GetComponent<InputField>().text = PostalCode;
		}

		// One last frame yield; the coroutine ends after it.
		yield return null;
	}

	/// <summary>
	/// Copies the saved details into the static fields when the file is the signed-in user's. If no
	/// file exists, or it is another user's, it writes one holding only the current UserID, so later
	/// runs read that back.
	/// </summary>
	public void LoadUserInfo()
	{
		UserInfoLoaded = false;

		// The file is read only when it exists, and the profile is used only if its stored UserID
		// equals the current UserID. A missing file, or one saved by another user, falls to the
		// else branch.
		if(File.Exists(Application.persistentDataPath + "/userinfo.json") && JsonUtility.FromJson<PlayerData>(File.ReadAllText(Application.persistentDataPath + "/userinfo.json")).StoredUserID == UserID) 
		{
			// The file is read and parsed a second time here. Its contents were already checked
			// against UserID in the condition.
			PlayerData data = JsonUtility.FromJson<PlayerData>(File.ReadAllText(Application.persistentDataPath + "/userinfo.json"));

			UserID = data.StoredUserID;
			FirstName = data.StoredFirstName;
			LastName = data.StoredLastName;
			Email = data.StoredEmail;
			Address1 = data.StoredAddress1;
			Address2 = data.StoredAddress2;
			City = data.StoredCity;
			Country = data.StoredCountry;
			Province = data.StoredProvince;
			ProvinceCode = data.StoredProvinceCode;
			PostalCode = data.StoredPostalCode;
		} else {
			// Replaces any other user's file with one holding only the current UserID, so the next
			// login by this user takes the first branch. The static fields are left as they were.
			PlayerData data = new PlayerData();
			data.StoredUserID = UserID;

			File.WriteAllText(Application.persistentDataPath + "/userinfo.json", JsonUtility.ToJson(data));
		}

		UserInfoLoaded = true;
	}

	/// <summary>
	/// Overwrites the whole file with the current static fields. Callers should set every field
	/// first, since any field left unset is saved as it stands and read back at the next login.
	/// </summary>
	public void SaveAddress()
	{
		PlayerData data = new PlayerData();
		data.StoredUserID = UserID;
		data.StoredFirstName = FirstName;
		data.StoredLastName = LastName;
		data.StoredEmail = Email;
		data.StoredAddress1 = Address1;
		data.StoredAddress2 = Address2;
		data.StoredCity = City;
		data.StoredCountry = Country;
		data.StoredProvince = Province;
		data.StoredProvinceCode = ProvinceCode;
		data.StoredPostalCode = PostalCode;

		File.WriteAllText(Application.persistentDataPath + "/userinfo.json", JsonUtility.ToJson(data));
	}
}
