/*
 * Turns the option picked in the Country dropdown under CheckoutCanvas into a two-letter ISO
 * 3166-1 country code, then rebuilds the state or province input to suit that country. The
 * zero-based Dropdown.value drives two tests in turn. First a switch sets CountryCode. Then an
 * if/else chain on the same index picks the region input. The StateProv options are cleared first,
 * whatever the index. The nine indices with a region list show the StateProv dropdown, set its
 * caption, read Province, append regions in a fixed order and set a default ProvinceCode; every
 * other index shows StateProvText and sets Province to 1000.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Main : MonoBehaviour {

    //functions
      public void SelectCountry() {
        //figure out what they selected
        int CountryValue = GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/Country").GetComponent<Dropdown>().value;

        //empty province/state dropdown (GameObject.Find sees active objects only, so StateProv and
        //StateProvText, which may be hidden, are found through their parent wherever they are shown or hidden)
        GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer").transform.Find("StateProv").GetComponent<Dropdown>().ClearOptions();

        // The case numbers are positions in the Country dropdown's option list, so the Country
        // options must stay in exactly this order. Inserting, removing or reordering an option
        // shifts every later index and attaches the wrong code to the countries after it.
        switch (CountryValue)
        {
            // The cases run from 0 to 200, one per Country option. A value outside that range
            // matches no case, so CountryCode keeps whatever it held from the last selection.
            case 0:
                // Worked example: a Country value of 0 sets "AF" here. None of the nine region
                // tests below matches 0, so the final else runs. StateProvText is shown,
                // DropDownCountrySelected becomes false and Province becomes 1000. The same path
                // is taken by every index except 6, 24, 32, 82, 86, 88, 113, 179 and 191.
                CountryCode = "AF";
                // break leaves only the switch, not the method. Whatever case ran, control always
                // goes on to the region chain below, which tests CountryValue again by itself. C#
                // does not allow one non-empty case to fall into the next, so exactly one
                // assignment runs for an index from 0 to 200.
                break;
            case 1:
                // The text "AL" is also the default ProvinceCode set in the index-191 branch. The
                // two values are held in different members, so code reading them must know which
                // member it holds; equal strings there do not name the same place.
                CountryCode = "AL";
                break;
            case 2:
                CountryCode = "DZ";
                break;
            case 3:
                CountryCode = "AO";
                break;
            case 4:
                CountryCode = "AI";
                break;
            case 5:
                // The same two letters "AG" are the default ProvinceCode set in the index-86
                // branch. Only CountryCode receives this one, so the overlap does not mix the two
                // members inside this method, but a reader of either member sees the same text.
                CountryCode = "AG";
                break;
            case 6:
                // Index 6 is also the first test in the region chain below. That test fills
                // StateProv with 24 regions and sets a full upper-case region name as
                // ProvinceCode. If the Country options move, this case and that test must both
                // follow the new index.
                CountryCode = "AR";
                break;
            case 7:
                CountryCode = "AM";
                break;
            case 8:
                CountryCode = "AW";
                break;
            case 9:
                // Worked example: value 9 sets "AU". The region chain has no test for 9, so this
                // country gets the free-text StateProvText field, and StateProv is hidden with the
                // empty list left by the ClearOptions call at the top.
                CountryCode = "AU";
                break;
            case 10:
                CountryCode = "AT";
                break;
            case 11:
                CountryCode = "AZ";
                break;
            case 12:
                CountryCode = "BS";
                break;
            case 13:
                CountryCode = "BH";
                break;
            case 14:
                CountryCode = "BB";
                break;
            case 15:
                CountryCode = "BY";
                break;
            case 16:
                CountryCode = "BE";
                break;
            case 17:
                CountryCode = "BZ";
                break;
            case 18:
                CountryCode = "BJ";
                break;
            case 19:
                CountryCode = "BM";
                break;
            case 20:
                CountryCode = "BT";
                break;
            case 21:
                CountryCode = "BO";
                break;
            case 22:
                CountryCode = "BA";
                break;
            case 23:
                CountryCode = "BW";
                break;
            case 24:
                // Index 24 is also matched by the second test in the region chain, which builds a
                // 27-entry list with "AC" as the default ProvinceCode. The number here and the
                // number in that test must change together.
                CountryCode = "BR";
                break;
            case 25:
                // The codes do not run in alphabetical order of the code itself: "VG" falls
                // between "BR" and "BN". The sequence follows the Country option list, so each
                // pair can only be checked against the option shown at that index. Reordering the
                // case blocks has no effect, because each label carries its own index; changing a
                // label or a string does.
                CountryCode = "VG";
                break;
            case 26:
                CountryCode = "BN";
                break;
            case 27:
                CountryCode = "BG";
                break;
            case 28:
                CountryCode = "BF";
                break;
            case 29:
                CountryCode = "BI";
                break;
            case 30:
                CountryCode = "KH";
                break;
            case 31:
                CountryCode = "CM";
                break;
            case 32:
                // Case 32 also opens the region branch further down, so this index and that test
                // must change together.
                CountryCode = "CA";
                break;
            case 33:
                CountryCode = "CV";
                break;
            case 34:
                CountryCode = "KY";
                break;
            case 35:
                CountryCode = "TD";
                break;
            case 36:
                CountryCode = "CL";
                break;
            case 37:
                CountryCode = "CN";
                break;
            case 38:
                CountryCode = "CO";
                break;
            case 39:
                CountryCode = "KM";
                break;
            case 40:
                CountryCode = "CG";
                // "CG" at 40 and "CD" at 41 sit side by side. Nothing in this method ties an
                // option's text to its code, so swapping the two options in the dropdown would
                // swap the codes silently, with no error at run time.
                break;
            case 41:
                CountryCode = "CD";
                break;
            case 42:
                CountryCode = "CK";
                break;
            case 43:
                CountryCode = "CR";
                break;
            case 44:
                CountryCode = "CI";
                break;
            case 45:
                CountryCode = "HR";
                break;
            case 46:
                CountryCode = "CY";
                break;
            case 47:
                CountryCode = "CZ";
                break;
            case 48:
                CountryCode = "DK";
                break;
            case 49:
                CountryCode = "DJ";
                break;
            case 50:
                CountryCode = "DM";
                break;
            case 51:
                CountryCode = "DO";
                break;
            case 52:
                CountryCode = "EC";
                break;
            case 53:
                CountryCode = "EG";
                break;
            case 54:
                CountryCode = "SV";
                break;
            case 55:
                CountryCode = "ER";
                break;
            case 56:
                CountryCode = "EE";
                break;
            case 57:
                CountryCode = "ET";
                break;
            case 58:
                CountryCode = "FK";
                break;
            case 59:
                CountryCode = "FO";
                break;
            case 60:
                CountryCode = "FJ";
                break;
            case 61:
                CountryCode = "FI";
                break;
            case 62:
                // Worked example: value 62 sets "FR". 62 has no region test, so the free-text
                // field is shown. The two cases after it set codes of their own, so those options
                // send their own letters and not "FR".
                CountryCode = "FR";
                break;
            case 63:
                CountryCode = "GF";
                break;
            case 64:
                CountryCode = "PF";
                break;
            case 65:
                CountryCode = "GA";
                break;
            case 66:
                CountryCode = "GM";
                break;
            case 67:
                CountryCode = "GE";
                break;
            case 68:
                // Worked example: value 68 sets "DE". As with most indices,
                // DropDownCountrySelected then becomes false and Province becomes 1000 in the
                // final else.
                CountryCode = "DE";
                break;
            case 69:
                CountryCode = "GI";
                break;
            case 70:
                CountryCode = "GR";
                break;
            case 71:
                CountryCode = "GL";
                break;
            case 72:
                CountryCode = "GD";
                break;
            case 73:
                CountryCode = "GP";
                break;
            case 74:
                CountryCode = "GT";
                break;
            case 75:
                CountryCode = "GN";
                break;
            case 76:
                CountryCode = "GW";
                break;
            case 77:
                CountryCode = "GY";
                break;
            case 78:
                CountryCode = "HN";
                break;
            case 79:
                // Worked example: value 79 sets "HK". The same two steps follow as for any index
                // without a region list: the code is stored, and the region input becomes the
                // free-text field.
                CountryCode = "HK";
                break;
            case 80:
                CountryCode = "HU";
                break;
            case 81:
                CountryCode = "IS";
                break;
            case 82:
                // Index 82 is also tested by the region branch below, so this case and that test
                // stay in step.
                CountryCode = "IN";
                break;
            case 83:
                CountryCode = "ID";
                break;
            case 84:
                CountryCode = "IE";
                break;
            case 85:
                CountryCode = "IL";
                break;
            case 86:
                // Index 86 also opens the region branch that builds the 110-entry list, the
                // longest in the method. Keep this case and that test in step.
                CountryCode = "IT";
                break;
            case 87:
                CountryCode = "JM";
                break;
            case 88:
                // Index 88 is also tested in the region chain, where it builds a 47-entry list and
                // sets "AICHI-KEN" as the default ProvinceCode.
                CountryCode = "JP";
                break;
            case 89:
                CountryCode = "JO";
                break;
            case 90:
                CountryCode = "KZ";
                break;
            case 91:
                CountryCode = "KE";
                break;
            case 92:
                CountryCode = "KI";
                break;
            case 93:
                CountryCode = "KW";
                break;
            case 94:
                CountryCode = "KG";
                break;
            case 95:
                CountryCode = "LA";
                break;
            case 96:
                CountryCode = "LV";
                break;
            case 97:
                CountryCode = "LS";
                break;
            case 98:
                CountryCode = "LI";
                break;
            case 99:
                CountryCode = "LT";
                break;
            case 100:
                CountryCode = "LU";
                break;
            case 101:
                CountryCode = "MK";
                break;
            case 102:
                CountryCode = "MG";
                break;
            case 103:
                CountryCode = "MW";
                break;
            case 104:
                CountryCode = "MY";
                break;
            case 105:
                CountryCode = "MV";
                break;
            case 106:
                CountryCode = "ML";
                break;
            case 107:
                CountryCode = "MT";
                break;
            case 108:
                CountryCode = "MH";
                break;
            case 109:
                CountryCode = "MQ";
                break;
            case 110:
                CountryCode = "MR";
                break;
            case 111:
                CountryCode = "MU";
                break;
            case 112:
                CountryCode = "YT";
                break;
            case 113:
                // Index 113 is also tested in the region chain, where it builds a 32-entry list
                // with "AGS" as the default ProvinceCode, a three-letter form unlike the
                // two-letter defaults of other branches.
                CountryCode = "MX";
                break;
            case 114:
                CountryCode = "FM";
                break;
            case 115:
                CountryCode = "MD";
                break;
            case 116:
                CountryCode = "MC";
                break;
            case 117:
                CountryCode = "MN";
                break;
            case 118:
                CountryCode = "ME";
                break;
            case 119:
                CountryCode = "MS";
                break;
            case 120:
                CountryCode = "MA";
                break;
            case 121:
                CountryCode = "MZ";
                break;
            case 122:
                CountryCode = "NA";
                break;
            case 123:
                CountryCode = "NR";
                break;
            case 124:
                CountryCode = "NP";
                break;
            case 125:
                CountryCode = "NL";
                break;
            case 126:
                CountryCode = "NC";
                break;
            case 127:
                CountryCode = "NZ";
                break;
            case 128:
                CountryCode = "NI";
                break;
            case 129:
                CountryCode = "NE";
                break;
            case 130:
                CountryCode = "NG";
                break;
            case 131:
                CountryCode = "NU";
                break;
            case 132:
                CountryCode = "NF";
                break;
            case 133:
                CountryCode = "NO";
                break;
            case 134:
                CountryCode = "OM";
                break;
            case 135:
                CountryCode = "PW";
                break;
            case 136:
                CountryCode = "PA";
                break;
            case 137:
                CountryCode = "PG";
                break;
            case 138:
                // Worked example: value 138 sets "PY". With no region test for 138, the text field
                // is used and Province becomes 1000.
                CountryCode = "PY";
                break;
            case 139:
                CountryCode = "PE";
                break;
            case 140:
                CountryCode = "PH";
                break;
            case 141:
                CountryCode = "PN";
                break;
            case 142:
                CountryCode = "PL";
                break;
            case 143:
                CountryCode = "PT";
                break;
            case 144:
                CountryCode = "QA";
                break;
            case 145:
                CountryCode = "RE";
                break;
            case 146:
                CountryCode = "RO";
                break;
            case 147:
                CountryCode = "RU";
                break;
            case 148:
                CountryCode = "RW";
                break;
            case 149:
                CountryCode = "WS";
                break;
            case 150:
                CountryCode = "SM";
                break;
            case 151:
                CountryCode = "ST";
                break;
            case 152:
                CountryCode = "SA";
                break;
            case 153:
                CountryCode = "SN";
                break;
            case 154:
                CountryCode = "RS";
                break;
            case 155:
                CountryCode = "SC";
                break;
            case 156:
                CountryCode = "SL";
                break;
            case 157:
                CountryCode = "SG";
                break;
            case 158:
                CountryCode = "SK";
                break;
            case 159:
                CountryCode = "SI";
                break;
            case 160:
                CountryCode = "SB";
                break;
            case 161:
                CountryCode = "SO";
                break;
            case 162:
                CountryCode = "ZA";
                break;
            case 163:
                // Another place where the code order breaks: "KR" follows "ZA". As with the other
                // cases, only the option at index 163 decides whether this pair is right.
                CountryCode = "KR";
                break;
            case 164:
                CountryCode = "ES";
                break;
            case 165:
                CountryCode = "LK";
                break;
            case 166:
                CountryCode = "SH";
                break;
            case 167:
                CountryCode = "KN";
                break;
            case 168:
                CountryCode = "LC";
                break;
            case 169:
                CountryCode = "PM";
                break;
            case 170:
                CountryCode = "VC";
                break;
            case 171:
                CountryCode = "SR";
                break;
            case 172:
                CountryCode = "SJ";
                break;
            case 173:
                CountryCode = "SZ";
                break;
            case 174:
                CountryCode = "SE";
                break;
            case 175:
                // Worked example: value 175 sets "CH". Like most entries it has no region
                // dropdown, so the caption of StateProv is left as ClearOptions left it and the
                // dropdown is hidden.
                CountryCode = "CH";
                break;
            case 176:
                CountryCode = "TW";
                break;
            case 177:
                CountryCode = "TJ";
                break;
            case 178:
                CountryCode = "TZ";
                break;
            case 179:
                // Index 179 is also tested in the region chain, which builds a 78-entry list. For
                // this index ProvinceCode holds a full region name rather than a short code.
                CountryCode = "TH";
                break;
            case 180:
                CountryCode = "TG";
                break;
            case 181:
                CountryCode = "TO";
                break;
            case 182:
                CountryCode = "TT";
                break;
            case 183:
                CountryCode = "TN";
                break;
            case 184:
                CountryCode = "TM";
                break;
            case 185:
                CountryCode = "TC";
                break;
            case 186:
                CountryCode = "TV";
                break;
            case 187:
                CountryCode = "UG";
                break;
            case 188:
                CountryCode = "UA";
                break;
            case 189:
                // Worked example: value 189 sets "AE", and with no region test for 189 the
                // free-text field is shown.
                CountryCode = "AE";
                break;
            case 190:
                // No region test matches 190, so this code is paired with the free-text
                // StateProvText field, not a region dropdown.
                CountryCode = "GB";
                break;
            case 191:
                // Index 191 is also tested by the region branch below. In general, every index
                // with a region list appears both here and in the if/else chain, and the two must
                // match.
                CountryCode = "US";
                break;
            case 192:
                CountryCode = "UY";
                break;
            case 193:
                CountryCode = "VU";
                break;
            case 194:
                CountryCode = "VA";
                break;
            case 195:
                CountryCode = "VE";
                break;
            case 196:
                CountryCode = "VN";
                break;
            case 197:
                CountryCode = "WF";
                break;
            case 198:
                CountryCode = "YE";
                break;
            case 199:
                CountryCode = "ZM";
                break;
            case 200:
                // 200 is the highest case. A Country option appended after index 200 needs a new
                // case 201 here, and a matching test in the region chain too if that country
                // should get a region dropdown.
                CountryCode = "ZW";
                break;
        }
        //now update the states/province dropdown for countries that have one
        if (CountryValue == 6) {
            // True only while the StateProv dropdown is the active input; the else branch sets it
            // false when the free-text field is shown instead.
            DropDownCountrySelected = true;
            // This activation must come before the lines below. They find StateProv and its Label
            // by full path through GameObject.Find, which returns null for an inactive object. If
            // the previous country had hidden the dropdown, moving those lookups above this line
            // would make the GetComponent call on null throw a NullReferenceException. The lookup
            // here goes through the parent's transform.Find, which sees inactive children, so it
            // works in either state.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer").transform.Find("StateProv").gameObject.SetActive(true);
            // StateProv and StateProvText are toggled as a pair in every branch, one on and one
            // off, so exactly one region input is visible after the call. transform.Find returns
            // null for a child that is not there, so both children must exist under
            // AddressContainer for these lines to run.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer").transform.Find("StateProvText").gameObject.SetActive(false);
            // The caption is set by hand to the first option that is added below. Adding entries
            // straight to options does not redraw the caption, so this text and the first Add must
            // name the same region.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv/Label").GetComponent<Text>().text = "Buenos Aires (Ciudad)";

            // Province is read before the options below are added, so it holds the dropdown's
            // index as it stands at this moment. It is an index into the list, not a name.
            Province = GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().value;

            //add some default province options
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Buenos Aires (Ciudad)"));
            // The order of these Add calls fixes each region's index. Any code that turns Province
            // back into a region depends on this order.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Buenos Aires (Provincia)"));
            // Worked index: Catamarca is appended third, so it becomes index 2, after "Buenos
            // Aires (Ciudad)" at 0 and "Buenos Aires (Provincia)" at 1.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Catamarca"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Chaco"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Chubut"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Corrientes"));
            // Option texts are stored as written, accents included (Córdoba at index 6, Entre Ríos
            // at 7). Code that compares a selected option's text with a name must use the same
            // characters.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Córdoba"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Entre Ríos"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Formosa"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Jujuy"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("La Pampa"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("La Rioja"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Mendoza"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Misiones"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Neuquén"));
            // Río Negro is index 15; its accented letter is part of the stored text in the same
            // way.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Río Negro"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Salta"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("San Juan"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("San Luis"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Santa Cruz"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Santa Fe"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Santiago del Estero"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Tierra del Fuego"));
            // Tucumán is appended last, at index 23, which gives this branch 24 options (0 to 23).
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Tucumán"));

            // This default must describe option 0 ("Buenos Aires (Ciudad)"), because that is the
            // caption shown. Here it is a full upper-case name; the form of ProvinceCode differs
            // from country to country.
            ProvinceCode = "CIUDAD AUTÓNOMA DE BUENOS AIRES";
        } 
        else if (CountryValue == 24) {
            // Brazil (index 24) follows the same steps as the other region countries: set the
            // flag, swap the two inputs, set the caption, read Province, fill the list, set the
            // default code.
            DropDownCountrySelected = true;
            // The same order rule holds as in the index-6 branch: StateProv must be active before
            // the path-based GameObject.Find calls for its Label and Dropdown below, or those
            // calls return null.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer").transform.Find("StateProv").gameObject.SetActive(true);
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer").transform.Find("StateProvText").gameObject.SetActive(false);
            // This caption must match the first option added below ("Acre").
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv/Label").GetComponent<Text>().text = "Acre";

            // Read before the options are filled, the same as in the other branches.
            Province = GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().value;

            //add some default province options
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Acre"));
            // Alagoas is index 1, the entry right after Acre at index 0, which the caption and the
            // "AC" default describe.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Alagoas"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Amapá"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Amazonas"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Bahia"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Ceará"));
            // Distrito Federal is index 6 here. The list built for index 113 has an option with
            // the same text at index 8, so an option's text alone does not tell which country's
            // list it came from; the index is only meaningful together with the country.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Distrito Federal"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Espírito Santo"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Goiás"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Maranhão"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Mato Grosso"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Mato Grosso do Sul"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Minas Gerais"));
            // Paraná, Paraíba and Pará are appended in this order, so they take indices 13, 14 and
            // 15. The Add order, not alphabetical order, fixes each index.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Paraná"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Paraíba"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Pará"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Pernambuco"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Piauí"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Rio Grande do Norte"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Rio Grande do Sul"));
            // Rio de Janeiro is index 20, after the two Rio Grande entries at 18 and 19.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Rio de Janeiro"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Rondônia"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Roraima"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Santa Catarina"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Sergipe"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("São Paulo"));
            // Tocantins is the last entry, index 26, giving 27 options in all.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Tocantins"));

            // A two-letter code for option 0, "Acre".
            ProvinceCode = "AC";
        }
        else if (CountryValue == 32) {
            // Canada, index 32.
            DropDownCountrySelected = true;
            // As in the other branches, StateProv is shown before any GameObject.Find path runs
            // through it, since that lookup sees active objects only.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer").transform.Find("StateProv").gameObject.SetActive(true);
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer").transform.Find("StateProvText").gameObject.SetActive(false);
            // Must match the first option added below ("Alberta").
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv/Label").GetComponent<Text>().text = "Alberta";

            // Read before the options are filled, as in the other branches.
            Province = GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().value;

            //add some default province options
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Alberta"));
            // British Columbia is index 1, after Alberta at index 0.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("British Columbia"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Manitoba"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("New Brunswick"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Newfoundland and Labrador"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Northwest Territories"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Nova Scotia"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Nunavut"));
            // Worked index: Ontario is index 8.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Ontario"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Prince Edward Island"));
            // Quebec is index 10.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Quebec"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Saskatchewan"));
            // Yukon closes the list at index 12, so this branch has 13 options.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Yukon"));

            // A two-letter code for option 0, "Alberta".
            ProvinceCode = "AB";
        } 
        else if (CountryValue == 82) {
            // India, index 82.
            DropDownCountrySelected = true;
            // In this branch Province is read before StateProv is activated, while the other
            // branches activate it first. In every branch the read still comes before the options
            // are added.
            Province = GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer").transform.Find("StateProv").GetComponent<Dropdown>().value;
            // Here activation follows the Province read. That read reached StateProv through the
            // parent's transform.Find, which also finds inactive children, so it did not need this
            // line. The Label line below uses GameObject.Find and does need StateProv active
            // first.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer").transform.Find("StateProv").gameObject.SetActive(true);
            // The free-text field is hidden only after StateProv is on, so the pair ends in the
            // same state as in every other region branch.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer").transform.Find("StateProvText").gameObject.SetActive(false);
            // Must match the first option added below.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv/Label").GetComponent<Text>().text = "Andaman and Nicobar Islands";

            //add some default province options
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Andaman and Nicobar Islands"));
            // Andhra Pradesh is index 1.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Andhra Pradesh"));
            // "Army Post Office" sits among the states in alphabetical order and takes its own
            // index like any other entry.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Army Post Office"));
            // Arunachal Pradesh is index 3. Without the Army Post Office entry above it would be
            // index 2, and every later index would drop by one.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Arunachal Pradesh"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Assam"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Bihar"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Chandigarh"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Chhattisgarh"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Dadra and Nagar Haveli"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Daman and Diu"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Goa"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Gujarat"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Haryana"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Himachal Pradesh"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Jammu and Kashmir"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Jharkhand"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Karnataka"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Kerala"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Lakshadweep"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Madhya Pradesh"));
            // Maharashtra is index 20.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Maharashtra"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Manipur"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Meghalaya"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Mizoram"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Nagaland"));
            // Worked index: this entry is index 25 of the 37 options (0 to 36).
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("National Capital Territory of Delhi"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Odisha"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Puducherry"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Punjab"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Rajasthan"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Sikkim"));
            // Tamil Nadu is index 31.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Tamil Nadu"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Telangana"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Tripura"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Uttar Pradesh"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Uttarakhand"));
            // West Bengal is the last entry, index 36.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("West Bengal"));

            // For this country ProvinceCode is the full region name, not a short code.
            ProvinceCode = "Andaman and Nicobar Islands";
        } 
        else if (CountryValue == 86) {
            // Italy, index 86.
            DropDownCountrySelected = true;
            // StateProv is activated first so the path-based Finds below can see it, as in the
            // other branches.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer").transform.Find("StateProv").gameObject.SetActive(true);
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer").transform.Find("StateProvText").gameObject.SetActive(false);
            // Must match the first option added below ("Agrigento").
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv/Label").GetComponent<Text>().text = "Agrigento";

            // Read before the options are filled, as in the other branches.
            Province = GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().value;

            //add some default province options
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Agrigento"));
            // Alessandria is index 1. From here on each entry's index is its place in this run of
            // Add calls, counting Agrigento as 0.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Alessandria"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Ancona"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Aosta"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Arezzo"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Ascoli Piceno"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Asti"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Avellino"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Bari"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Barletta-Andria-Trani"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Belluno"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Benevento"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Bergamo"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Biella"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Bologna"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Bolzano"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Brescia"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Brindisi"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Cagliari"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Caltanissetta"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Campobasso"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Carbonia-Iglesias"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Caserta"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Catania"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Catanzaro"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Chieti"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Como"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Cosenza"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Cremona"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Crotone"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Cuneo"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Enna"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Fermo"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Ferrara"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Firenze"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Foggia"));
            // Forlì-Cesena, index 36, carries an accented letter and a hyphen in its text; both
            // are part of the stored option name.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Forlì-Cesena"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Frosinone"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Genova"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Gorizia"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Grosseto"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Imperia"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Isernia"));
            // L'Aquila is index 43. The apostrophe needs no escape inside a C# double-quoted
            // string and is stored in the option text as written.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("L'Aquila"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("La Spezia"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Latina"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Lecce"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Lecco"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Livorno"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Lodi"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Lucca"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Macerata"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Mantova"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Massa-Carrara"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Matera"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Medio Campidano"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Messina"));
            // Worked index: Milano is index 57.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Milano"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Modena"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Monza e della Brianza"));
            // Napoli is index 60.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Napoli"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Novara"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Nuoro"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Ogliastra"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Olbia-Tempio"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Oristano"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Padova"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Palermo"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Parma"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Pavia"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Perugia"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Pesaro e Urbino"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Pescara"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Piacenza"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Pisa"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Pistoia"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Pordenone"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Potenza"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Prato"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Ragusa"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Ravenna"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Reggio Calabria"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Reggio Emilia"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Rieti"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Rimini"));
            // Roma is index 85.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Roma"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Rovigo"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Salerno"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Sassari"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Savona"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Siena"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Siracusa"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Sondrio"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Taranto"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Teramo"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Terni"));
            // Torino is index 96.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Torino"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Trapani"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Trento"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Treviso"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Trieste"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Udine"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Varese"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Venezia"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Verbano-Cusio-Ossola"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Vercelli"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Verona"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Vibo Valentia"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Vicenza"));
            // Viterbo is the last entry, index 109, giving 110 options.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Viterbo"));

            // A two-letter code for option 0, "Agrigento".
            ProvinceCode = "AG";
        } 
        else if (CountryValue == 88) {
            // Japan, index 88.
            DropDownCountrySelected = true;
            // Activated before the path-based Finds below, as in the other branches.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer").transform.Find("StateProv").gameObject.SetActive(true);
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer").transform.Find("StateProvText").gameObject.SetActive(false);
            // Must match the first option added below ("Aichi").
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv/Label").GetComponent<Text>().text = "Aichi";

            // Read before the options are filled, as in the other branches.
            Province = GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().value;

            //add some default province options
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Aichi"));
            // Akita is index 1.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Akita"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Aomori"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Chiba"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Ehime"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Fukui"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Fukuoka"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Fukushima"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Gifu"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Gunma"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Hiroshima"));
            // Hokkaido is index 11.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Hokkaido"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Hyogo"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Ibaraki"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Ishikawa"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Iwate"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Kagawa"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Kagoshima"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Kanagawa"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Kochi"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Kumamoto"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Kyoto"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Mie"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Miyagi"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Miyazaki"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Nagano"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Nagasaki"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Nara"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Niigata"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Oita"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Okayama"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Okinawa"));
            // Osaka is index 32.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Osaka"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Saga"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Saitama"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Shiga"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Shimane"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Shizuoka"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Tochigi"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Tokushima"));
            // Worked index: Tokyo is index 40.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Tokyo"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Tottori"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Toyama"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Wakayama"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Yamagata"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Yamaguchi"));
            // Yamanashi closes the list at index 46, so this branch has 47 options.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Yamanashi"));

            // The default uses an upper-case name with a "-KEN" suffix, a different form from the
            // other countries.
            ProvinceCode = "AICHI-KEN";
        } 
        else if (CountryValue == 113) {
            // Mexico, index 113.
            DropDownCountrySelected = true;
            // StateProv is activated before its Label and Dropdown are found by path, for the same
            // reason as in the other branches.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer").transform.Find("StateProv").gameObject.SetActive(true);
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer").transform.Find("StateProvText").gameObject.SetActive(false);
            // Must match the first option added below ("Aguascalientes").
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv/Label").GetComponent<Text>().text = "Aguascalientes";

            // Read before the options are filled, as in the other branches.
            Province = GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().value;

            //add some default province options
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Aguascalientes"));
            // Baja California is index 1 and Baja California Sur index 2.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Baja California"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Baja California Sur"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Campeche"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Chiapas"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Chihuahua"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Coahuila"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Colima"));
            // Distrito Federal is index 8 in this list, against index 6 in the list built for
            // index 24.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Distrito Federal"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Durango"));
            // Estado de México is index 10.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Estado de México"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Guanajuato"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Guerrero"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Hidalgo"));
            // Jalisco is index 14.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Jalisco"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Michoacán"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Morelos"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Nayarit"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Nuevo León"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Oaxaca"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Puebla"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Querétaro"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Quintana Roo"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("San Luis Potosí"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Sinaloa"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Sonora"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Tabasco"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Tamaulipas"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Tlaxcala"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Veracruz"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Yucatán"));
            // Zacatecas is the last entry, index 31, giving 32 options.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Zacatecas"));

            // A three-letter code for option 0, "Aguascalientes".
            ProvinceCode = "AGS";
        } 
        else if (CountryValue == 179) {
            // Thailand, index 179.
            DropDownCountrySelected = true;
            // StateProv is activated before its Label and Dropdown are found by path, as in the
            // other branches.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer").transform.Find("StateProv").gameObject.SetActive(true);
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer").transform.Find("StateProvText").gameObject.SetActive(false);
            // Must match the first option added below ("Amnat Charoen").
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv/Label").GetComponent<Text>().text = "Amnat Charoen";

            // Read before the options are filled, as in the other branches.
            Province = GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().value;

            //add some default province options
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Amnat Charoen"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Ang Thong"));
            // Bangkok is index 2.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Bangkok"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Bueng Kan"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Buri Ram"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Chachoengsao"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Chai Nat"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Chaiyaphum"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Chanthaburi"));
            // Chiang Mai is index 9.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Chiang Mai"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Chiang Rai"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Chon Buri"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Chumphon"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Kalasin"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Kamphaeng Phet"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Kanchanaburi"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Khon Kaen"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Krabi"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Lampang"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Lamphun"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Loei"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Lop Buri"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Mae Hong Son"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Maha Sarakham"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Mukdahan"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Nakhon Nayok"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Nakhon Pathom"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Nakhon Phanom"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Nakhon Ratchasima"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Nakhon Sawan"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Nakhon Si Thammarat"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Nan"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Narathiwat"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Nong Bua Lamphu"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Nong Khai"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Nonthaburi"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Pathum Thani"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Pattani"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Phang Nga"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Phatthalung"));
            // Phatthaya is index 40.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Phatthaya"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Phayao"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Phetchabun"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Phetchaburi"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Phichit"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Phitsanulok"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Phra Nakhon Si Ayutthaya"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Phrae"));
            // Phuket is index 48.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Phuket"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Prachin Buri"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Prachuap Khiri Khan"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Ranong"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Ratchaburi"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Rayong"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Roi Et"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Sa Kaeo"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Sakon Nakhon"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Samut Prakan"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Samut Sakhon"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Samut Songkhram"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Saraburi"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Satun"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Si Sa Ket"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Sing Buri"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Songkhla"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Sukhothai"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Suphan Buri"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Surat Thani"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Surin"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Tak"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Trang"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Trat"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Ubon Ratchathani"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Udon Thani"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Uthai Thani"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Uttaradit"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Yala"));
            // Yasothon is the last entry, index 77, so this branch has 78 options.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Yasothon"));

            // For this country ProvinceCode is the full region name.
            ProvinceCode = "Amnat Charoen";
        } 
        else if (CountryValue == 191) {
            // United States, index 191.
            DropDownCountrySelected = true;
            // StateProv is activated before its Label and Dropdown are found by path, as in the
            // other branches.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer").transform.Find("StateProv").gameObject.SetActive(true);
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer").transform.Find("StateProvText").gameObject.SetActive(false);
            // Must match the first option added below ("Alabama").
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv/Label").GetComponent<Text>().text = "Alabama";

            // Read before the options are filled, as in the other branches.
            Province = GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().value;

            //add some default province options
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Alabama"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Alaska"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Arizona"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Arkansas"));
            // Worked index: California is index 4.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("California"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Colorado"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Connecticut"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Delaware"));
            // District of Columbia sits among the states at index 8, so Florida is index 9 and
            // every later state is one higher than its place among the 50 states alone.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("District of Columbia"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Florida"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Georgia"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Hawaii"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Idaho"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Illinois"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Indiana"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Iowa"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Kansas"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Kentucky"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Louisiana"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Maine"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Maryland"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Massachusetts"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Michigan"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Minnesota"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Mississippi"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Missouri"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Montana"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Nebraska"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Nevada"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("New Hampshire"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("New Jersey"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("New Mexico"));
            // New York is index 32.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("New York"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("North Carolina"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("North Dakota"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Ohio"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Oklahoma"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Oregon"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Pennsylvania"));
            // Puerto Rico is index 39, inside the alphabetical run of states rather than with the
            // territories further down.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Puerto Rico"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Rhode Island"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("South Carolina"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("South Dakota"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Tennessee"));
            // Texas is index 44.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Texas"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Utah"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Vermont"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Virginia"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Washington"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("West Virginia"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Wisconsin"));
            // Wyoming is index 51. Indices 0 to 51 hold the 50 states plus District of Columbia
            // and Puerto Rico.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Wyoming"));
            // The dashed line is an ordinary option, not a disabled separator. It can be picked
            // and it takes an index, which shifts every entry after it by one.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("-----------------"));
            // Armed Forces Americas is index 53, one past the dashed line at 52.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Armed Forces Americas"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Armed Forces Europe"));
            // Armed Forces Pacific is index 55.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Armed Forces Pacific"));
            // The second dashed line also takes an index, so the territories below are offset by
            // two from the armed-forces entries' numbering.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("-----------------"));
            // American Samoa is index 57, after the second dashed line at 56.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("American Samoa"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Federated States of Micronesia"));
            // Guam is index 59.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Guam"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Marshall Islands"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Northern Mariana Islands"));
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Palau"));
            // Virgin Islands is the last entry, index 63, giving 64 options in all, two of them
            // dashed lines.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("Virgin Islands"));

            // A two-letter code for option 0, "Alabama".
            ProvinceCode = "AL";
        } else {
            // Any country with no region list falls through to here. The region is typed into the
            // free-text field instead.
            DropDownCountrySelected = false;
            // StateProv is reached through the parent's transform.Find, which still finds it if it
            // is already hidden. Its options were emptied at the top of the method, so it is
            // hidden holding an empty list.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer").transform.Find("StateProv").gameObject.SetActive(false);
            // StateProvText becomes the only region input. This method does not read what is typed
            // there.
            GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer").transform.Find("StateProvText").gameObject.SetActive(true);
            // 1000 is larger than any list built above (the longest, Italy, has about 110
            // entries), so it cannot be mistaken for a real option index.
            Province = 1000;
        }
    }
}
