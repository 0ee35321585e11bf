using UnityEngine;
using UniStripe;

public class UniStripeDemo : MonoBehaviour
{
  private string _cardNumber = string.Empty;
  private string _expMonth = string.Empty;
  private string _expYear = string.Empty;
  private string _cvc = string.Empty;

  /// <summary>
  /// Stripe's test card, expiring in October of next year so that it is always good.
  /// </summary>
  private Card _defaultTestCard = new Card("4242424242424242", 10, System.DateTime.Now.Year + 1, "123");

  private bool _validCard;
  private bool _validCardNumber;
  private bool _validExpMonth;
  private bool _validExpYear;
  private bool _validCVC;
  private bool _validated;
  private CardBrand _cardBrand = CardBrand.Unknown;

  public GUISkin skin;

  private string _token;
  private UniStripeError _error;

  /// <summary>
  /// IMGUI calls this several times per frame, once for layout and once for each event. A Button
  /// returns true only on its click event.
  /// </summary>
  void OnGUI()
  {
    GUI.skin = skin;
    // Tokens need the native plugin, so other platforms get only this notice. This return comes
    // before StartDrawUI, so no layout group is left open.
    if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android)
    {
      GUILayout.Label("Sorry, but UniStripe only works in a real device.");
      GUILayout.Label("Please build your project to an iOS/Android device and try again.");

      return;
    }

    StartDrawUI();

    if (GUILayout.Button("Create Token With Default Test Card"))
    {
      // Clears the previous result so that only this request's token or error is shown. The
      // callbacks arrive later and each sets one of them.
      _token = null;
      _error = null;

      UniStripeManager.instance.CreateToken(
        _defaultTestCard,
        delegate(Token token)
        {
          _token = token.tokenId;
          Debug.Log("[UniStripe] Got Token: " + _token);
        },
        delegate(UniStripeError error)
        {
          _error = error;
          Debug.Log("[UniStripe] Encountered an error: " + _error.type);
          Debug.Log("[UniStripe] Error Message: " + _error.message);
        });
    }

    GUILayout.Box("Customized Card");

    GUILayout.BeginHorizontal();
    GUILayout.Label("Card Number:", GUILayout.ExpandWidth(false));
    _cardNumber =
      GUILayout.TextField(_cardNumber, GUILayout.Width(500));
    GUILayout.EndHorizontal();

    GUILayout.BeginHorizontal();
    GUILayout.Label("Expired Month/Year:", GUILayout.ExpandWidth(false));
    _expMonth =
      GUILayout.TextField(_expMonth, GUILayout.Width(100));
    GUILayout.Label("/", GUILayout.ExpandWidth(false));
    _expYear =
      GUILayout.TextField(_expYear, GUILayout.Width(100));
    GUILayout.EndHorizontal();

    GUILayout.BeginHorizontal();
    GUILayout.Label("CVC:", GUILayout.ExpandWidth(false));
    _cvc =
      GUILayout.TextField(_cvc, GUILayout.Width(100));
    GUILayout.EndHorizontal();

    GUILayout.BeginHorizontal();
    if (GUILayout.Button("Verify Customized Card"))
    {
      int expMonth = -1;
      int expYear = -1;

      // Both fields must parse as integers before a Card is built. Otherwise only an error is
      // logged, and earlier results stay on screen.
      if (int.TryParse(_expMonth, out expMonth) && int.TryParse(_expYear, out expYear))
      {
        Card card = new Card(_cardNumber, expMonth, expYear, _cvc);
        
        // ValidateCard combines the number, expiry and CVC checks. The single results below show
        // which of them failed.
        _validCard = card.ValidateCard();
        _validCardNumber = card.ValidateNumber();
        _validExpMonth = card.ValidateExpMonth();
        _validExpYear = card.ValidateExpYear();
        _validCVC = card.ValidateCVC();
        _cardBrand = card.brand;

        _validated = true;
      }
      else
      {
        Debug.LogError("Input Expired Month/Year is not valid.");
      }
    }

    if (GUILayout.Button("Reset"))
    {
      _cardNumber = string.Empty;
      _expMonth = string.Empty;
      _expYear = string.Empty;
      _cvc = string.Empty;
      _validCard = false;
      _validCardNumber = false;
      _validExpMonth = false;
      _validExpYear = false;
      _validCVC = false;
      _cardBrand = CardBrand.Unknown;
      _validated = false;
      _token = null;
      _error = null;
    }
    GUILayout.EndHorizontal();

    if (_validated)
    {
      GUILayout.Label("Valid Card: " + _validCard);
      GUILayout.Label("Valid Card Number: " + _validCardNumber);
      GUILayout.Label("Card Brand: " + _cardBrand);
      GUILayout.Label("Valid Exp. Month: " + _validExpMonth);
      GUILayout.Label("Valid Exp. Year: " + _validExpYear);
      GUILayout.Label("Valid CVC: " + _validCVC);
    }

    if (GUILayout.Button("Create Token With Customized Card"))
    {
      _token = null;
      _error = null;

      int expMonth = -1;
      int expYear = -1;

      // Same parse rule as the Verify button. No local validation runs before the token request.
      if (int.TryParse(_expMonth, out expMonth) && int.TryParse(_expYear, out expYear))
      {
        Card card = new Card(_cardNumber, expMonth, expYear, _cvc);
        
        UniStripeManager.instance.CreateToken(
          card,
          delegate(Token token)
          {
            _token = token.tokenId;
            Debug.Log("[UniStripe] Got Token: " + _token);
          },
          delegate(UniStripeError error)
          {
            _error = error;
            Debug.Log("[UniStripe] Encountered an error: " + _error.type);
            Debug.Log("[UniStripe] Error Message: " + _error.message);
          });
      }
      else
      {
        Debug.LogError("Input Expired Month/Year is not valid.");
      }
    }

    if (_token != null)
    {
      GUILayout.Label("Got Token: " + _token);
    }

    if (_error != null)
    {
      GUILayout.Label("Error happened: " + _error.type);
      GUILayout.Label("Error message: " + _error.message);
    }

    EndDrawUI();
  }

  /// <summary>
  /// Must be paired with EndDrawUI in the same OnGUI pass. The flexible spaces centre the column on
  /// the screen.
  /// </summary>
  private void StartDrawUI()
  {
    GUILayout.BeginArea(new Rect(0f, 0f, Screen.width, Screen.height));
    GUILayout.FlexibleSpace();
    GUILayout.BeginHorizontal();
    GUILayout.FlexibleSpace();
    GUILayout.BeginVertical();
  }

  /// <summary>
  /// Closes the groups in reverse order of StartDrawUI.
  /// </summary>
  private void EndDrawUI()
  {
    GUILayout.EndVertical();
    GUILayout.FlexibleSpace();
    GUILayout.EndHorizontal();
    GUILayout.FlexibleSpace();
    GUILayout.EndArea();
  }

}
