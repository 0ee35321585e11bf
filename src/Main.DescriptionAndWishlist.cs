/*
 * Shows a product's description in an in-app web view, keeps the wishlist, and handles ways into
 * and out of the product page. ShowDescription downloads an SKU's description HTML, strips sizes,
 * links and some blocks, wraps the result in a page with a fixed header and close button, and
 * shows it. The close button's uniwebview link comes back through OnReceivedMessage, which
 * destroys the WebView-tagged object. AddToWishlist and DeleteWishlistItem keep three things in
 * step: the rows under WishlistContentHolder named by SKU, the DatabaseScript records, and the
 * WishNum counters shown in three headers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Text.RegularExpressions;
using System;
using Facebook.Unity;

public partial class Main : MonoBehaviour
{
	/// <summary>
	/// The web view is created before the download starts. Regular expressions then clean the
	/// downloaded text in order: they remove the script wrapper, drop every fixed height and width
	/// attribute or style, give images a 100% max-width so content fits the screen, remove div
	/// blocks that mention the site's domain, point all links at #, and turn the escaped apostrophe
	/// back into a plain one.
	/// </summary>
	IEnumerator ShowDescription (string SKU, string Title) {
		Audio.clip = Click;
		Audio.Play ();
		UniWebViewLoaded = true;
		SetCloseAction (SKU);
		
		UniWebView webView = CreateWebView ();
		string url = "http://desc.aliexpress.com/getDescModuleAjax.htm?productId=" + SKU;
		
		WWW DescriptionWebsite = new WWW (url);
		
		yield return DescriptionWebsite;
		
		string AliDescHtml = DescriptionWebsite.text;
		
		AliDescHtml = Regex.Replace (AliDescHtml, "window.productDescription='", string.Empty);
		AliDescHtml = Regex.Replace (AliDescHtml, "';", string.Empty);
		AliDescHtml = Regex.Replace (AliDescHtml, "height=\"[\\s\\S]*?\"", string.Empty);
		AliDescHtml = Regex.Replace (AliDescHtml, "width=\"[\\s\\S]*?\"", string.Empty);
		AliDescHtml = Regex.Replace (AliDescHtml, "height:[\\s\\S]*?;", string.Empty);
		AliDescHtml = Regex.Replace (AliDescHtml, "width:[\\s\\S]*?;", string.Empty);
		AliDescHtml = Regex.Replace (AliDescHtml, "<img ", "<img style=\"max-width:100%;\"");
		AliDescHtml = Regex.Replace (AliDescHtml, "<div[\\s\\S]*?aliexpress.com[\\s\\S]*?<\\/div>", string.Empty);
		AliDescHtml = Regex.Replace (AliDescHtml, "href=\"[\\s\\S]*?\"", "href=\"#\"");
		AliDescHtml = Regex.Replace (AliDescHtml, "href='[\\s\\S]*?'", "href=\"#\"");
		AliDescHtml = Regex.Replace (AliDescHtml, "\\\\&#39;", "'");
		
		// The header is fixed to the top. The title is inserted as given and clamped to three
		// lines, and the content starts 65 pixels down so that it sits below the header.
		string DescHtml = "<html>";
		DescHtml += "<head>";
		DescHtml += "<link href='https://fonts.googleapis.com/css?family=Roboto' rel='stylesheet' type='text/css'>";
		DescHtml += "</head>";
		DescHtml += "<body style=\"margin:0; max-width:" + Screen.width + "; padding:0; \">";
		DescHtml += "<div id=\"header_container\" style=\"height:70px; max-width:" + Screen.width + ";\">";
		DescHtml += "   <div id=\"header\" style=\"position:fixed; height:65px; width:100%; background-color:#0288d1; margin:0; padding:0; top:0px;  font-family: 'Roboto', sans-serif; font-size:14px;\">";
		DescHtml += "	<div id=\"title\" style=\"display: block; overflow:hidden; text-overflow: ellipsis; display: -webkit-box; -webkit-box-orient: vertical; -webkit-line-clamp: 3; float:left; max-height:54px; line-height:18px; color:#fff; padding-left:10px; margin:0px 60px 10px 0px; position: absolute; top:50%; transform: translate(0, -50%);\">" + Title + "</div>";
		// The close button navigates to the uniwebview scheme with path action and argument
		// close=y, which UniWebView hands to OnReceivedMessage instead of loading.
		DescHtml += "	<div id=\"close\" style=\"z-index:10; float:right; width:50px; background-color:#81d4fa;\"><button style=\"width:100%; height:100%; border:0px; background-color:#81d4fa; background: url(http://www.shopapp.example/mobile_app/images/close.png); background-position:center; background-repeat:no-repeat; background-size:20px 20px;\" onclick=\"location.href='uniwebview://action?close=y';\"></button></div>";
		DescHtml += "	<div id=\"dropshadow\" style=\"clear:both; margin-top:65; position:fixed; height:5px; width:100%;\"><img src=\"http://www.shopapp.example/mobile_app/images/DropShadowBottom.png\" style=\"height:5px; width:100%;\"></div>";
		DescHtml += "</div>";
		DescHtml += "<div id=\"content\" style=\"margin-top:65px; max-width:" + Screen.width + "; clear:both;\">";
		DescHtml += AliDescHtml;
		DescHtml += "</div>";
		DescHtml += "</body>";
		DescHtml += "</html>";
		DescHtml = DescHtml.Trim ();	
		
		// The HTML is loaded even when the description is empty. In that case the web view stays
		// hidden and the NoDescription popup plays in its place.
		webView.LoadHTMLString (DescHtml, null);
		// The page around the description is never empty, so the description itself decides.
		if (AliDescHtml.Trim () != string.Empty) {
			webView.Show (true, UniWebViewTransitionEdge.None, 0.4f, null);
		} else {
			GameObject.Find ("MessageCanvas/NoDescription").GetComponent<Animation> ().Play ("Popup");
			while(GameObject.Find ("MessageCanvas/NoDescription").GetComponent<Animation> ().IsPlaying ("Popup")) {
				OptimizeFPSScript.IncreaseFPS ();
				yield return null;
			}
		}
		yield return null;
	}
		
	/// <summary>
	/// Reuses the object named WebView if it exists, but always adds a new UniWebView component.
	/// Setting tag on the component sets the GameObject's tag, which OnReceivedMessage uses to find
	/// and destroy the whole object.
	/// </summary>
	UniWebView CreateWebView() {
		GameObject webObject = GameObject.Find("WebView");
		if (webObject == null) {
			webObject = new GameObject("WebView");
		}
		
		UniWebView webView = webObject.AddComponent <UniWebView> ();
		// The OnReceivedMessage event is raised when a message is received from web view.
		// You can define any customzied message and send it from web view.
		// To tell UniWebView show the message, set the reference to your MessageRecievedMethod.
		webView.OnReceivedMessage += OnReceivedMessage;
		webView.SetShowSpinnerWhenLoading (true);
		webView.toolBarShow = false;
		webView.insets = new UniWebViewEdgeInsets (0, 0, 0, 0);
		webView.tag = "WebView";
		return webView;
	}
	
	void OnReceivedMessage(UniWebView webView, UniWebViewMessage message) {
		// Only the close action is handled. Destroying the tagged GameObject removes the web view
		// together with every UniWebView added to it.
		if (string.Equals (message.path, "action") && message.args ["close"] == "y") {
			Audio.clip = Close;
			Audio.Play ();
			Destroy (GameObject.FindGameObjectWithTag ("WebView"));
		}

	}

	/// <summary>
	/// Wishlist rows are named by SKU, so an existing row means a duplicate: Boop plays, the
	/// AlreadyInWishlist popup is shown, and no database call is made.
	/// </summary>
	IEnumerator AddToWishlist(string SKU, string ImageURL) {
		if (GameObject.Find ("WishlistContentHolder/" + SKU) != null) {
			Audio.clip = Boop;
			Audio.Play();
			GameObject.Find ("MessageCanvas/AlreadyInWishlist").GetComponent<Animation>().Play ("Popup");
			while(GameObject.Find ("MessageCanvas/AlreadyInWishlist").GetComponent<Animation>().IsPlaying ("Popup")) {
				OptimizeFPSScript.IncreaseFPS ();
				yield return null;
			}
			yield break;
		}
		//If the item's SKU is in the product feed.i.e. it's a product feed page, do animation
		if (!ItemPageActive) {
			Audio.clip = Click;
			Audio.Play();
			//Do animation
			GameObject.Find ("ProductListCanvas/ScrollRect/Content/ItemsContainer/" + SKU + "/TitlePriceContainer/PriceWishlistContainer/AddToWishlistButton").GetComponent<Button> ().interactable = false;
			// The list's add button, disabled just above, stays disabled until DeleteWishlistItem
			// turns it back on. A copy of the heart starts where the button's heart is and flies
			// to WishlistHeart.
			GameObject Heart = GameObject.Find ("ProductListCanvas/ScrollRect/Content/ItemsContainer/" + SKU + "/TitlePriceContainer/PriceWishlistContainer/AddToWishlistButton/Heart");
			Vector3 HeartPosition = new Vector3(Heart.transform.position.x, Heart.transform.position.y, Heart.transform.position.z);
			GameObject HeartClone = Instantiate (HeartPrefab);
			HeartClone.transform.SetParent (GameObject.Find ("ProductListCanvas").transform, false);
			HeartClone.transform.position = HeartPosition;

			//Animate its journey to the WishlistHeart
			float Step = 10f;
			// Each pass, MoveTowards moves the heart at most Step times deltaTime and returns the
			// target exactly once it is within reach, which ends the loop. Step grows by 15% per
			// pass (10, then 11.5, then about 13.2), so the heart speeds up. The wait is a tiny
			// fraction of a frame, so each pass takes about one frame.
			while(HeartClone.transform.position != WishlistHeart.transform.position) {
				OptimizeFPSScript.IncreaseFPS ();
				HeartClone.transform.position = Vector3.MoveTowards (HeartClone.transform.position, WishlistHeart.transform.position, Step * Time.deltaTime);
				Step *= 1.15f;
				yield return new WaitForSeconds (0.05f * Time.deltaTime);
			}
			Audio.clip = Ding;
			Audio.Play();
			Destroy (HeartClone);

			// Pulses the header heart from scale 0.25 up to 0.4 in 0.01 steps, then back down to
			// about 0.25.
			float HeartSize = 0.25f;
			while (HeartSize <= 0.4) {
				OptimizeFPSScript.IncreaseFPS ();
				WishlistHeart.transform.localScale = new Vector3 (HeartSize, HeartSize, HeartSize);
				HeartSize += 0.01f;
				yield return new WaitForSeconds (0.05f * Time.deltaTime);
			} 
			HeartSize = 0.4f;
			while (HeartSize >= 0.25) {
				OptimizeFPSScript.IncreaseFPS ();
				WishlistHeart.transform.localScale = new Vector3 (HeartSize, HeartSize, HeartSize);
				HeartSize -= 0.01f;
				yield return new WaitForSeconds (0.05f * Time.deltaTime);
			} 
		}//If the item's SKU is in an item page, show a popup.
		else {
			// On an item page, the button is disabled only while the ItemAddedToWishlist popup
			// plays; the duplicate check at the top stops a second add.
			Audio.clip = Ding;
			Audio.Play();
			GameObject.Find ("ItemCanvas/Item_" + SKU + "/ContentScrollRect/ContentLayoutGroup/ButtonLayout/AddToWishlist").GetComponent<Button> ().interactable = false;
			GameObject.Find ("MessageCanvas/ItemAddedToWishlist").GetComponent<Animation> ().Play ("Popup");
			while(GameObject.Find ("MessageCanvas/ItemAddedToWishlist").GetComponent<Animation> ().IsPlaying ("Popup")) {
				OptimizeFPSScript.IncreaseFPS ();
				yield return null;
			}
			GameObject.Find ("ItemCanvas/Item_" + SKU + "/ContentScrollRect/ContentLayoutGroup/ButtonLayout/AddToWishlist").GetComponent<Button> ().interactable = true;
		}

		// The database add starts without being awaited. The new row is named by SKU so that the
		// duplicate check and later lookups find it.
		StartCoroutine(DatabaseScript.WishlistAdd(SKU, ImageURL));
		GameObject WishlistClone = Instantiate(WishlistPrefab, WishlistPrefab.transform.position, Quaternion.identity);
		WishlistClone.transform.SetParent (GameObject.Find ("WishlistContentHolder").transform, false);
		WishlistClone.name = SKU;
		//Set the image: the product list's, or downloaded when the list has no row for it (opened from the cart, history or wishlist)
		if (GameObject.Find ("ProductListCanvas/ScrollRect/Content/ItemsContainer/" + SKU) != null) {
			GameObject.Find ("WishlistContentHolder/" + SKU + "/ProductImage/Button").GetComponent<RawImage> ().texture = GameObject.Find ("ProductListCanvas/ScrollRect/Content/ItemsContainer/" + SKU + "/ProductImage").GetComponent<RawImage>().texture;
		} else {
			// Without a row in the product list, the image is downloaded and its texture assigned
			// before the WWW is disposed.
			WWW MyImage = new WWW (ImageURL);
			yield return MyImage;
			GameObject.Find ("WishlistContentHolder/" + SKU + "/ProductImage/Button").GetComponent<RawImage> ().texture = MyImage.texture;
			MyImage.Dispose ();
		}
		SetWishlistAction (SKU, ImageURL);
		SetWishlistDeleteAction (SKU);
		
		//Increment number of items the user has in his wishlist
		WishNum++;
		// The product list, item page and wishlist headers all show WishNum; DeleteWishlistItem
		// makes the same three updates.
		GameObject.Find ("ProductListCanvas/Header/Heart/Text").GetComponent<Text> ().text = WishNum.ToString ();
		GameObject.Find ("ItemCanvas/Header/Heart/Text").GetComponent<Text> ().text = WishNum.ToString ();
		GameObject.Find ("WishlistCanvas/WishlistScrollrect/NumItemsBack/Text").GetComponent<Text> ().text = WishNum.ToString () + " items";
	}

	/// <summary>
	/// Everything from the first underscore onward is cut from SKU before ShowProduct runs, so
	/// 12345_2 becomes 12345. CartClick is set before the cart starts hiding.
	/// </summary>
	IEnumerator OpenCartItem(string SKU, string ImageURL) {
		CartClick = true;
		StartCoroutine (CoHideCart ());
		SKU = Regex.Replace (SKU, "_[\\s\\S]*", string.Empty);
		StartCoroutine (ShowProduct (SKU, ImageURL));
		yield return null;
	}

	/// <summary>
	/// Does the same as OpenCartItem, but comes from order history, which is closed through
	/// HideOrderHistory.
	/// </summary>
	IEnumerator OpenHistoryItem(string SKU, string ImageURL) {
		HistoryClick = true;
		HideOrderHistory ();
		SKU = Regex.Replace (SKU, "_[\\s\\S]*", string.Empty);
		StartCoroutine (ShowProduct (SKU, ImageURL));
		yield return null;
	}

	/// <summary>
	/// AddToWishlist names wishlist rows with the plain SKU, so nothing is cut here.
	/// </summary>
	IEnumerator OpenWishlistItem(string SKU, string ImageURL) {
		WishlistClick = true;
		StartCoroutine (CloseWishlistCo ());
		StartCoroutine (ShowProduct (SKU, ImageURL));
		yield return null;
	}

	/// <summary>
	/// Re-enables the add button wherever the product still has a row, either in the product list
	/// or in the inactive pool's TopItems, then removes the wishlist row and the database record.
	/// When the count reaches zero, the wishlist closes.
	/// </summary>
	IEnumerator DeleteWishlistItem(string SKU) {
		Audio.clip = Click;
		Audio.Play ();

		if (GameObject.Find ("ProductListCanvas/ScrollRect/Content/ItemsContainer/" + SKU) != null) {
			GameObject.Find ("ProductListCanvas/ScrollRect/Content/ItemsContainer/" + SKU + "/TitlePriceContainer/PriceWishlistContainer/AddToWishlistButton").GetComponent<Button> ().interactable = true;
		}
		if(GameObject.Find ("InactivePool(Clone)/TopItems/" + SKU) != null) {
			GameObject.Find ("InactivePool(Clone)/TopItems/" + SKU + "/TitlePriceContainer/PriceWishlistContainer/AddToWishlistButton").GetComponent<Button> ().interactable = true;
		}
		Destroy (GameObject.Find ("WishlistContentHolder/" + SKU));

		StartCoroutine (DatabaseScript.WishlistDelete (SKU));

		WishNum--;
		GameObject.Find ("ProductListCanvas/Header/Heart/Text").GetComponent<Text> ().text = WishNum.ToString ();
		GameObject.Find ("ItemCanvas/Header/Heart/Text").GetComponent<Text> ().text = WishNum.ToString ();
		GameObject.Find ("WishlistCanvas/WishlistScrollrect/NumItemsBack/Text").GetComponent<Text> ().text = WishNum.ToString () + " items";

		if (WishNum == 0) {
			StartCoroutine (CloseWishlistCo ());
		}
		yield return null;
	}

	/// <summary>
	/// After the fade-out, the item page is destroyed by its ItemPage tag and ItemPageActive is
	/// cleared, so AddToWishlist goes back to the flying-heart path; the product list's raycaster
	/// is switched back on.
	/// </summary>
	IEnumerator CloseItemPage() {
		Audio.clip = Close;
		Audio.Play();
		CurrentPage = "ProductList";
		GameObject.Find ("ItemCanvas").GetComponent<Animation> ().Play ("FadeOut");
		while(GameObject.Find ("ItemCanvas").GetComponent<Animation> ().IsPlaying ("FadeOut")) {
			OptimizeFPSScript.IncreaseFPS ();
			yield return null;
		}
		GameObject.Find("ItemCanvas").GetComponent<CanvasGroup> ().blocksRaycasts = false;
		Destroy (GameObject.FindWithTag ("ItemPage"));
		ItemPageActive = false;
		ProductListCanvas.GetComponent<GraphicRaycaster> ().enabled = true;
		yield return null;
	}
}
