/*
 * Handles a product's option picks, its item page price, the cart rows and the fading filter
 * panel. SelectOption stores each pick in the shared Option, Choice and ChoiceId fields. Once
 * every slot up to NumOptions is filled, it reads the variant price from the SkuProducts text,
 * applies MarkupAmount and wires the Add To Cart button and quantity dropdown. AddToCart builds a
 * cart row from CartPrefab, stores it through DatabaseScript.CartAdd and binds the row's dropdown,
 * delete and open actions. ChangeCartQuantity and DeleteCartItemCo then keep that row, the
 * database entry, CartNum and the totals in step, and the filter coroutines fade the panel in or
 * out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Globalization;
using System.Text.RegularExpressions;

public partial class Main : MonoBehaviour 
{
	/// <summary>
	/// Runs its whole body in the first step, before the single yield at the end. OptionNum picks
	/// slot 1, 2 or 3; any other value fills no slot but still outlines the choice and runs the
	/// price checks. The Selected flags are only ever set here, so slots can be picked in any
	/// order, and the price appears once the last needed slot is filled.
	/// </summary>
	IEnumerator SelectOption(string SKU, string title, string ImageURL, string Shipping, string SkuProducts, string PropertyListBlock, int OptionNum, string SkuPropertyName, string PropertyValueId, string PropertyValueName, string skuPropertyImageSummPath, string skuColorValue)
	{
		this.Audio.clip = this.Click;
		this.Audio.Play();
		// Each slot block first removes the outline from every object tagged for that slot, so
		// after the outline is turned back on below only one choice per slot stays highlighted.
		if(OptionNum == 1)
		{
			GameObject[] Options = GameObject.FindGameObjectsWithTag("Option1");
			foreach(GameObject Option in Options)
			{
				Option.GetComponent<Outline>().enabled = false;
			}
			this.Option1Selected = true;
			this.ChoiceId1 = PropertyValueId;
			// When the value has a swatch image, Choice keeps the image path instead of the name.
			// AddToCart later treats a Choice containing "http" as an image to download and shows
			// "Same as photo" in its place.
			if(skuPropertyImageSummPath != string.Empty)
			{
				this.Option1 = SkuPropertyName;
				this.Choice1 = skuPropertyImageSummPath;
			}
			else
			{
				this.Option1 = SkuPropertyName;
				this.Choice1 = PropertyValueName;
			}
		}
		if(OptionNum == 2)
		{
			GameObject[] Options = GameObject.FindGameObjectsWithTag("Option2");
			foreach(GameObject Option in Options)
			{
				Option.GetComponent<Outline>().enabled = false;
			}
			this.Option2Selected = true;
			this.ChoiceId2 = PropertyValueId;
			if(skuPropertyImageSummPath != string.Empty)
			{
				this.Option2 = SkuPropertyName;
				this.Choice2 = skuPropertyImageSummPath;
			}
			else
			{
				this.Option2 = SkuPropertyName;
				this.Choice2 = PropertyValueName;
			}
		}
		if(OptionNum == 3)
		{
			GameObject[] Options = GameObject.FindGameObjectsWithTag("Option3");
			foreach(GameObject Option in Options)
			{
				Option.GetComponent<Outline>().enabled = false;
			}
			this.Option3Selected = true;
			this.ChoiceId3 = PropertyValueId;
			if(skuPropertyImageSummPath != string.Empty)
			{
				this.Option3 = SkuPropertyName;
				this.Choice3 = skuPropertyImageSummPath;
			}
			else
			{
				this.Option3 = SkuPropertyName;
				this.Choice3 = PropertyValueName;
			}
		}
		
		// The path joins SKU, property name and value name, so these must equal the object names
		// in the item's hierarchy exactly for the pick to be found and outlined.
		GameObject.Find("Item_" + SKU + "/Footer/" + SkuPropertyName + "/OptionChoices/OptionChoicesScrollRect/OptionChoicesLayoutGroup/" + PropertyValueName).GetComponent<Outline>().enabled = true;

		// The price is worked out only when the product has one option and slot 1 is chosen. The
		// two and three option blocks below repeat these steps with more ids.
		if(this.NumOptions == 1 && this.Option1Selected == true)
		{
			this.ChoiceId = this.ChoiceId1;
			// Finds the first "skuPropIds" that starts with the selected ids and the nearest
			// "actSkuCalPrice" after it, because [\s\S]*? is lazy. Example:
			// ..."skuPropIds":"A"...,"actSkuCalPrice":"12.50"... matches up to the closing quote.
			// The next Replace strips everything up to the value, giving 12.50", and the last
			// Replace drops the quote, leaving 12.50.
			Match matchRegex = Regex.Match(SkuProducts, "\"skuPropIds\":\"" + this.ChoiceId + "[\\s\\S]*?\"actSkuCalPrice\":\"[\\s\\S]*?\"");
			string Price = matchRegex.ToString();
			Price = Regex.Replace(Price,  "\"skuPropIds\":\"" + this.ChoiceId + "[\\s\\S]*?\"actSkuCalPrice\":\"", string.Empty);
			Price = Regex.Replace(Price, "\"", string.Empty);
			// A failed match turns into an empty string, so the price falls back to the first
			// skuCalPrice in the text. If that is missing too, float.Parse throws on the empty
			// string and the buttons below stay disabled.
			if(Price == string.Empty || Price == null)
			{
				matchRegex = Regex.Match(SkuProducts, "skuCalPrice\":\"[\\s\\S]*?\"");
				Price = matchRegex.ToString();
				Price = Regex.Replace(Price,  "skuCalPrice\":\"", string.Empty);
				Price = Regex.Replace(Price, "\"", string.Empty);
			}	

			// InvariantCulture makes "12.50" parse with a dot on any device locale. The markup is
			// applied before rounding to cents, for example 9.99 * 1.2 = 11.988, then 1198.8
			// rounds to 1199, giving 11.99.
			float ZenrerelPrice = float.Parse(Price, CultureInfo.InvariantCulture);
			ZenrerelPrice *= MarkupAmount;
			ZenrerelPrice = Mathf.Round(ZenrerelPrice * 100) / 100;		

			// Enables the button and dropdown, darkens the button text, shows the price and
			// shipping labels and hides the prompt that asks for options.
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Add To Cart").GetComponent<Button>().interactable = true;
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Add To Cart/Text").GetComponent<Text>().color = new Color32(66, 66, 66, 255);
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Qty/Dropdown").GetComponent<Dropdown>().interactable = true;

			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/TextPrice").SetActive(true);
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/Shipping").SetActive(true);
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/TextSelectOptions").SetActive(false);
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/TextPrice").GetComponent<Text>().text = "$" + ZenrerelPrice.ToString("f2", CultureInfo.InvariantCulture);
			// Shipping is compared as text, so only exactly "0" shows Free Shipping; any other
			// string, "0.00" included, is shown as "Plus $" plus that string.
			if(Shipping == "0")
			{
				GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/Shipping").GetComponent<Text>().text = "Free Shipping";
			}
			else
			{
				GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/Shipping").GetComponent<Text>().text = "Plus $" + Shipping + " Shipping";
			}
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Add To Cart").GetComponent<Button>().onClick.RemoveAllListeners();
			// Listeners are cleared first so that repeated option picks do not stack extra
			// AddToCart calls. The lambda reads this.Option1..3, this.Choice1..3 and this.Quantity
			// when it is clicked, not when it is bound. The price is fixed to the local
			// ZenrerelPrice.
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Add To Cart").GetComponent<Button>().onClick.AddListener(() => { StartCoroutine(AddToCart(SKU, title, ImageURL, ZenrerelPrice, Shipping, this.Option1, this.Choice1, this.Option2, this.Choice2, this.Option3, this.Choice3, this.Quantity)); });
			// The dropdown handler is reset the same way. ChangeQuantity reads the dropdown value
			// itself, and the ZenrerelPrice computed here is its unit price.
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Qty/Dropdown").GetComponent<Dropdown>().onValueChanged.RemoveAllListeners();
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Qty/Dropdown").GetComponent<Dropdown>().onValueChanged.AddListener((a) => { ChangeQuantity(SKU, title, ImageURL, ZenrerelPrice, Shipping, this.Option1, this.Choice1, this.Option2, this.Choice2, this.Option3, this.Choice3,this.Quantity); });
		}

		// Same steps with two slots, and both must be chosen. The ids are joined in slot order, so
		// "A" and "B" become "A,B".
		if(this.NumOptions == 2 && this.Option1Selected == true && this.Option2Selected == true)
		{
			this.ChoiceId = this.ChoiceId1 + "," + this.ChoiceId2;
			Match matchRegex = Regex.Match(SkuProducts, "\"skuPropIds\":\"" + this.ChoiceId + "[\\s\\S]*?\"actSkuCalPrice\":\"[\\s\\S]*?\"");
			string Price = matchRegex.ToString();
			Price = Regex.Replace(Price,  "\"skuPropIds\":\"" + this.ChoiceId + "[\\s\\S]*?\"actSkuCalPrice\":\"", string.Empty);
			Price = Regex.Replace(Price, "\"", string.Empty);
			if(Price == string.Empty || Price == null)
			{
				matchRegex = Regex.Match(SkuProducts, "skuCalPrice\":\"[\\s\\S]*?\"");
				Price = matchRegex.ToString();
				Price = Regex.Replace(Price,  "skuCalPrice\":\"", string.Empty);
				Price = Regex.Replace(Price, "\"", string.Empty);
			}	

			float ZenrerelPrice = float.Parse(Price, CultureInfo.InvariantCulture);
			ZenrerelPrice *= MarkupAmount;
			ZenrerelPrice = Mathf.Round(ZenrerelPrice * 100) / 100;	

			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Add To Cart").GetComponent<Button>().interactable = true;
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Add To Cart/Text").GetComponent<Text>().color = new Color32(66, 66, 66, 255);
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Qty/Dropdown").GetComponent<Dropdown>().interactable = true;

			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/TextPrice").SetActive(true);
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/Shipping").SetActive(true);
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/TextSelectOptions").SetActive(false);
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/TextPrice").GetComponent<Text>().text = "$" + ZenrerelPrice.ToString("f2", CultureInfo.InvariantCulture);
			if(Shipping == "0")
			{
				GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/Shipping").GetComponent<Text>().text = "Free Shipping";
			}
			else
			{
				GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/Shipping").GetComponent<Text>().text = "Plus $" + Shipping + " Shipping";
			}
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Add To Cart").GetComponent<Button>().onClick.RemoveAllListeners();
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Add To Cart").GetComponent<Button>().onClick.AddListener(() => { StartCoroutine(AddToCart(SKU, title, ImageURL, ZenrerelPrice, Shipping, this.Option1, this.Choice1, this.Option2, this.Choice2, this.Option3, this.Choice3, this.Quantity)); });
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Qty/Dropdown").GetComponent<Dropdown>().onValueChanged.RemoveAllListeners();
			// These names without this. still refer to the same instance fields, read when the
			// dropdown changes.
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Qty/Dropdown").GetComponent<Dropdown>().onValueChanged.AddListener((a) => {ChangeQuantity(SKU, title, ImageURL, ZenrerelPrice, Shipping, Option1, Choice1, Option2, Choice2, Option3, Choice3, Quantity); });
		}		

		// Same steps for three slots, for example "A,B,C". When NumOptions is 0 or above 3, none
		// of the blocks runs and the button state is left as it is.
		if(this.NumOptions == 3 && this.Option1Selected == true && this.Option2Selected == true && this.Option3Selected == true)	
		{
			this.ChoiceId = this.ChoiceId1 + "," + this.ChoiceId2 + "," + this.ChoiceId3;
			Match matchRegex = Regex.Match(SkuProducts, "\"skuPropIds\":\"" + this.ChoiceId + "[\\s\\S]*?\"actSkuCalPrice\":\"[\\s\\S]*?\"");
			string Price = matchRegex.ToString();
			Price = Regex.Replace(Price,  "\"skuPropIds\":\"" + this.ChoiceId + "[\\s\\S]*?\"actSkuCalPrice\":\"", string.Empty);
			Price = Regex.Replace(Price, "\"", string.Empty);
			if(Price == string.Empty || Price == null)
			{
				matchRegex = Regex.Match(SkuProducts, "skuCalPrice\":\"[\\s\\S]*?\"");
				Price = matchRegex.ToString();
				Price = Regex.Replace(Price,  "skuCalPrice\":\"", string.Empty);
				Price = Regex.Replace(Price, "\"", string.Empty);
			}	

			float ZenrerelPrice = float.Parse(Price, CultureInfo.InvariantCulture);
			ZenrerelPrice *= MarkupAmount;
			ZenrerelPrice = Mathf.Round(ZenrerelPrice * 100) / 100;	

			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Add To Cart").GetComponent<Button>().interactable = true;
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Add To Cart/Text").GetComponent<Text>().color = new Color32(66, 66, 66, 255);
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Qty/Dropdown").GetComponent<Dropdown>().interactable = true;

			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/TextPrice").SetActive(true);
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/Shipping").SetActive(true);
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/TextSelectOptions").SetActive(false);
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/TextPrice").GetComponent<Text>().text = "$" + ZenrerelPrice.ToString("f2", CultureInfo.InvariantCulture);
			if(Shipping == "0")
			{
				GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/Shipping").GetComponent<Text>().text = "Free Shipping";
			}
			else
			{
				GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/Shipping").GetComponent<Text>().text = "Plus $" + Shipping + " Shipping";
			}
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Add To Cart").GetComponent<Button>().onClick.RemoveAllListeners();
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Add To Cart").GetComponent<Button>().onClick.AddListener(() => { StartCoroutine(AddToCart(SKU, title, ImageURL, ZenrerelPrice, Shipping, this.Option1, this.Choice1, this.Option2, this.Choice2, this.Option3, this.Choice3, this.Quantity)); });
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Qty/Dropdown").GetComponent<Dropdown>().onValueChanged.RemoveAllListeners();
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Qty/Dropdown").GetComponent<Dropdown>().onValueChanged.AddListener((a) => {ChangeQuantity(SKU, title, ImageURL, ZenrerelPrice, Shipping, Option1, Choice1, Option2, Choice2, Option3, Choice3, Quantity); });
		}
		yield return null;	
	}

	/// <summary>
	/// Turns the item page button off first and back on only after the image load and the labels
	/// are done, so quick clicks cannot start a second add for this item meanwhile.
	/// </summary>
	IEnumerator AddToCart(string SKU, string title, string ImageURL, float ZenrerelPrice, string Shipping, string Option1, string Choice1, string Option2, string Choice2, string Option3, string Choice3, int MyQuantity)
	{
		this.Audio.clip = this.Ding;
		this.Audio.Play();
		GameObject.Find("ItemCanvas" + "/Item_" + SKU + "/Footer/QtyPrice/Add To Cart").GetComponent<Button>().interactable = false;

		// A cart entry is found by its GameObject name. A repeat add gets a random "_n" suffix, n
		// from 1 to 999, drawn again while a row already has that name, so the rows have different
		// names. The same suffixed name is also passed to CartAdd, with the quantity of the click.
		string RowSKU = SKU;
		while(GameObject.Find("CartCanvas/CartScrollRect/CartItemsContainer/" + RowSKU) != null)
		{
			RowSKU = SKU + "_" + Random.Range(1, 1000);
		}
		SKU = RowSKU;

		// CartAdd is started but not waited on, so the row below is built while it runs.
		StartCoroutine(DatabaseScript.CartAdd(SKU, title, ImageURL, ZenrerelPrice, Shipping, Option1, Choice1, Option2, Choice2, Option3, Choice3, MyQuantity));	

		// SetParent with worldPositionStays false keeps the prefab's local layout inside the
		// container. Naming the clone after the suffixed SKU is what lets every later Find by path
		// reach this row.
		GameObject CartClone = Instantiate(this.CartPrefab, this.CartPrefab.transform.position, Quaternion.identity);
		CartClone.transform.SetParent(GameObject.Find("CartItemsContainer").transform, false); 
		CartClone.name = SKU;

		// Get color swatch images
		WWW MyImage;
		// Only the first Choice containing "http" is checked, in the order 1, 2, 3. Its image is
		// used for the row picture and its label becomes "Same as photo". With no such choice, the
		// product ImageURL is loaded. Each yield waits for the download to finish.
		if(Choice1.Contains("http"))
		{
			MyImage = new WWW(Choice1);
			yield return MyImage;
			Choice1 = "Same as photo";
		}
		else if(Choice2.Contains("http"))
		{
			MyImage = new WWW(Choice2);
			yield return MyImage;
			Choice2 = "Same as photo";
		}
		else if(Choice3.Contains("http"))
		{
			MyImage = new WWW(Choice3);
			yield return MyImage;
			Choice3 = "Same as photo";
		}
		else
		{
			MyImage = new WWW(ImageURL);
			yield return MyImage;
		}

		// Original product picture
		GameObject.Find("CartItemsContainer/" + SKU + "/ProductImage").GetComponent<RawImage>().texture = MyImage.texture;

		// Name actual options used
		if(Choice1 != string.Empty)
		{
			// Reached only for a non-empty choice, so slots without one keep the prefab's own
			// text.
			GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer/Option1" + "/OptionName").GetComponent<Text>().text = Option1 + ": ";
			GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer/Option1" + "/ChoiceName").GetComponent<Text>().text = Choice1;
		}
		if(Choice2 != string.Empty)
		{
			GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer/Option2" + "/OptionName").GetComponent<Text>().text = Option2 + ": ";
			GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer/Option2" + "/ChoiceName").GetComponent<Text>().text = Choice2;
		}
		if(Choice3 != string.Empty)
		{
			GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer/Option3" + "/OptionName").GetComponent<Text>().text = Option3 + ": ";
			GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer/Option3" + "/ChoiceName").GetComponent<Text>().text = Choice3;
		}

		// Price and shipping
		GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer/PriceQtyDelete" + "/PriceShipping/Price").GetComponent<Text>().text = "$" + (ZenrerelPrice * MyQuantity).ToString("F2", CultureInfo.InvariantCulture);
		// Row price is unit price times quantity, for example 11.99 * 3 gives "$35.97". Shipping
		// other than "0" is parsed and multiplied the same way, so "2.5" with 3 items gives "$7.50
		// Shipping".
		if(Shipping == "0")
		{
			GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer/PriceQtyDelete" + "/PriceShipping/Shipping").GetComponent<Text>().text = "Free Shipping";
		}
		else
		{
			GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer/PriceQtyDelete" + "/PriceShipping/Shipping").GetComponent<Text>().text = "$" + (float.Parse(Shipping, CultureInfo.InvariantCulture) * MyQuantity).ToString("F2", CultureInfo.InvariantCulture) + " Shipping";
		}

		// Choosing quantity dropdown bar
		GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer/PriceQtyDelete" + "/Qty/Dropdown").GetComponent<Dropdown>().value = MyQuantity - 1;

		// Incrementing cart #
		CartNum = CartNum + 1;

		// Changing quantity 
		GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer/PriceQtyDelete" + "/Qty/Dropdown").GetComponent<Dropdown>().onValueChanged.RemoveAllListeners();
		// The dropdown value was set above, before this listener is added, so that assignment does
		// not call ChangeCartQuantity or CartUpdate for the new row. The lambda captures the
		// suffixed SKU, so it always updates this row.
		GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer/PriceQtyDelete" + "/Qty/Dropdown").GetComponent<Dropdown>().onValueChanged.AddListener((a) => { ChangeCartQuantity(SKU, title, ImageURL, ZenrerelPrice, Shipping, Option1, Choice1, Option2, Choice2, Option3, Choice3, Quantity); });

		// Delete from cart
		this.SetCartDeleteAction(SKU);

		// Clicking item in cart takes you there
		this.SetCartButtonAction(SKU, ImageURL);

		// Update head cart total
		GameObject.Find("ProductListCanvas/Header/Cart/Text").GetComponent<Text>().text = Main.CartNum.ToString();
		// CartNum is static and counts rows. Both headers show the same value, and it is used
		// again when a row is deleted.
		GameObject.Find("ItemCanvas/Header/Cart/Text").GetComponent<Text>().text = Main.CartNum.ToString();
		this.UpdateCartTotal();

		// Remove _123 from SKU
		SKU = Regex.Replace(SKU, "_[\\s\\S]*", string.Empty);

		// Enable add button - because it is initially disabled to prevent double quick clicks
		GameObject.Find("ItemCanvas" + "/Item_" + SKU + "/Footer/QtyPrice/Add To Cart").GetComponent<Button>().interactable = true;

		// Show a pop-up message
		GameObject.Find("MessageCanvas/ItemAddedToCart").GetComponent<Animation>().Play("Popup");
		while(GameObject.Find("MessageCanvas/ItemAddedToCart").GetComponent<Animation>().IsPlaying("Popup"))
		{
			this.OptimizeFPSScript.IncreaseFPS();
			yield return null;
		}
		yield return null;
	}

	// Change the quantity of items
	void ChangeQuantity(string SKU, string title, string ImageURL, float ZenrerelPrice, string Shipping, string Option1, string Choice1, string Option2, string Choice2, string Option3, string Choice3, int MyQuantity)
	{
		// Stores dropdown index + 1 in the shared Quantity, which the Add To Cart lambda reads on
		// click. Index 2 gives 3, so 11.99 shows as "$35.97".
		this.Audio.clip = this.Click;
		this.Audio.Play();
		this.Quantity = GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Qty/Dropdown").GetComponent<Dropdown>().value + 1;
		GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/TextPrice").GetComponent<Text>().text = "$" + (ZenrerelPrice * Quantity).ToString("f2", CultureInfo.InvariantCulture);

		if(Shipping == "0")
		{
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/Shipping").GetComponent<Text>().text = "Free Shipping";
		}
		else
		{
			// This label uses the float's default ToString with no fixed decimals, so "2.5" with 3
			// items shows "Plus $7.5 Shipping".
			GameObject.Find("Item_" + SKU + "/Footer/QtyPrice/Price/Shipping").GetComponent<Text>().text = "Plus $" + (float.Parse(Shipping, CultureInfo.InvariantCulture) * Quantity) + " Shipping";
		}
	}

	// Change the quantity of items in the shopping cart
	public void ChangeCartQuantity(string SKU, string title, string ImageURL, float ZenrerelPrice, string Shipping, string Option1, string Choice1, string Option2, string Choice2, string Option3, string Choice3, int MyQuantity)
	{
		this.Audio.clip = this.Click;
		this.Audio.Play();
		// The dropdown value is read again here instead of using MyQuantity, so the stored entry
		// and the labels follow what is shown on screen. It is this row's own, so the item page's
		// Quantity is left as it is.
		int Quantity = GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer" + "/PriceQtyDelete/Qty/Dropdown").GetComponent<Dropdown>().value + 1;
		// CartUpdate is started without waiting, and the labels and total are updated at once from
		// the local values.
		StartCoroutine(DatabaseScript.CartUpdate(SKU, ZenrerelPrice, Shipping, Quantity));
		GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer" + "/PriceQtyDelete/PriceShipping/Price").GetComponent<Text>().text = "$" + (ZenrerelPrice * Quantity).ToString("F2", CultureInfo.InvariantCulture);
		if(Shipping == "0")
		{
			GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer" + "/PriceQtyDelete/PriceShipping/Shipping").GetComponent<Text>().text = "Free Shipping";
		}
		else
		{
			GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer" + "/PriceQtyDelete/PriceShipping/Shipping").GetComponent<Text>().text = "$" + (float.Parse(Shipping, CultureInfo.InvariantCulture) * Quantity).ToString("F2", CultureInfo.InvariantCulture) + " Shipping";
		}
		// Writes back the same value it just read. The Dropdown value setter only raises
		// onValueChanged when the value differs, so this does not call this method again.
		GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer" + "/PriceQtyDelete/Qty/Dropdown").GetComponent<Dropdown>().value = Quantity - 1;
		// The total is recomputed after this row's labels change, so the sum includes the new
		// quantity.
		this.UpdateCartTotal();
	}

	public void DeleteCartItem(string SKU)
	{
		// Lets a plain void caller start the delete coroutine. SKU must be the row name, including
		// any "_n" suffix that AddToCart added.
		StartCoroutine(DeleteCartItemCo(SKU));
	}

	// Remove item from cart list
	IEnumerator DeleteCartItemCo(string SKU)
	{
		this.Audio.clip = this.Click;
		this.Audio.Play();
		// Unity removes a destroyed object at the end of the frame, so waiting for the end of the
		// frame before the database call lets the row leave the hierarchy first.
		Destroy(GameObject.Find("CartCanvas/CartScrollRect/CartItemsContainer/" + SKU));

		yield return new WaitForEndOfFrame();		
		StartCoroutine(DatabaseScript.CartDelete(SKU));
		// Polls DatabaseScript.CoroutineRunning once per frame. CartNum is decremented only after
		// the flag reads false, so the count and headers change after the database step.
		while(DatabaseScript.CoroutineRunning)
		{
			yield return null;
		}
		CartNum = CartNum - 1;

		// Show no cart page if cart number goes to zero
		if(Main.CartNum == 0)
		{
			// At zero rows the cart view is closed with HideCart before the headers and total are
			// refreshed.
			this.HideCart();
		}

		GameObject.Find("ProductListCanvas/Header/Cart/Text").GetComponent<Text>().text = Main.CartNum.ToString();
		GameObject.Find("ItemCanvas/Header/Cart/Text").GetComponent<Text>().text = Main.CartNum.ToString();
		this.UpdateCartTotal();
		yield return null;
	}

	public void FadeInFilters()
	{
		StartCoroutine(this.CoFadeInFilters());
	}

	public IEnumerator CoFadeInFilters()
	{
		// Checkmarks are only turned on here, from FreeShipping equal to "f" and OnSale equal to
		// "true". Other values leave them as they are.
		if(this.FreeShipping == "f")
		{
			GameObject.Find("ProductListCanvas/FiltersContainer/Panel/FreeShip" + "/Box/Checkmark").GetComponent<Image>().enabled = true;
		}

		if(this.OnSale == "true")
		{
			GameObject.Find("ProductListCanvas/FiltersContainer/Panel/OnSale" + "/Box/Checkmark").GetComponent<Image>().enabled = true;
		}

		GameObject.Find("ProductListCanvas/FiltersContainer").GetComponent<Animation>().Play("FadeIn");
		// Waits for the FadeIn clip to finish, calling IncreaseFPS on every frame while it plays.
		while(GameObject.Find("ProductListCanvas/FiltersContainer").GetComponent<Animation>().IsPlaying("FadeIn"))
		{
			this.OptimizeFPSScript.IncreaseFPS();
			yield return null;
		}
		// Only after the fade is the panel made to take clicks, the copy inside the list content
		// hidden and InitialFilters cleared.
		GameObject.Find("ProductListCanvas/FiltersContainer").GetComponent<CanvasGroup>().blocksRaycasts = true;
		GameObject.Find("ProductListCanvas/ScrollRect/Content" + "/FiltersContainer").SetActive(false);
		Main.InitialFilters = false;
		yield return null;
	}

	public void FadeOutFilters()
	{
		StartCoroutine(this.CoFadeOutFilters());
	}

	public IEnumerator CoFadeOutFilters()	
	{	
		// Reverses the fade-in order: InitialFilters is set and the in-list copy shown before
		// FadeOut starts. Raycast blocking is turned off only after the clip ends, so the panel
		// still catches clicks while it fades.
		Main.InitialFilters = true;
		GameObject.Find("ProductListCanvas/ScrollRect/Content" + "/FiltersContainer").SetActive(true);
		GameObject.Find("ProductListCanvas/FiltersContainer").GetComponent<Animation>().Play("FadeOut");
		while(GameObject.Find("ProductListCanvas/FiltersContainer").GetComponent<Animation>().IsPlaying("FadeOut"))
		{
			this.OptimizeFPSScript.IncreaseFPS();
			yield return null;
		}
		GameObject.Find("ProductListCanvas/FiltersContainer").GetComponent<CanvasGroup>().blocksRaycasts = false;
		yield return null;
	}
}
