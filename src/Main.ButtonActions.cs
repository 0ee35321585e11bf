/*
 * Binds UI buttons to the item, wishlist, cart and order-history actions of Main. Each method
 * finds one button by a hierarchy path built from the SKU and other values. It then attaches a
 * click handler that starts a coroutine, or, for cart deletion, calls a method directly. The
 * handler captures the method's arguments, so a click acts on the values passed when the binding
 * was made. The button must already exist under that path when the method is called, because the
 * found object is used without a null check.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public partial class Main : MonoBehaviour {
  /////////////////////////////////////////////////////////////////////
  // UI logic functions
  /////////////////////////////////////////////////////////////////////

  private void SetCloseAction(string SKU) {
    // The path is fixed, so one close button serves every item page. Clearing its listeners first
    // leaves exactly one close handler, however often this runs.
    var CloseButton = GameObject.Find("ItemCanvas/Header/CloseButton").GetComponent<Button>();

    CloseButton.onClick.RemoveAllListeners();
    CloseButton.onClick.AddListener(delegate {
      StartCoroutine(CloseItemPage());
    });
  }

  private void SetChoiceAction(string SKU, string title, string ImageURL, string Shipping, string SkuProducts, string PropertyListBlock, int OptionNum, string SkuPropertyName, string PropertyValueId, string PropertyValueName, string skuPropertyImageSummPath, string skuColorValue) {
    // The button is the option named by PropertyValueName inside the SkuPropertyName group of the
    // item's footer. For example, SKU "X", group "Color" and value "Red" resolve to
    // Item_X/Footer/Color/.../Red.
    var ChoiceButton = GameObject.Find("Item_" + SKU + "/Footer/" + SkuPropertyName + "/OptionChoices/OptionChoicesScrollRect/OptionChoicesLayoutGroup/" + PropertyValueName).GetComponent<Button>();

    // Listeners are not cleared here. Calling this again for the same option adds another
    // SelectOption handler, and one click then starts each of them.
    ChoiceButton.onClick.AddListener(delegate {
      StartCoroutine(SelectOption(SKU, title, ImageURL, Shipping, SkuProducts, PropertyListBlock, OptionNum, SkuPropertyName, PropertyValueId, PropertyValueName, skuPropertyImageSummPath, skuColorValue));
    });

  }

  public void SetWishlistAction(string SKU, string ImageURL) {
    var WishlistAction = GameObject.Find("WishlistContentHolder/" + SKU + "/ProductImage").GetComponent<Button>();

    WishlistAction.onClick.RemoveAllListeners();
    WishlistAction.onClick.AddListener(delegate {
      StartCoroutine(OpenWishlistItem(SKU, ImageURL));
    });
  }
  public void SetShareItemAction(string SKU, string ImageURL, string Title) {
    var ShareItemAction = GameObject.Find("Item_" + SKU + "/ContentScrollRect/ContentLayoutGroup/ButtonLayout/Share").GetComponent<Button>();

    ShareItemAction.onClick.RemoveAllListeners();
    ShareItemAction.onClick.AddListener(delegate {
      StartCoroutine(ShareItem(SKU, ImageURL, Title));
    });
  }

  public void SetWishlistDeleteAction(string SKU) {
    var WishlistDeleteAction = GameObject.Find("WishlistContentHolder/" + SKU + "/DeleteButton").GetComponent<Button>();

    WishlistDeleteAction.onClick.RemoveAllListeners();
    WishlistDeleteAction.onClick.AddListener(delegate {
      StartCoroutine(DeleteWishlistItem(SKU));
    });
  }
  public void SetWishlistButtonAction(string SKU, string ImageURL) {
    var AddItemButton = GameObject.Find("Item_" + SKU + "/ContentScrollRect/ContentLayoutGroup/ButtonLayout/AddToWishlist").GetComponent<Button>();

    AddItemButton.onClick.RemoveAllListeners();
    AddItemButton.onClick.AddListener(delegate {
      StartCoroutine(AddToWishlist(SKU, ImageURL));
    });
  }
  public void SetCartButtonAction(string SKU, string ImageURL) {
    var CartItemButton = GameObject.Find("CartItemsContainer/" + SKU + "/ProductImage").GetComponent<Button>();

    CartItemButton.onClick.RemoveAllListeners();
    CartItemButton.onClick.AddListener(delegate {
      StartCoroutine(OpenCartItem(SKU, ImageURL));
    });
  }
  public void SetCartDeleteAction(string SKU) {
    var CartDeleteAction = GameObject.Find("CartItemsContainer/" + SKU + "/OptionsContainer/PriceQtyDelete/Delete").GetComponent<Button>();

    CartDeleteAction.onClick.RemoveAllListeners();
    CartDeleteAction.onClick.AddListener(delegate {
      // Unlike the other bindings, this runs DeleteCartItem directly inside the click rather than
      // starting it as a coroutine.
      DeleteCartItem(SKU);
    });
  }
  public void SetOrderHistoryButtonAction(string SKU, string ImageURL) {
    var OrderHistoryItemButton = GameObject.Find("OrderHistoryCanvas/ScrollRect/Container/" + SKU + "/ProductImage").GetComponent<Button>();

    // Everything from the first underscore to the end is dropped, so "ABC_red" becomes "ABC". The
    // row is found by its full name above; the OpenHistoryItem call uses the shortened value. A
    // SKU with no underscore is left as it is.
    SKU = Regex.Replace(SKU, @"_[\s\S]*", string.Empty);

    OrderHistoryItemButton.onClick.RemoveAllListeners();
    OrderHistoryItemButton.onClick.AddListener(delegate {
      StartCoroutine(OpenHistoryItem(SKU, ImageURL));
    });
  }
  public void SetShowDescriptionAction(string SKU, string Title) {
    var ShowDescriptionButton = GameObject.Find("Item_" + SKU + "/ContentScrollRect/ContentLayoutGroup/ButtonLayout/ViewFullDescription").GetComponent<Button>();

    ShowDescriptionButton.onClick.RemoveAllListeners();
    ShowDescriptionButton.onClick.AddListener(delegate {
      StartCoroutine(ShowDescription(SKU, Title));
    });
  }
  public void SetZoomImageButtonAction(string SKU, string ImageURL, int ScrollImageIndex) {
    // ScrollImageIndex is appended to "ScrollImage" to form the child name, so index 2 targets
    // ScrollImage2. The same index is passed on to ZoomImage. Listeners are not cleared, so
    // repeated calls add further handlers.
    var ZoomImageButton = GameObject.Find("Item_" + SKU + "/ContentScrollRect/ContentLayoutGroup/ImageScrollRect/ImagesLayoutGroup/ScrollImage" + ScrollImageIndex).GetComponent<Button>();

    ZoomImageButton.onClick.AddListener(delegate {
      StartCoroutine(ZoomImage(SKU, ImageURL, ScrollImageIndex));
    });
  }
  public void SetThumbZoomAction(string SKU, string SkuPropertyName, string PropertyValueName, string skuPropertyImagePath) {
    // This path is the same one SetChoiceAction builds. If both are called for the same option,
    // the button holds both handlers, and one click starts both SelectOption and ZoomThumbImage.
    var ThumbZoomImageButton = GameObject.Find("Item_" + SKU + "/Footer/" + SkuPropertyName + "/OptionChoices/OptionChoicesScrollRect/OptionChoicesLayoutGroup/" + PropertyValueName).GetComponent<Button>();
    ThumbZoomImageButton.onClick.AddListener(delegate {
      StartCoroutine(ZoomThumbImage(SKU, skuPropertyImagePath));
    });
  }

}
