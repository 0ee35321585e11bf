/*
 * Turns the checkout form's country and state dropdown choices into a region string, totals the
 * cart from its on-screen labels, and starts a validation coroutine. SelectProvince reads two
 * dropdown positions from the CheckoutCanvas address container and stores the state position in
 * Province and its text form in ProvinceCode, both fields shared across this partial class.
 * UpdateCartTotal keeps no cart model of its own. It parses the text of every active object tagged
 * ItemPrice or ItemShipping, adds them into the TotalPrice field, and writes that sum to the price
 * labels of both the cart and checkout headers. Validate only hands work off to a coroutine, which
 * keeps running over later frames after the call returns.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Text.RegularExpressions;
using Facebook.Unity;


public partial class Main : MonoBehaviour
{

/**
 * Calculates and Loads the Appropriate Provinces / States / Districts / Prefecture according to the Country Selected
 */
public void SelectProvince() {

    // Dropdown.value is the zero-based position of the selected option, so the country blocks
    // below compare CountryValue against fixed positions in the Country list; reordering or
    // inserting countries in that dropdown changes which block runs. GameObject.Find matches this
    // hierarchy path only on active objects, and if it returns null, GetComponent throws a
    // NullReferenceException before Province or ProvinceCode is assigned.
    int CountryValue = GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/Country").GetComponent<Dropdown>().value;

    // When DropDownCountrySelected is false, the StateProv dropdown is not read and Province is
    // set to 1000, which no case in any table lists, so whichever country block runs takes its
    // default. Every default repeats that table's case 0 entry, so CountryValue 32 with the flag
    // false yields "AB", the same as choosing the first Canadian option.
    if(DropDownCountrySelected)
        Province = GameObject.Find("CheckoutCanvas/FormLayoutGroup/AddressContainer/StateProv").GetComponent<Dropdown>().value;
    else
        Province = 1000;
    
    /** Argentina provinces / states */
    if(CountryValue == 6) {
        // Each table maps by position: case N must match the StateProv option at index N, counting
        // from 0, so adding or removing an option means shifting every later case here. This table
        // covers 24 positions, 0 to 23; any other index, including 1000 or a negative value, takes
        // the default.
        switch(Province) 
        {
            case 0:  ProvinceCode = "CIUDAD AUTÓNOMA DE BUENOS AIRES"; break;
            case 1:  ProvinceCode = "BUENOS AIRES"; break;
            case 2:  ProvinceCode = "CATAMARCA"; break;
            case 3:  ProvinceCode = "CHACO"; break;
            case 4:  ProvinceCode = "CHUBUT"; break;
            case 5:  ProvinceCode = "CORRIENTES"; break;
            case 6:  ProvinceCode = "CÓRDOBA"; break;
            case 7:  ProvinceCode = "ENTRE RÍOS"; break;
            case 8:  ProvinceCode = "FORMOSA"; break;
            case 9:  ProvinceCode = "JUJUY"; break;
            case 10: ProvinceCode = "LA PAMPA"; break;
            case 11: ProvinceCode = "LA RIOJA"; break;
            case 12: ProvinceCode = "MENDOZA"; break;
            case 13: ProvinceCode = "MISIONES"; break;
            case 14: ProvinceCode = "NEUQUÉN"; break;
            case 15: ProvinceCode = "RÍO NEGRO"; break;
            case 16: ProvinceCode = "SALTA"; break;
            case 17: ProvinceCode = "SAN JUAN"; break;
            case 18: ProvinceCode = "SAN LUIS"; break;
            case 19: ProvinceCode = "SANTA CRUZ"; break;
            case 20: ProvinceCode = "SANTA FE"; break;
            case 21: ProvinceCode = "SANTIAGO DEL ESTERO"; break;
            case 22: ProvinceCode = "TIERRA DEL FUEGO"; break;
            case 23: ProvinceCode = "TUCUMÁN"; break;
            // Because the default repeats case 0, an index past 23 still assigns a value, so
            // ProvinceCode is always overwritten once this block is entered.
            default: ProvinceCode = "CIUDAD AUTÓNOMA DE BUENOS AIRES"; break;
        }
    }

    /** Brazil provinces / states */
    if(CountryValue == 24) {
        // The country blocks are separate if statements rather than an else-if chain, but
        // CountryValue holds one value, so at most one of them matches. A country position that
        // none of them lists leaves ProvinceCode as it was before this call. This table maps 27
        // positions, 0 to 26, to two-letter codes.
        switch(Province) 
        {
            case 0:  ProvinceCode = "AC"; break;
            case 1:  ProvinceCode = "AL"; break;
            case 2:  ProvinceCode = "AP"; break;
            case 3:  ProvinceCode = "AM"; break;
            case 4:  ProvinceCode = "BA"; break;
            case 5:  ProvinceCode = "CE"; break;
            case 6:  ProvinceCode = "DF"; break;
            case 7:  ProvinceCode = "ES"; break;
            case 8:  ProvinceCode = "GO"; break;
            case 9:  ProvinceCode = "MA"; break;
            case 10: ProvinceCode = "MT"; break;
            case 11: ProvinceCode = "MS"; break;
            case 12: ProvinceCode = "MG"; break;
            case 13: ProvinceCode = "PR"; break;
            case 14: ProvinceCode = "PB"; break;
            case 15: ProvinceCode = "PA"; break;
            case 16: ProvinceCode = "PE"; break;
            case 17: ProvinceCode = "PI"; break;
            case 18: ProvinceCode = "RN"; break;
            case 19: ProvinceCode = "RS"; break;
            case 20: ProvinceCode = "RJ"; break;
            case 21: ProvinceCode = "RO"; break;
            case 22: ProvinceCode = "RR"; break;
            case 23: ProvinceCode = "SC"; break;
            case 24: ProvinceCode = "SE"; break;
            case 25: ProvinceCode = "SP"; break;
            case 26: ProvinceCode = "TO"; break;
            default: ProvinceCode = "AC"; break;
        }
    }

    /** Canada provinces / states */
    if(CountryValue == 32) {
        // Worked example: CountryValue 32 with StateProv index 8 sets "ON"; index 13 is one past
        // the last case, 12, so the default sets "AB".
        switch(Province) 
        {
            case 0:  ProvinceCode = "AB"; break;
            case 1:  ProvinceCode = "BC"; break;
            case 2:  ProvinceCode = "MB"; break;
            case 3:  ProvinceCode = "NB"; break;
            case 4:  ProvinceCode = "NL"; break;
            case 5:  ProvinceCode = "NT"; break;
            case 6:  ProvinceCode = "NS"; break;
            case 7:  ProvinceCode = "NU"; break;
            case 8:  ProvinceCode = "ON"; break;
            case 9:  ProvinceCode = "PE"; break;
            case 10: ProvinceCode = "QC"; break;
            case 11: ProvinceCode = "SK"; break;
            case 12: ProvinceCode = "YT"; break;
            default: ProvinceCode = "AB"; break;
        }
    }

    /** India provinces / states */
    if(CountryValue == 82) {
        // Unlike the tables above, this one stores full names, so the form of ProvinceCode depends
        // on the country: two-letter codes for some and names for others. It maps 37 positions, 0
        // to 36.
        switch(Province) 
        {
            case 0: ProvinceCode = "Andaman and Nicobar Islands"; break;
            case 1: ProvinceCode = "Andhra Pradesh"; break;
            case 2: ProvinceCode = "APO"; break;
            case 3: ProvinceCode = "Arunachal Pradesh"; break;
            case 4: ProvinceCode = "Assam"; break;
            case 5: ProvinceCode = "Bihar"; break;
            case 6: ProvinceCode = "Chandigarh"; break;
            case 7: ProvinceCode = "Chhattisgarh"; break;
            case 8: ProvinceCode = "Dadra and Nagar Haveli"; break;
            case 9: ProvinceCode = "Daman and Diu"; break;
            case 10: ProvinceCode = "Goa"; break;
            case 11: ProvinceCode = "Gujarat"; break;
            case 12: ProvinceCode = "Haryana"; break;
            case 13: ProvinceCode = "Himachal Pradesh"; break;
            case 14: ProvinceCode = "Jammu and Kashmir"; break;
            case 15: ProvinceCode = "Jharkhand"; break;
            case 16: ProvinceCode = "Karnataka"; break;
            case 17: ProvinceCode = "Kerala"; break;
            case 18: ProvinceCode = "Lakshadweep"; break;
            case 19: ProvinceCode = "Madhya Pradesh"; break;
            case 20: ProvinceCode = "Maharashtra"; break;
            case 21: ProvinceCode = "Manipur"; break;
            case 22: ProvinceCode = "Meghalaya"; break;
            case 23: ProvinceCode = "Mizoram"; break;
            case 24: ProvinceCode = "Nagaland"; break;
            case 25: ProvinceCode = "Delhi (NCT)"; break;
            case 26: ProvinceCode = "Odisha"; break;
            case 27: ProvinceCode = "Puducherry"; break;
            case 28: ProvinceCode = "Punjab"; break;
            case 29: ProvinceCode = "Rajasthan"; break;
            case 30: ProvinceCode = "Sikkim"; break;
            case 31: ProvinceCode = "Tamil Nadu"; break;
            case 32: ProvinceCode = "Telangana"; break;
            case 33: ProvinceCode = "Tripura"; break;
            case 34: ProvinceCode = "Uttar Pradesh"; break;
            case 35: ProvinceCode = "Uttarakhand"; break;
            case 36: ProvinceCode = "West Bengal"; break;
            default: ProvinceCode = "Andaman and Nicobar Islands"; break;
        }
    }

    /** Italy provinces / States */
    if(CountryValue == 86) {
        // This is the largest table here, with 110 positions from 0 to 109. Several codes also
        // appear in other countries' tables; for example "PE" appears under Brazil, Canada and
        // Italy. ProvinceCode alone therefore does not identify the country and has to be read
        // together with the country selection.
        switch(Province) 
        {
            case 0: ProvinceCode = "AG"; break;
            case 1: ProvinceCode = "AL"; break;
            case 2: ProvinceCode = "AN"; break;
            case 3: ProvinceCode = "AO"; break;
            case 4: ProvinceCode = "AR"; break;
            case 5: ProvinceCode = "AP"; break;
            case 6: ProvinceCode = "AT"; break;
            case 7: ProvinceCode = "AV"; break;
            case 8: ProvinceCode = "BA"; break;
            case 9: ProvinceCode = "BT"; break;
            case 10: ProvinceCode = "BL"; break;
            case 11: ProvinceCode = "BN"; break;
            case 12: ProvinceCode = "BG"; break;
            case 13: ProvinceCode = "BI"; break;
            case 14: ProvinceCode = "BO"; break;
            case 15: ProvinceCode = "BZ"; break;
            case 16: ProvinceCode = "BS"; break;
            case 17: ProvinceCode = "BR"; break;
            case 18: ProvinceCode = "CA"; break;
            case 19: ProvinceCode = "CL"; break;
            case 20: ProvinceCode = "CB"; break;
            case 21: ProvinceCode = "CI"; break;
            case 22: ProvinceCode = "CE"; break;
            case 23: ProvinceCode = "CT"; break;
            case 24: ProvinceCode = "CZ"; break;
            case 25: ProvinceCode = "CH"; break;
            case 26: ProvinceCode = "CO"; break;
            case 27: ProvinceCode = "CS"; break;
            case 28: ProvinceCode = "CR"; break;
            case 29: ProvinceCode = "KR"; break;
            case 30: ProvinceCode = "CN"; break;
            case 31: ProvinceCode = "EN"; break;
            case 32: ProvinceCode = "FM"; break;
            case 33: ProvinceCode = "FE"; break;
            case 34: ProvinceCode = "FI"; break;
            case 35: ProvinceCode = "FG"; break;
            case 36: ProvinceCode = "FC"; break;
            case 37: ProvinceCode = "FR"; break;
            case 38: ProvinceCode = "GE"; break;
            case 39: ProvinceCode = "GO"; break;
            case 40: ProvinceCode = "GR"; break;
            case 41: ProvinceCode = "IM"; break;
            case 42: ProvinceCode = "IS"; break;
            case 43: ProvinceCode = "AQ"; break;
            case 44: ProvinceCode = "SP"; break;
            case 45: ProvinceCode = "LT"; break;
            case 46: ProvinceCode = "LE"; break;
            case 47: ProvinceCode = "LC"; break;
            case 48: ProvinceCode = "LI"; break;
            case 49: ProvinceCode = "LO"; break;
            case 50: ProvinceCode = "LU"; break;
            case 51: ProvinceCode = "MC"; break;
            case 52: ProvinceCode = "MN"; break;
            case 53: ProvinceCode = "MS"; break;
            case 54: ProvinceCode = "MT"; break;
            case 55: ProvinceCode = "VS"; break;
            case 56: ProvinceCode = "ME"; break;
            case 57: ProvinceCode = "MI"; break;
            case 58: ProvinceCode = "MO"; break;
            case 59: ProvinceCode = "MB"; break;
            case 60: ProvinceCode = "NA"; break;
            case 61: ProvinceCode = "NO"; break;
            case 62: ProvinceCode = "NU"; break;
            case 63: ProvinceCode = "OG"; break;
            case 64: ProvinceCode = "OT"; break;
            case 65: ProvinceCode = "OR"; break;
            case 66: ProvinceCode = "PD"; break;
            case 67: ProvinceCode = "PA"; break;
            case 68: ProvinceCode = "PR"; break;
            case 69: ProvinceCode = "PV"; break;
            case 70: ProvinceCode = "PG"; break;
            case 71: ProvinceCode = "PU"; break;
            case 72: ProvinceCode = "PE"; break;
            case 73: ProvinceCode = "PC"; break;
            case 74: ProvinceCode = "PI"; break;
            case 75: ProvinceCode = "PT"; break;
            case 76: ProvinceCode = "PN"; break;
            case 77: ProvinceCode = "PZ"; break;
            case 78: ProvinceCode = "PO"; break;
            case 79: ProvinceCode = "RG"; break;
            case 80: ProvinceCode = "RA"; break;
            case 81: ProvinceCode = "RC"; break;
            case 82: ProvinceCode = "RE"; break;
            case 83: ProvinceCode = "RI"; break;
            case 84: ProvinceCode = "RN"; break;
            case 85: ProvinceCode = "RM"; break;
            case 86: ProvinceCode = "RO"; break;
            case 87: ProvinceCode = "SA"; break;
            case 88: ProvinceCode = "SS"; break;
            case 89: ProvinceCode = "SV"; break;
            case 90: ProvinceCode = "SI"; break;
            case 91: ProvinceCode = "SR"; break;
            case 92: ProvinceCode = "SO"; break;
            case 93: ProvinceCode = "TA"; break;
            case 94: ProvinceCode = "TE"; break;
            case 95: ProvinceCode = "TR"; break;
            case 96: ProvinceCode = "TO"; break;
            case 97: ProvinceCode = "TP"; break;
            case 98: ProvinceCode = "TN"; break;
            case 99: ProvinceCode = "TV"; break;
            case 100: ProvinceCode = "TS"; break;
            case 101: ProvinceCode = "UD"; break;
            case 102: ProvinceCode = "VA"; break;
            case 103: ProvinceCode = "VE"; break;
            case 104: ProvinceCode = "VB"; break;
            case 105: ProvinceCode = "VC"; break;
            case 106: ProvinceCode = "VR"; break;
            case 107: ProvinceCode = "VV"; break;
            case 108: ProvinceCode = "VI"; break;
            case 109: ProvinceCode = "VT"; break;
            default: ProvinceCode = "AG"; break;
        }
    }

    /** Japan provinces / States */
    if(CountryValue == 88) {
        // Maps 47 positions, 0 to 46, each stored as an uppercase romanized name with its suffix
        // as written rather than as a short code; an index of 47 or more falls to "AICHI-KEN".
        switch(Province)
        {
            case 0: ProvinceCode = "AICHI-KEN"; break;
            case 1: ProvinceCode = "AKITA-KEN"; break;
            case 2: ProvinceCode = "AOMORI-KEN"; break;
            case 3: ProvinceCode = "CHIBA-KEN"; break;
            case 4: ProvinceCode = "EHIME-KEN"; break;
            case 5: ProvinceCode = "FUKUI-KEN"; break;
            case 6: ProvinceCode = "FUKUOKA-KEN"; break;
            case 7: ProvinceCode = "FUKUSHIMA-KEN"; break;
            case 8: ProvinceCode = "GIFU-KEN"; break;
            case 9: ProvinceCode = "GUNMA-KEN"; break;
            case 10: ProvinceCode = "HIROSHIMA-KEN"; break;
            case 11: ProvinceCode = "HOKKAIDO"; break;
            case 12: ProvinceCode = "HYOGO-KEN"; break;
            case 13: ProvinceCode = "IBARAKI-KEN"; break;
            case 14: ProvinceCode = "ISHIKAWA-KEN"; break;
            case 15: ProvinceCode = "IWATE-KEN"; break;
            case 16: ProvinceCode = "KAGAWA-KEN"; break;
            case 17: ProvinceCode = "KAGOSHIMA-KEN"; break;
            case 18: ProvinceCode = "KANAGAWA-KEN"; break;
            case 19: ProvinceCode = "KOCHI-KEN"; break;
            case 20: ProvinceCode = "KUMAMOTO-KEN"; break;
            case 21: ProvinceCode = "KYOTO-FU"; break;
            case 22: ProvinceCode = "MIE-KEN"; break;
            case 23: ProvinceCode = "MIYAGI-KEN"; break;
            case 24: ProvinceCode = "MIYAZAKI-KEN"; break;
            case 25: ProvinceCode = "NAGANO-KEN"; break;
            case 26: ProvinceCode = "NAGASAKI-KEN"; break;
            case 27: ProvinceCode = "NARA-KEN"; break;
            case 28: ProvinceCode = "NIIGATA-KEN"; break;
            case 29: ProvinceCode = "OITA-KEN"; break;
            case 30: ProvinceCode = "OKAYAMA-KEN"; break;
            case 31: ProvinceCode = "OKINAWA-KEN"; break;
            case 32: ProvinceCode = "OSAKA-FU"; break;
            case 33: ProvinceCode = "SAGA-KEN"; break;
            case 34: ProvinceCode = "SAITAMA-KEN"; break;
            case 35: ProvinceCode = "SHIGA-KEN"; break;
            case 36: ProvinceCode = "SHIMANE-KEN"; break;
            case 37: ProvinceCode = "SHIZUOKA-KEN"; break;
            case 38: ProvinceCode = "TOCHIGI-KEN"; break;
            case 39: ProvinceCode = "TOKUSHIMA-KEN"; break;
            case 40: ProvinceCode = "TOKYO-TO"; break;
            case 41: ProvinceCode = "TOTTORI-KEN"; break;
            case 42: ProvinceCode = "TOYAMA-KEN"; break;
            case 43: ProvinceCode = "WAKAYAMA-KEN"; break;
            case 44: ProvinceCode = "YAMAGATA-KEN"; break;
            case 45: ProvinceCode = "YAMAGUCHI-KEN"; break;
            case 46: ProvinceCode = "YAMANASHI-KEN"; break;
            default: ProvinceCode = "AICHI-KEN"; break;
        }
    }

    /** Mexico provinces / states */
    if(CountryValue == 113) {
        // Maps 32 positions, 0 to 31. Entries range from two to five characters and one contains a
        // space, so code that reads ProvinceCode cannot assume a fixed width or a single token.
        switch(Province)
        {
            case 0: ProvinceCode = "AGS"; break;
            case 1: ProvinceCode = "BC"; break;
            case 2: ProvinceCode = "BCS"; break;
            case 3: ProvinceCode = "CAMP"; break;
            case 4: ProvinceCode = "CHIS"; break;
            case 5: ProvinceCode = "CHIH"; break;
            case 6: ProvinceCode = "COAH"; break;
            case 7: ProvinceCode = "COL"; break;
            case 8: ProvinceCode = "DF"; break;
            case 9: ProvinceCode = "DGO"; break;
            case 10: ProvinceCode = "MEX"; break;
            case 11: ProvinceCode = "GTO"; break;
            case 12: ProvinceCode = "GRO"; break;
            case 13: ProvinceCode = "HGO"; break;
            case 14: ProvinceCode = "JAL"; break;
            case 15: ProvinceCode = "MICH"; break;
            case 16: ProvinceCode = "MOR"; break;
            case 17: ProvinceCode = "NAY"; break;
            case 18: ProvinceCode = "NL"; break;
            case 19: ProvinceCode = "OAX"; break;
            case 20: ProvinceCode = "PUE"; break;
            case 21: ProvinceCode = "QRO"; break;
            case 22: ProvinceCode = "Q ROO"; break;
            case 23: ProvinceCode = "SLP"; break;
            case 24: ProvinceCode = "SIN"; break;
            case 25: ProvinceCode = "SON"; break;
            case 26: ProvinceCode = "TAB"; break;
            case 27: ProvinceCode = "TAMPS"; break;
            case 28: ProvinceCode = "TLAX"; break;
            case 29: ProvinceCode = "VER"; break;
            case 30: ProvinceCode = "YUC"; break;
            case 31: ProvinceCode = "ZAC"; break;
            default: ProvinceCode = "AGS"; break;
        }
    }

    /** Thailand provinces / states */
    if(CountryValue == 179) {
        // Maps 78 positions, 0 to 77, stored as mixed-case names; an index outside that range
        // gives "Amnat Charoen".
        switch(Province)
        {
            case 0: ProvinceCode = "Amnat Charoen"; break;
            case 1: ProvinceCode = "Ang Thong"; break;
            case 2: ProvinceCode = "Bangkok"; break;
            case 3: ProvinceCode = "Bueng Kan"; break;
            case 4: ProvinceCode = "Buri Ram"; break;
            case 5: ProvinceCode = "Chachoengsao"; break;
            case 6: ProvinceCode = "Chai Nat"; break;
            case 7: ProvinceCode = "Chaiyaphum"; break;
            case 8: ProvinceCode = "Chanthaburi"; break;
            case 9: ProvinceCode = "Chiang Mai"; break;
            case 10: ProvinceCode = "Chiang Rai"; break;
            case 11: ProvinceCode = "Chon Buri"; break;
            case 12: ProvinceCode = "Chumphon"; break;
            case 13: ProvinceCode = "Kalasin"; break;
            case 14: ProvinceCode = "Kamphaeng Phet"; break;
            case 15: ProvinceCode = "Kanchanaburi"; break;
            case 16: ProvinceCode = "Khon Kaen"; break;
            case 17: ProvinceCode = "Krabi"; break;
            case 18: ProvinceCode = "Lampang"; break;
            case 19: ProvinceCode = "Lamphun"; break;
            case 20: ProvinceCode = "Loei"; break;
            case 21: ProvinceCode = "Lop Buri"; break;
            case 22: ProvinceCode = "Mae Hong Son"; break;
            case 23: ProvinceCode = "Maha Sarakham"; break;
            case 24: ProvinceCode = "Mukdahan"; break;
            case 25: ProvinceCode = "Nakhon Nayok"; break;
            case 26: ProvinceCode = "Nakhon Pathom"; break;
            case 27: ProvinceCode = "Nakhon Phanom"; break;
            case 28: ProvinceCode = "Nakhon Ratchasima"; break;
            case 29: ProvinceCode = "Nakhon Sawan"; break;
            case 30: ProvinceCode = "Nakhon Si Thammarat"; break;
            case 31: ProvinceCode = "Nan"; break;
            case 32: ProvinceCode = "Narathiwat"; break;
            case 33: ProvinceCode = "Nong Bua Lamphu"; break;
            case 34: ProvinceCode = "Nong Khai"; break;
            case 35: ProvinceCode = "Nonthaburi"; break;
            case 36: ProvinceCode = "Pathum Thani"; break;
            case 37: ProvinceCode = "Pattani"; break;
            case 38: ProvinceCode = "Phang Nga"; break;
            case 39: ProvinceCode = "Phatthalung"; break;
            case 40: ProvinceCode = "Phatthaya"; break;
            case 41: ProvinceCode = "Phayao"; break;
            case 42: ProvinceCode = "Phetchabun"; break;
            case 43: ProvinceCode = "Phetchaburi"; break;
            case 44: ProvinceCode = "Phichit"; break;
            case 45: ProvinceCode = "Phitsanulok"; break;
            case 46: ProvinceCode = "Phra Nakhon Si Ayutthaya"; break;
            case 47: ProvinceCode = "Phrae"; break;
            case 48: ProvinceCode = "Phuket"; break;
            case 49: ProvinceCode = "Prachin Buri"; break;
            case 50: ProvinceCode = "Prachuap Khiri Khan"; break;
            case 51: ProvinceCode = "Ranong"; break;
            case 52: ProvinceCode = "Ratchaburi"; break;
            case 53: ProvinceCode = "Rayong"; break;
            case 54: ProvinceCode = "Roi Et"; break;
            case 55: ProvinceCode = "Sa Kaeo"; break;
            case 56: ProvinceCode = "Sakon Nakhon"; break;
            case 57: ProvinceCode = "Samut Prakan"; break;
            case 58: ProvinceCode = "Samut Sakhon"; break;
            case 59: ProvinceCode = "Samut Songkhram"; break;
            case 60: ProvinceCode = "Saraburi"; break;
            case 61: ProvinceCode = "Satun"; break;
            case 62: ProvinceCode = "Si Sa Ket"; break;
            case 63: ProvinceCode = "Sing Buri"; break;
            case 64: ProvinceCode = "Songkhla"; break;
            case 65: ProvinceCode = "Sukhothai"; break;
            case 66: ProvinceCode = "Suphan Buri"; break;
            case 67: ProvinceCode = "Surat Thani"; break;
            case 68: ProvinceCode = "Surin"; break;
            case 69: ProvinceCode = "Tak"; break;
            case 70: ProvinceCode = "Trang"; break;
            case 71: ProvinceCode = "Trat"; break;
            case 72: ProvinceCode = "Ubon Ratchathani"; break;
            case 73: ProvinceCode = "Udon Thani"; break;
            case 74: ProvinceCode = "Uthai Thani"; break;
            case 75: ProvinceCode = "Uttaradit"; break;
            case 76: ProvinceCode = "Yala"; break;
            case 77: ProvinceCode = "Yasothon"; break;
            default: ProvinceCode = "Amnat Charoen"; break;
        }
    }

    /** USA provinces / states */
    if(CountryValue == 191) {
        // Maps 64 positions, 0 to 63, with each break on its own line; these cases behave exactly
        // like the one-line cases above. Worked example: index 4 gives "CA", while index 64 or the
        // 1000 set when no state was chosen gives "AL".
        switch(Province)
        {
            case 0: ProvinceCode = "AL";
                break;
            case 1: ProvinceCode = "AK";
                break;
            case 2: ProvinceCode = "AZ";
                break;
            case 3: ProvinceCode = "AR";
                break;
            case 4: ProvinceCode = "CA";
                break;
            case 5: ProvinceCode = "CO";
                break;
            case 6: ProvinceCode = "CT";
                break;
            case 7: ProvinceCode = "DE";
                break;
            case 8: ProvinceCode = "DC";
                break;
            case 9: ProvinceCode = "FL";
                break;
            case 10: ProvinceCode = "GA";
                break;
            case 11: ProvinceCode = "HI";
                break;
            case 12: ProvinceCode = "ID";
                break;
            case 13: ProvinceCode = "IL";
                break;
            case 14: ProvinceCode = "IN";
                break;
            case 15: ProvinceCode = "IA";
                break;
            case 16: ProvinceCode = "KS";
                break;
            case 17: ProvinceCode = "KY";
                break;
            case 18: ProvinceCode = "LA";
                break;
            case 19: ProvinceCode = "ME";
                break;
            case 20: ProvinceCode = "MD";
                break;
            case 21: ProvinceCode = "MA";
                break;
            case 22: ProvinceCode = "MI";
                break;
            case 23: ProvinceCode = "MN";
                break;
            case 24: ProvinceCode = "MS";
                break;
            case 25: ProvinceCode = "MO";
                break;
            case 26: ProvinceCode = "MT";
                break;
            case 27: ProvinceCode = "NE";
                break;
            case 28: ProvinceCode = "NV";
                break;
            case 29: ProvinceCode = "NH";
                break;
            case 30: ProvinceCode = "NJ";
                break;
            case 31: ProvinceCode = "NM";
                break;
            case 32: ProvinceCode = "NY";
                break;
            case 33: ProvinceCode = "NC";
                break;
            case 34: ProvinceCode = "ND";
                break;
            case 35: ProvinceCode = "OH";
                break;
            case 36: ProvinceCode = "OK";
                break;
            case 37: ProvinceCode = "OR";
                break;
            case 38: ProvinceCode = "PA";
                break;
            case 39: ProvinceCode = "PR";
                break;
            case 40: ProvinceCode = "RI";
                break;
            case 41: ProvinceCode = "SC";
                break;
            case 42: ProvinceCode = "SD";
                break;
            case 43: ProvinceCode = "TN";
                break;
            case 44: ProvinceCode = "TX";
                break;
            case 45: ProvinceCode = "UT";
                break;
            case 46: ProvinceCode = "VT";
                break;
            case 47: ProvinceCode = "VA";
                break;
            case 48: ProvinceCode = "WA";
                break;
            case 49: ProvinceCode = "WV";
                break;
            case 50: ProvinceCode = "WI";
                break;
            case 51: ProvinceCode = "WY";
                break;
            case 52: ProvinceCode = "";
                break;
            case 53: ProvinceCode = "AA";
                break;
            case 54: ProvinceCode = "AE";
                break;
            case 55: ProvinceCode = "AP";
                break;
            case 56: ProvinceCode = "";
                break;
            case 57: ProvinceCode = "AS";
                break;
            case 58: ProvinceCode = "FM";
                break;
            case 59: ProvinceCode = "GU";
                break;
            case 60: ProvinceCode = "MH";
                break;
            case 61: ProvinceCode = "MP";
                break;
            case 62: ProvinceCode = "PW";
                break;
            case 63: ProvinceCode = "VI";
                break;
            default: ProvinceCode = "AL";
                break;
        }
    }
}

/// <summary>
/// Rebuilds the grand total from scratch on every call by parsing the text shown on the cart rows,
/// not any stored prices, so it has to run after those labels change. It writes the TotalPrice
/// field and both header labels and returns nothing.
/// </summary>
private void UpdateCartTotal() {

    // FindGameObjectsWithTag returns only active objects carrying the tag, so hidden rows are not
    // counted, and it throws if the ItemPrice tag is not defined. With no rows the array is empty
    // and the price sum stays 0.
    GameObject[] AllPrices = GameObject.FindGameObjectsWithTag("ItemPrice");
    string TempItemPrice;
    // The running sum is a float, so values such as 0.1 are held approximately; the F2 formatting
    // at the end rounds the displayed result to two decimals.
    float TotalCartPrice = 0;

    // Calc Item Total Price
    foreach (GameObject ItemPrice in AllPrices) {
        // Each tagged object needs a Text component; GetComponent returns null otherwise, and
        // reading text from it throws.
        string ActualPrice = ItemPrice.GetComponent<Text>().text;
        
        // Only exactly empty text is treated as a zero price: "$0" becomes "0" once the dollar
        // sign is stripped and adds nothing. A label holding only spaces is not caught here and
        // still goes on to the parse.
        if(ActualPrice == string.Empty) {
            ActualPrice = "$0";
        }
        
        // Only "$" signs are removed. Any other character left, such as a thousands separator or
        // currency word, reaches float.Parse. The labels are written with a decimal point, so it
        // reads them in the invariant culture; it throws FormatException if the text is not a
        // number, which stops the update before either label is written.
        TempItemPrice = Regex.Replace(ActualPrice, @"\$", string.Empty);
        // Worked example: a label "$12.50" becomes "12.50" and adds 12.5; three rows showing
        // "$10", "$5.25" and an empty label sum to 15.25.
        TotalCartPrice += float.Parse(TempItemPrice, CultureInfo.InvariantCulture);
    }

    // Calc Item Total Shipping
    GameObject[] AllShipping = GameObject.FindGameObjectsWithTag("ItemShipping");
    string TempItemShipping;
    // Shipping is summed in a second pass with its own tag lookup, so a row counts here only if
    // its shipping label is active and tagged ItemShipping. A row with no such label adds no
    // shipping and causes no error.
    float TotalCartShipping = 0;
    foreach (GameObject ItemShipping in AllShipping)
    {
        string ActualPrice = ItemShipping.GetComponent<Text>().text;

        // The exact text "Free Shipping" counts as zero. The comparison is case-sensitive and
        // covers the whole string, so any other wording, such as "free shipping", goes down the
        // parsing branch instead.
        if (ActualPrice != "Free Shipping") 
        {
            TempItemShipping = Regex.Replace(ActualPrice, @"\$", string.Empty);
            // Removing "$" and then the literal " Shipping" reduces a label like "$4.99 Shipping"
            // to "4.99", which adds 4.99. The removal needs the leading space: "$4.99Shipping"
            // keeps "Shipping", and an empty shipping label becomes "". Both then fail to parse,
            // and the exception leaves both header labels unchanged.
            TempItemShipping = Regex.Replace(TempItemShipping, @" Shipping", string.Empty);
            TotalCartShipping += float.Parse(TempItemShipping, CultureInfo.InvariantCulture);
        } else {
            // Parsing "0" yields 0, so a free row leaves the shipping sum as it was.
            TempItemShipping = "0";
            TotalCartShipping += float.Parse(TempItemShipping, CultureInfo.InvariantCulture);
        }
    }
    
    // The total is stored in a field rather than a local, so it keeps its last value after this
    // call until the next update. Example: prices of 15.25 and shipping of 4.99 give 20.24.
    TotalPrice = TotalCartPrice + TotalCartShipping;

    // Display Grand Total
    GameObject.Find("CartCanvas/CheckoutHeader/Panel/Price").GetComponent<Text>().text = "$" + TotalPrice.ToString("F2", CultureInfo.InvariantCulture) + " USD";
    // Both headers get the same text, written cart first; if the checkout header cannot be found,
    // the cart header has already changed when the null reference throws. GameObject.Find skips
    // inactive objects, so both headers must be active at this point. Using "F2" with the
    // invariant culture always prints a point and two decimals, so 20.24 becomes "$20.24 USD" and
    // 5 becomes "$5.00 USD".
    GameObject.Find("CheckoutCanvas/CheckoutHeader/Panel/Price").GetComponent<Text>().text = "$" + TotalPrice.ToString("F2", CultureInfo.InvariantCulture) + " USD";
}

/// <summary>
/// Starts the coroutine by name, so ValidateCo is looked up on this component at run time, and a
/// renamed method is not caught by the compiler. Validate returns as soon as the coroutine reaches
/// its first yield, and the rest runs over later frames. Deactivating or destroying this GameObject
/// stops the coroutine, and StopCoroutine with the same name can also end it.
/// </summary>
public void Validate() {
    StartCoroutine("ValidateCo");
}

}
