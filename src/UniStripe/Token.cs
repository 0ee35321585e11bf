/*
 * Holds a card token parsed from a JSON string and turns it back into a dictionary or JSON.
 * FromString reads the keys tokenId, liveMode, card and created, and returns null when parsing
 * throws or the JSON is not an object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UniStripe
{
    public class Token
    {
        public Token () { }
        public string tokenId { get; private set; }
        public bool liveMode { get; private set; }
        public Card card { get; private set; }

        public DateTime created { get; private set; }

        #region Bridge & For C#

        internal static Token FromString (string tokenString) {

            try {
                var dic = Json.Deserialize(tokenString) as Dictionary<string, object>;
                Debug.Log("dic:" + dic);
                if (dic != null) 
                {
                    Token token = new Token();
                    token.tokenId = dic["tokenId"] as string;
                    // Any nonzero integer liveMode means true; 0 means false.
                    token.liveMode = Convert.ToInt32(dic["liveMode"]) == 0 ? false : true;
                    token.card = Card.FromString(dic["card"] as string);
                    string created = dic["created"] as string;
                    // created must be a four-digit year, month and day, then a 24-hour hour and
                    // minute; seconds or any other layout throw, and the method returns null.
                    token.created = DateTime.ParseExact(created, "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
                    return token;
                }

            } catch (Exception e) {
                Debug.LogException(e);
                return null;
            }
            return null;
        }

        internal string ToJson () 
        {
            return Json.Serialize(ToDictionary());
        }

        internal Dictionary<string, object> ToDictionary () 
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("tokenId", tokenId);
            dic.Add("liveMode", liveMode);
            // card must be set, since its own dictionary is nested here.
            dic.Add("card", card.ToDictionary());
            dic.Add("created", created.ToString());

            return dic;
        }
        #endregion
    }
}
