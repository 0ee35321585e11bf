using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Globalization;

using UnityEngine;

namespace UniStripe {
  /// <summary>
  /// Stores the fields as given. The brand is worked out again from the number's prefix each time
  /// it is read.
  /// </summary>
  public class Card
  {
    private const int MAX_LENGTH_STANDARD = 16;

    private const int MAX_LENGTH_AMERICAN_EXPRESS = 15;
    private const int MAX_LENGTH_DINERS_CLUB = 14;

    #region eg AMEX: 3XXXXXXXXXXXXXX, 15 digits
    /// <summary>
    /// Prefix lists are checked in the order of GetCardBrand, and the first match wins. "37" also
    /// appears under Diners Club but resolves to Amex.
    /// </summary>
    private string[] PREFIXES_AMERICAN_EXPRESS = new string[]{"34", "37"};
    #endregion

    #region eg CA: 65XXXXXXXXXXXX, 16 digits
    /// <summary>
    /// "622" is checked here before UnionPay's "62", so 622… numbers count as Discover and other
    /// 62… numbers as UnionPay.
    /// </summary>
    private string[] PREFIXES_DISCOVER = new string[]{"60", "622", "64", "65"};
    #endregion

    #region eg JCB1: 35XXXXXXXXXXXXXX, JCB2: 2131/1800XXXXXXXXXXX, 16/15 digits
    private string[] PREFIXES_JCB = new string[]{"35"};
    #endregion

    #region  eg Diners Club: 36XXXXXXXXXXXX / Carte Blanche: 302XXXXXXXXXXXX, 14 digits
    private string[] PREFIXES_DINERS_CLUB = new string[]{"300", "301", "302", "303", "304", "305", "309", "36", "38", "37", "39"};
    #endregion

    #region eg VISA: 4XXXXXXXXXXXXXXX, 16 digits
    private string[] PREFIXES_VISA = new string[]{"4"};
    #endregion

    #region eg Master Card: 51XXXXXXXXXXXXXX, 16 digits
    private string[] PREFIXES_MASTERCARD = new string[]{"50", "51", "52", "53", "54", "55"};
    #endregion

    #region eg UnionPay: 62XXXXXXXXXXXXXXXX, 16-19 digits
    private string[] PREFIXES_UNIONPAY = new string[]{"62"};
    #endregion

    #region Helper Object
    internal Dictionary<string, object> ToDictionary()
    {
      Dictionary<string, object> dictionary = new Dictionary<string, object>();
      dictionary.Add("number", number);
      dictionary.Add("expMonth", expMonth);
      dictionary.Add("expYear", expYear);
      dictionary.Add("cvc", cvc);
      return dictionary;
    }

    /// <summary>
    /// Returns null for JSON that is not an object. It also returns null, after logging, when a key
    /// is missing, because the indexer throws.
    /// </summary>
    internal static Card FromString(string cardString)
    {
      try
      {
        var parsedObject = Json.Deserialize(cardString) as Dictionary<string, object>;
        if (parsedObject != null)
        {
          string number = parsedObject["number"] as string;
          int expMonth = 0;
          // Reads the month stored as a string or, as ToJson writes it, as a number. Anything
          // else leaves 0.
          int.TryParse(Convert.ToString(parsedObject["expMonth"], CultureInfo.InvariantCulture), out expMonth);
          int expYear = 0;
          int.TryParse(Convert.ToString(parsedObject["expYear"], CultureInfo.InvariantCulture), out expYear);
          string cvc = parsedObject["cvc"] as string;

          return new Card(number, expMonth, expYear, cvc);
        }
      }
      catch (Exception ex)
      {
        Debug.LogException(ex);
        return null;
      }

      return null;
    }

    internal string ToJson()
    {
      return Json.Serialize(ToDictionary());
    }
    #endregion

    /// <summary>
    /// Static and shared by all cards. GetCardBrand sets it as a side effect, including through the
    /// brand property.
    /// </summary>
    public static string MyCardBrand;

    public Card(string number, int expMonth, int expYear, string cvc)
    {
      this.number = number;
      this.expMonth = expMonth;
      this.expYear = expYear;
      this.cvc = cvc;
    }

    public string number { get; private set; }
    
    public int expMonth { get; private set; }
    
    public int expYear { get; private set; }

    public string cvc { get; private set; }

    public CardBrand brand
    { 
      get
      {
        return GetCardBrand();
      }
    }

    public bool ValidateCard()
    {
      // The CVC check is skipped only when cvc is null. An empty string still fails ValidateCVC.
      if (cvc == null)
      {
        return ValidateNumber() && ValidateExpiryDate();
      }

      return ValidateNumber() && ValidateExpiryDate() && ValidateCVC();
    }

    public bool ValidateExpiryDate()
    {
      if (!ValidateExpMonth())
      {
        return false;
      }

      if (!ValidateExpYear())
      {
        return false;
      }

      // A card stays valid through its whole expiry month.
      return !DateUtils.HasMonthPassed(expYear, expMonth);
    }

    public bool ValidateNumber()
    {
      if (string.IsNullOrEmpty(number))
      {
        return false;
      }

      // Remove any spaces
      string numericOnlyNumber = Regex.Replace(number.Trim(), @"\s+|-", string.Empty);

      if (string.IsNullOrEmpty(numericOnlyNumber) || (!TextUtils.IsDigitsOnly(numericOnlyNumber)))
      {
        return false;
      }

      if (!IsValidLuhnNumber(numericOnlyNumber))
      {
        return false;
      }

      // Amex must have exactly 15 digits and Diners Club exactly 14. Every other brand, including
      // UnionPay and Unknown, must have 16.
      if (brand == CardBrand.Amex)
      {
        return numericOnlyNumber.Length == MAX_LENGTH_AMERICAN_EXPRESS;
      }
      else if (brand == CardBrand.DinersClub)
      {
        return numericOnlyNumber.Length == MAX_LENGTH_DINERS_CLUB;
      }

      return numericOnlyNumber.Length == MAX_LENGTH_STANDARD;
    }

    private bool IsValidLuhnNumber(string number)
    {
      // isOdd is flipped before first use, so the rightmost digit is not doubled and the second
      // from the right is.
      bool isOdd = true;
      int sum = 0;
      
      char[] digitsArray = number.ToCharArray();
      for (int index = digitsArray.Length - 1; index >= 0; index--)
      {
        char digitChar = digitsArray[index];
        if (!char.IsDigit(digitChar))
        {
          return false;
        }
        int digit = int.Parse("" + digitChar);
        
        isOdd = !isOdd;
        
        if (isOdd)
        {
          digit *= 2;
        }
        
        // A doubled digit above 9 loses 9, for example 8 → 16 → 7. For 4242424242424242, eight 2s
        // plus eight doubled 4s give 16 + 64 = 80, which passes.
        if (digit > 9 )
        {
          digit -= 9;
        }
        
        sum += digit;
      }

      return sum % 10 == 0;
    }

    public bool ValidateExpMonth()
    {
      return (expMonth >= 1 && expMonth <= 12);
    }

    public bool ValidateExpYear()
    {
      return !DateUtils.HasYearPassed(expYear);
    }

    public bool ValidateCVC()
    {
      if (string.IsNullOrEmpty(cvc))
      {
        return false;
      }

      string normalizedCvc = cvc.Trim();

      bool valid = false;
      switch (brand)
      {
        // Amex and unrecognised brands accept 3 or 4 digits. All other brands accept exactly 3.
        case CardBrand.Amex:
        case CardBrand.Unknown:
          valid = (normalizedCvc.Length == 3 || normalizedCvc.Length == 4);
          break;
        default:
          valid = normalizedCvc.Length == 3;
          break;
      }

      if (!TextUtils.IsDigitsOnly(normalizedCvc) || !valid)
      {
        return false;
      }
      
      return true;
    }

    public CardBrand GetCardBrand()
    {
      if (string.IsNullOrEmpty(this.number))
      {
        MyCardBrand = string.Empty;
        return CardBrand.Unknown;
      }
      
      if (TextUtils.HasAnyPrefix(this.number, PREFIXES_AMERICAN_EXPRESS))
      {
        MyCardBrand = "Amex";
        return CardBrand.Amex;
      }
      
      if (TextUtils.HasAnyPrefix(this.number, PREFIXES_DISCOVER))
      {
        MyCardBrand = "Discover";
        return CardBrand.Discover;
      }
      
      if (TextUtils.HasAnyPrefix(this.number, PREFIXES_JCB))
      {
        MyCardBrand = "JCB";
        return CardBrand.JCB;
      }
      
      if (TextUtils.HasAnyPrefix(this.number, PREFIXES_DINERS_CLUB))
      {
        MyCardBrand = "Diners";
        return CardBrand.DinersClub;
      }
      
      if (TextUtils.HasAnyPrefix(this.number, PREFIXES_VISA))
      {
        MyCardBrand = "Visa";
        return CardBrand.Visa;
      }
      
      if (TextUtils.HasAnyPrefix(this.number, PREFIXES_MASTERCARD))
      {
        MyCardBrand = "MasterCard";
        return CardBrand.MasterCard;
      }
      
      if (TextUtils.HasAnyPrefix(this.number, PREFIXES_UNIONPAY))
      {
        MyCardBrand = "UnionPay";
        return CardBrand.UnionPay;
      }
      
      MyCardBrand = string.Empty;
      return CardBrand.Unknown;
    }
  }
}
