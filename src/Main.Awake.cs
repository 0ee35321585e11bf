/*
 * Sets up the product-list interface when the Main component wakes: it caches a few components,
 * binds the search, sort and filter controls and the category menu to handler methods of this
 * class, then hides the secondary canvases and sizes the photo zoom panel. Input flows from these
 * controls to the handlers. The search field starts the GetProducts coroutine with the typed text.
 * Sort entries pass a key string to ChangeSort. Each category entry passes an id string and its
 * submenu name to ChooseCategory. Every lookup uses GameObject.Find with a hierarchy path, and
 * Find skips inactive objects, so any step that deactivates an object must stay after every lookup
 * beneath it.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using SimpleJSON;
using System.Security.Cryptography;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using Facebook.Unity;

public partial class Main : MonoBehaviour
    {
    /// <summary>
    /// Unity calls Awake once per instance as the object loads, before any Start method.
    /// GameObject.Find returns null for a missing or inactive object. A renamed or moved node in
    /// any path here therefore makes the following GetComponent call throw, which stops the rest of
    /// this method and leaves every later control unwired.
    /// </summary>
    private void Awake()
    {
        // Caches the Animation on the sort list of the filter bar that sits directly under
        // ProductListCanvas. This lookup must run while the list's ListMask parent is still
        // active, because that mask is deactivated near the end of this method and Find would then
        // return null.
        DropDownAnim = GameObject.Find("ProductListCanvas/FiltersContainer/Panel/Sort/ListMask/List").GetComponent<Animation>();
        // Same lookup for the second filter bar, which lives inside the scroll content. The two
        // bars carry identical sort and filter buttons, and each gets its own cached animation and
        // its own listeners below.
        DropDown2Anim = GameObject.Find("ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/Sort/ListMask/List").GetComponent<Animation>();
        
        // The AudioSource is taken from this same GameObject; if none is attached, GetComponent
        // returns null and Audio stays null.
        Audio = gameObject.GetComponent<AudioSource>();
        // Unlike SearchBox and the canvases, which are used directly from fields, the ScrollRect
        // is found by path, so it depends on that node keeping this exact name and parent.
        ProductListCanvasScrollRect = GameObject.Find("ProductListCanvas/ScrollRect").GetComponent<ScrollRect>();

        // RemoveAllListeners clears only the listeners added from code, not those set in the
        // Inspector. Clearing them first means the search handler added next is the only
        // code-added listener on this event.
        SearchBox.GetComponent<InputField>().onEndEdit.RemoveAllListeners();
        // onEndEdit fires when editing ends, on submit or when the field loses focus, and passes
        // the field's final text, which may be empty. Each firing starts a new GetProducts
        // coroutine on this component.
        SearchBox.GetComponent<InputField>().onEndEdit.AddListener( delegate(string SearchKeyword) { StartCoroutine(GetProducts(SearchKeyword)); } );

        // The in-content bar's Sort button opens its list through OpenSort2, while the overlay
        // bar's Sort button further down uses OpenSort. Every other handler is shared by both
        // bars.
        GameObject.Find("ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/Sort").GetComponent<Button>().onClick.AddListener(OpenSort2);
            // Each sort entry passes a fixed key string to ChangeSort. The delegate captures a
            // literal rather than a variable, so every entry keeps its own key.
            GameObject.Find("ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/Sort/ListMask/List/BestMatch").GetComponent<Button>().onClick.AddListener(delegate { ChangeSort("default"); });
            // The price entries differ only in the suffix of their key, ascending for PriceUp and
            // descending for PriceDown.
            GameObject.Find("ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/Sort/ListMask/List/PriceUp").GetComponent<Button>().onClick.AddListener(delegate { ChangeSort("price_asc"); });
            GameObject.Find("ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/Sort/ListMask/List/PriceDown").GetComponent<Button>().onClick.AddListener(delegate { ChangeSort("price_desc"); });
            // The Popularity and SellerRating entries send keys that do not match their button
            // names. When changing the keys ChangeSort receives, go by these strings, not by the
            // button names.
            GameObject.Find("ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/Sort/ListMask/List/Popularity").GetComponent<Button>().onClick.AddListener(delegate { ChangeSort("total_tranpro_desc"); });
            GameObject.Find("ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/Sort/ListMask/List/SellerRating").GetComponent<Button>().onClick.AddListener(delegate { ChangeSort("total_weight_score_desc"); });
        // The free-shipping and on-sale buttons call handlers without arguments. Their checkmark
        // images are switched off later in this method, so both filters start with no checkmark
        // shown.
        GameObject.Find("ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/FreeShip").GetComponent<Button>().onClick.AddListener(ChangeFreeShipping);
            GameObject.Find("ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/OnSale").GetComponent<Button>().onClick.AddListener(ChangeOnSale);
        // The overlay bar is wired the same way. It is still findable here, and stays findable
        // later, because the CanvasGroup hiding further down changes only alpha and raycast
        // blocking and does not deactivate the object.
        GameObject.Find("ProductListCanvas/FiltersContainer/Panel/Sort").GetComponent<Button>().onClick.AddListener(OpenSort);
            // These are the same five keys as the in-content list, in the same order. A new sort
            // option needs a button and a listener in both lists, or the two bars will offer
            // different choices.
            GameObject.Find("ProductListCanvas/FiltersContainer/Panel/Sort/ListMask/List/BestMatch").GetComponent<Button>().onClick.AddListener(delegate { ChangeSort("default"); });
            GameObject.Find("ProductListCanvas/FiltersContainer/Panel/Sort/ListMask/List/PriceUp").GetComponent<Button>().onClick.AddListener(delegate { ChangeSort("price_asc"); });
            GameObject.Find("ProductListCanvas/FiltersContainer/Panel/Sort/ListMask/List/PriceDown").GetComponent<Button>().onClick.AddListener(delegate { ChangeSort("price_desc"); });
            GameObject.Find("ProductListCanvas/FiltersContainer/Panel/Sort/ListMask/List/Popularity").GetComponent<Button>().onClick.AddListener(delegate { ChangeSort("total_tranpro_desc"); });
            GameObject.Find("ProductListCanvas/FiltersContainer/Panel/Sort/ListMask/List/SellerRating").GetComponent<Button>().onClick.AddListener(delegate { ChangeSort("total_weight_score_desc"); });
        // Both bars' free-shipping buttons call the same handler with no argument, so the handler
        // cannot tell which bar was pressed. The on-sale pair on the next line is wired the same
        // way.
        GameObject.Find("ProductListCanvas/FiltersContainer/Panel/FreeShip").GetComponent<Button>().onClick.AddListener(ChangeFreeShipping);
        GameObject.Find("ProductListCanvas/FiltersContainer/Panel/OnSale").GetComponent<Button>().onClick.AddListener(ChangeOnSale);

        // This is the only listener added here that calls OpenMenu. The menu canvas it opens
        // starts hidden a little further down.
        GameObject.Find("ProductListCanvas/Header/MenuButton").GetComponent<Button>().onClick.AddListener(OpenMenu);

        // CloseMenu is added next to any listeners these three entries already carry, so the menu
        // closes when one of them is tapped.
        GameObject.Find("MainMenuCanvas/Main/Share").GetComponent<Button>().onClick.AddListener(CloseMenu);
        GameObject.Find("MainMenuCanvas/Main/OrderHistory").GetComponent<Button>().onClick.AddListener(CloseMenu);
        GameObject.Find("MainMenuCanvas/Main/RateOurApp").GetComponent<Button>().onClick.AddListener(CloseMenu);

        // Each of the eleven top-level category buttons opens a submenu by name. The string
        // matches the name of a MainMenuCanvas child, and that child's title and item buttons
        // below use the same string. Renaming a submenu object therefore means updating its paths
        // and these strings together.
        GameObject.Find("MainMenuCanvas/Main/Electronics").GetComponent<Button>().onClick.AddListener(delegate{OpenSubmenu("Electronics");});
        GameObject.Find("MainMenuCanvas/Main/WomensApparel").GetComponent<Button>().onClick.AddListener(delegate{OpenSubmenu("WomensApparel");});
        GameObject.Find("MainMenuCanvas/Main/MensApparel").GetComponent<Button>().onClick.AddListener(delegate{OpenSubmenu("MensApparel");});
        GameObject.Find("MainMenuCanvas/Main/HomeAndGarden").GetComponent<Button>().onClick.AddListener(delegate{OpenSubmenu("HomeAndGarden");});
        GameObject.Find("MainMenuCanvas/Main/BagsAndShoes").GetComponent<Button>().onClick.AddListener(delegate{OpenSubmenu("BagsAndShoes");});
        GameObject.Find("MainMenuCanvas/Main/JewelryAndWatches").GetComponent<Button>().onClick.AddListener(delegate{OpenSubmenu("JewelryAndWatches");});
        GameObject.Find("MainMenuCanvas/Main/Automotive").GetComponent<Button>().onClick.AddListener(delegate{OpenSubmenu("Automotive");});
        GameObject.Find("MainMenuCanvas/Main/BeautyAndHealth").GetComponent<Button>().onClick.AddListener(delegate{OpenSubmenu("BeautyAndHealth");});
        GameObject.Find("MainMenuCanvas/Main/ToysKidsAndBabies").GetComponent<Button>().onClick.AddListener(delegate{OpenSubmenu("ToysKidsAndBabies");});
        GameObject.Find("MainMenuCanvas/Main/SportsAndEntertainment").GetComponent<Button>().onClick.AddListener(delegate{OpenSubmenu("SportsAndEntertainment");});
        // This is the last of the eleven. Each top-level entry has exactly one block below with
        // the same name, whose CategoryTitle button calls CloseSubmenu with that name.
        GameObject.Find("MainMenuCanvas/Main/MusicalInstruments").GetComponent<Button>().onClick.AddListener(delegate{OpenSubmenu("MusicalInstruments");});
        
        

        //Electronics
        GameObject.Find("MainMenuCanvas/Electronics/CategoryTitle").GetComponent<Button>().onClick.AddListener(delegate { CloseSubmenu("Electronics"); });
        // Every item in a submenu calls ChooseCategory with an id string and the name of the
        // submenu it sits in, while the title button above closes that same submenu. Ids are
        // passed exactly as written, with no parsing here. Electronics has fifteen items.
        GameObject.Find("MainMenuCanvas/Electronics/TabletsAndAccessories").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200216621", "Electronics"); });
        GameObject.Find("MainMenuCanvas/Electronics/LaptopsAndAccessories").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("702", "Electronics"); });
        GameObject.Find("MainMenuCanvas/Electronics/ComputersAndPeripherals").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200002342", "Electronics"); });
        GameObject.Find("MainMenuCanvas/Electronics/NetworkingAndStorage").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200002320", "Electronics"); });
        GameObject.Find("MainMenuCanvas/Electronics/CamerasAndPhotography").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200002395", "Electronics"); });
        GameObject.Find("MainMenuCanvas/Electronics/HomeAudioAndVideo").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200002397", "Electronics"); });
        GameObject.Find("MainMenuCanvas/Electronics/VideoGames").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200002396", "Electronics"); });
        GameObject.Find("MainMenuCanvas/Electronics/PortableAudioAndVideo").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200002398", "Electronics"); });
        GameObject.Find("MainMenuCanvas/Electronics/EarphonesAndHeadphones").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("63705", "Electronics"); });
        GameObject.Find("MainMenuCanvas/Electronics/Memory").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("711002", "Electronics"); });
        GameObject.Find("MainMenuCanvas/Electronics/MobilePhones").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("5090301", "Electronics"); });
        GameObject.Find("MainMenuCanvas/Electronics/BagsAndCases").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("380230", "Electronics"); });
        GameObject.Find("MainMenuCanvas/Electronics/Batteries").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("528", "Electronics"); });
        GameObject.Find("MainMenuCanvas/Electronics/Chargers").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("410299", "Electronics"); });
        // This ends the Electronics block. All fifteen of its items pass Electronics as the second
        // argument.
        GameObject.Find("MainMenuCanvas/Electronics/BackupPower").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200003132", "Electronics"); });

        //WomensApparel
        GameObject.Find("MainMenuCanvas/WomensApparel/CategoryTitle").GetComponent<Button>().onClick.AddListener(delegate { CloseSubmenu("WomensApparel"); });
        // WomensApparel has twelve items, each tagged with WomensApparel as the second argument.
        // When copying a line into another block, both the path and this name need changing,
        // because the compiler cannot catch a mismatch between them.
        GameObject.Find("MainMenuCanvas/WomensApparel/Dresses").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200003482", "WomensApparel"); });
        GameObject.Find("MainMenuCanvas/WomensApparel/CoatsAndJackets").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200000775", "WomensApparel"); });
        GameObject.Find("MainMenuCanvas/WomensApparel/Shirts").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200001648", "WomensApparel"); });
        GameObject.Find("MainMenuCanvas/WomensApparel/TopsAndTees").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200000785", "WomensApparel"); });
        GameObject.Find("MainMenuCanvas/WomensApparel/HoodiesAndSweatshirts").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100003141", "WomensApparel"); });
        GameObject.Find("MainMenuCanvas/WomensApparel/Intimates").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200000773", "WomensApparel"); });
        GameObject.Find("MainMenuCanvas/WomensApparel/SwimwearOnePiece").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200005189", "WomensApparel"); });
        GameObject.Find("MainMenuCanvas/WomensApparel/Bikinis").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200214496", "WomensApparel"); });
        GameObject.Find("MainMenuCanvas/WomensApparel/Pants").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100003142", "WomensApparel"); });
        GameObject.Find("MainMenuCanvas/WomensApparel/Skirts").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100005798", "WomensApparel"); });
        GameObject.Find("MainMenuCanvas/WomensApparel/Leggings").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200001089", "WomensApparel"); });
        GameObject.Find("MainMenuCanvas/WomensApparel/Accessories").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200000724", "WomensApparel"); });

        //MensApparel
        GameObject.Find("MainMenuCanvas/MensApparel/CategoryTitle").GetComponent<Button>().onClick.AddListener(delegate { CloseSubmenu("MensApparel"); });
        // MensApparel has eleven items. Some button names also appear under WomensApparel, such as
        // TopsAndTees, Shirts and CoatsAndJackets. Find resolves the full path, though, so each
        // listener binds only the button under its own submenu, with its own id.
        GameObject.Find("MainMenuCanvas/MensApparel/TopsAndTees").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200000707", "MensApparel"); });
        GameObject.Find("MainMenuCanvas/MensApparel/CoatsAndJackets").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200000662", "MensApparel"); });
        GameObject.Find("MainMenuCanvas/MensApparel/Underwear").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200000708", "MensApparel"); });
        GameObject.Find("MainMenuCanvas/MensApparel/Shirts").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200000668", "MensApparel"); });
        GameObject.Find("MainMenuCanvas/MensApparel/HoodiesAndSweatshirts").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100003084", "MensApparel"); });
        GameObject.Find("MainMenuCanvas/MensApparel/JeansAndPants").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100003086", "MensApparel"); });
        GameObject.Find("MainMenuCanvas/MensApparel/Suits").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200000692", "MensApparel"); });
        GameObject.Find("MainMenuCanvas/MensApparel/Shorts").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100003088", "MensApparel"); });
        GameObject.Find("MainMenuCanvas/MensApparel/Swimwear").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200001228", "MensApparel"); });
        GameObject.Find("MainMenuCanvas/MensApparel/Sweaters").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200000701", "MensApparel"); });
        GameObject.Find("MainMenuCanvas/MensApparel/Accessories").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200000599", "MensApparel"); });

        //HomeAndGarden
        GameObject.Find("MainMenuCanvas/HomeAndGarden/CategoryTitle").GetComponent<Button>().onClick.AddListener(delegate { CloseSubmenu("HomeAndGarden"); });
        // HomeAndGarden has eleven items. A Lighting button also exists under Automotive; the two
        // are different paths and pass different ids and submenu names.
        GameObject.Find("MainMenuCanvas/HomeAndGarden/Lighting").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("1504", "HomeAndGarden"); });
        GameObject.Find("MainMenuCanvas/HomeAndGarden/Pets").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100006206", "HomeAndGarden"); });
        GameObject.Find("MainMenuCanvas/HomeAndGarden/KitchenAndDining").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200002086", "HomeAndGarden"); });
        GameObject.Find("MainMenuCanvas/HomeAndGarden/HomeDecor").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("3710", "HomeAndGarden"); });
        GameObject.Find("MainMenuCanvas/HomeAndGarden/PartySupplies").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100002992", "HomeAndGarden"); });
        GameObject.Find("MainMenuCanvas/HomeAndGarden/Textiles").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("40601", "HomeAndGarden"); });
        GameObject.Find("MainMenuCanvas/HomeAndGarden/GardenSupplies").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("125", "HomeAndGarden"); });
        GameObject.Find("MainMenuCanvas/HomeAndGarden/Bathroom").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100004814", "HomeAndGarden"); });
        GameObject.Find("MainMenuCanvas/HomeAndGarden/Organizers").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200003136", "HomeAndGarden"); });
        GameObject.Find("MainMenuCanvas/HomeAndGarden/Security").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("30", "HomeAndGarden"); });
        GameObject.Find("MainMenuCanvas/HomeAndGarden/Faucets").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100006494", "HomeAndGarden"); });

        //BagsAndShoes
        GameObject.Find("MainMenuCanvas/BagsAndShoes/CategoryTitle").GetComponent<Button>().onClick.AddListener(delegate { CloseSubmenu("BagsAndShoes"); });
        // BagsAndShoes has sixteen items covering women's, men's, kids' and baby goods. All of
        // them pass BagsAndShoes as the submenu name, whichever group the button belongs to.
        GameObject.Find("MainMenuCanvas/BagsAndShoes/WomensHandbags").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200000764", "BagsAndShoes"); });
        GameObject.Find("MainMenuCanvas/BagsAndShoes/WomensBackpacks").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("152401", "BagsAndShoes"); });
        GameObject.Find("MainMenuCanvas/BagsAndShoes/WomensWallets").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("152405", "BagsAndShoes"); });
        GameObject.Find("MainMenuCanvas/BagsAndShoes/WomensSandals").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100001611", "BagsAndShoes"); });
        GameObject.Find("MainMenuCanvas/BagsAndShoes/WomensPumps").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200002161", "BagsAndShoes"); });
        GameObject.Find("MainMenuCanvas/BagsAndShoes/WomensFlats").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200002155", "BagsAndShoes"); });
        GameObject.Find("MainMenuCanvas/BagsAndShoes/WomensSneakers").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200002164", "BagsAndShoes"); });
        GameObject.Find("MainMenuCanvas/BagsAndShoes/WomensBoots").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100001607", "BagsAndShoes"); });
        GameObject.Find("MainMenuCanvas/BagsAndShoes/MensWallets").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200010071", "BagsAndShoes"); });
        GameObject.Find("MainMenuCanvas/BagsAndShoes/MensSandals").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100001619", "BagsAndShoes"); });
        GameObject.Find("MainMenuCanvas/BagsAndShoes/MensSneakers").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200002136", "BagsAndShoes"); });
        GameObject.Find("MainMenuCanvas/BagsAndShoes/MensBoots").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100001617", "BagsAndShoes"); });
        GameObject.Find("MainMenuCanvas/BagsAndShoes/MensFlats").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200002253", "BagsAndShoes"); });
        GameObject.Find("MainMenuCanvas/BagsAndShoes/KidsSchoolBags").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("380520", "BagsAndShoes"); });
        GameObject.Find("MainMenuCanvas/BagsAndShoes/KidsShoes").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("32212", "BagsAndShoes"); });
        GameObject.Find("MainMenuCanvas/BagsAndShoes/BabyShoes").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200002101", "BagsAndShoes"); });
        
        //JewelryAndWatches
        GameObject.Find("MainMenuCanvas/JewelryAndWatches/CategoryTitle").GetComponent<Button>().onClick.AddListener(delegate { CloseSubmenu("JewelryAndWatches"); });
        // JewelryAndWatches has eight items, the fewest of any submenu.
        GameObject.Find("MainMenuCanvas/JewelryAndWatches/Rings").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100006749", "JewelryAndWatches"); });
        GameObject.Find("MainMenuCanvas/JewelryAndWatches/Bracelets").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200000097", "JewelryAndWatches"); });
        GameObject.Find("MainMenuCanvas/JewelryAndWatches/NecklacesAndPendants").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200000109", "JewelryAndWatches"); });
        GameObject.Find("MainMenuCanvas/JewelryAndWatches/Earrings").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200000139", "JewelryAndWatches"); });
        GameObject.Find("MainMenuCanvas/JewelryAndWatches/Brooches").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100006748", "JewelryAndWatches"); });
        GameObject.Find("MainMenuCanvas/JewelryAndWatches/WomensWatches").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200214036", "JewelryAndWatches"); });
        GameObject.Find("MainMenuCanvas/JewelryAndWatches/MensWatches").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200214006", "JewelryAndWatches"); });
        GameObject.Find("MainMenuCanvas/JewelryAndWatches/KidsWatches").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200214043", "JewelryAndWatches"); });

        //Automotive
        GameObject.Find("MainMenuCanvas/Automotive/CategoryTitle").GetComponent<Button>().onClick.AddListener(delegate { CloseSubmenu("Automotive"); });
        // Automotive has fourteen items, including the motorcycle entries, which also pass
        // Automotive as the submenu name.
        GameObject.Find("MainMenuCanvas/Automotive/CarDVRs").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100006171", "Automotive"); });
        GameObject.Find("MainMenuCanvas/Automotive/GPS").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200003013", "Automotive"); });
        GameObject.Find("MainMenuCanvas/Automotive/CarVideo").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200003806", "Automotive"); });
        GameObject.Find("MainMenuCanvas/Automotive/CarAudio").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200000576", "Automotive"); });
        GameObject.Find("MainMenuCanvas/Automotive/Alarms").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200000168", "Automotive"); });
        GameObject.Find("MainMenuCanvas/Automotive/ParkAssist").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200000181", "Automotive"); });
        GameObject.Find("MainMenuCanvas/Automotive/Storage").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200000361", "Automotive"); });
        GameObject.Find("MainMenuCanvas/Automotive/AirFresheners").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200000166", "Automotive"); });
        GameObject.Find("MainMenuCanvas/Automotive/CarCovers").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200000177", "Automotive"); });
        GameObject.Find("MainMenuCanvas/Automotive/Lighting").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200216084", "Automotive"); });
        GameObject.Find("MainMenuCanvas/Automotive/CarCare").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("34", "Automotive"); });
        GameObject.Find("MainMenuCanvas/Automotive/DiagnosticTools").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200000322", "Automotive"); });
        GameObject.Find("MainMenuCanvas/Automotive/MotorcycleHelmets").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200000493", "Automotive"); });
        GameObject.Find("MainMenuCanvas/Automotive/MotorcycleJackets").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200000494", "Automotive"); });

        //BeautyAndHealth
        GameObject.Find("MainMenuCanvas/BeautyAndHealth/CategoryTitle").GetComponent<Button>().onClick.AddListener(delegate { CloseSubmenu("BeautyAndHealth"); });
        // BeautyAndHealth has seventeen items, the most of any submenu.
        GameObject.Find("MainMenuCanvas/BeautyAndHealth/HairStyling").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200002474", "BeautyAndHealth"); });
        GameObject.Find("MainMenuCanvas/BeautyAndHealth/StraighteningIrons").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200002487", "BeautyAndHealth"); });
        GameObject.Find("MainMenuCanvas/BeautyAndHealth/HairTrimmers").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200002486", "BeautyAndHealth"); });
        GameObject.Find("MainMenuCanvas/BeautyAndHealth/HairDryers").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200002483", "BeautyAndHealth"); });
        GameObject.Find("MainMenuCanvas/BeautyAndHealth/Scissors").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200002485", "BeautyAndHealth"); });
        GameObject.Find("MainMenuCanvas/BeautyAndHealth/HairColor").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200002462", "BeautyAndHealth"); });
        GameObject.Find("MainMenuCanvas/BeautyAndHealth/HairLossProducts").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200002463", "BeautyAndHealth"); });
        GameObject.Find("MainMenuCanvas/BeautyAndHealth/HairWeaves").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200004946", "BeautyAndHealth"); });
        GameObject.Find("MainMenuCanvas/BeautyAndHealth/HairExtensions").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200004940", "BeautyAndHealth"); });
        GameObject.Find("MainMenuCanvas/BeautyAndHealth/Wigs").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200004949", "BeautyAndHealth"); });
        GameObject.Find("MainMenuCanvas/BeautyAndHealth/Makeup").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("660103", "BeautyAndHealth"); });
        GameObject.Find("MainMenuCanvas/BeautyAndHealth/NailsAndTools").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200002547", "BeautyAndHealth"); });
        GameObject.Find("MainMenuCanvas/BeautyAndHealth/SkinCare").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("3306", "BeautyAndHealth"); });
        GameObject.Find("MainMenuCanvas/BeautyAndHealth/OralHygiene").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("3305", "BeautyAndHealth"); });
        GameObject.Find("MainMenuCanvas/BeautyAndHealth/TattooAndBodyArt").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200003551", "BeautyAndHealth"); });
        GameObject.Find("MainMenuCanvas/BeautyAndHealth/SexProducts").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200003045", "BeautyAndHealth"); });
        GameObject.Find("MainMenuCanvas/BeautyAndHealth/BathAndShower").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200002444", "BeautyAndHealth"); });

        //ToysKidsAndBabies
        GameObject.Find("MainMenuCanvas/ToysKidsAndBabies/CategoryTitle").GetComponent<Button>().onClick.AddListener(delegate { CloseSubmenu("ToysKidsAndBabies"); });
        // ToysKidsAndBabies has thirteen items. Baby products here pass ToysKidsAndBabies, while
        // baby shoes sit under BagsAndShoes and pass that name instead.
        GameObject.Find("MainMenuCanvas/ToysKidsAndBabies/StuffedToys").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100001669", "ToysKidsAndBabies"); });
        GameObject.Find("MainMenuCanvas/ToysKidsAndBabies/RCToys").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200002639", "ToysKidsAndBabies"); });
        GameObject.Find("MainMenuCanvas/ToysKidsAndBabies/ActionFigures").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("2621", "ToysKidsAndBabies"); });
        GameObject.Find("MainMenuCanvas/ToysKidsAndBabies/Balloons").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100001668", "ToysKidsAndBabies"); });
        GameObject.Find("MainMenuCanvas/ToysKidsAndBabies/ModelBuilding").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200002635", "ToysKidsAndBabies"); });
        GameObject.Find("MainMenuCanvas/ToysKidsAndBabies/Blocks").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("2622", "ToysKidsAndBabies"); });
        GameObject.Find("MainMenuCanvas/ToysKidsAndBabies/DollsAndAccessories").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("2605", "ToysKidsAndBabies"); });
        GameObject.Find("MainMenuCanvas/ToysKidsAndBabies/RobotPets").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("2601", "ToysKidsAndBabies"); });
        GameObject.Find("MainMenuCanvas/ToysKidsAndBabies/DrawingToys").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100001650", "ToysKidsAndBabies"); });
        GameObject.Find("MainMenuCanvas/ToysKidsAndBabies/PlayMats").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100001634", "ToysKidsAndBabies"); });
        GameObject.Find("MainMenuCanvas/ToysKidsAndBabies/BabyCarriers").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200003604", "ToysKidsAndBabies"); });
        GameObject.Find("MainMenuCanvas/ToysKidsAndBabies/BabyPools").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200003610", "ToysKidsAndBabies"); });
        GameObject.Find("MainMenuCanvas/ToysKidsAndBabies/BabyMonitors").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("15010508", "ToysKidsAndBabies"); });

        //SportsAndEntertainment
        GameObject.Find("MainMenuCanvas/SportsAndEntertainment/CategoryTitle").GetComponent<Button>().onClick.AddListener(delegate { CloseSubmenu("SportsAndEntertainment"); });
        // SportsAndEntertainment has fourteen items.
        GameObject.Find("MainMenuCanvas/SportsAndEntertainment/Running").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200005156", "SportsAndEntertainment"); });
        GameObject.Find("MainMenuCanvas/SportsAndEntertainment/Cycling").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200003570", "SportsAndEntertainment"); });
        GameObject.Find("MainMenuCanvas/SportsAndEntertainment/Fishing").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100005444", "SportsAndEntertainment"); });
        GameObject.Find("MainMenuCanvas/SportsAndEntertainment/Hunting").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100005471", "SportsAndEntertainment"); });
        GameObject.Find("MainMenuCanvas/SportsAndEntertainment/Shooting").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100005479", "SportsAndEntertainment"); });
        GameObject.Find("MainMenuCanvas/SportsAndEntertainment/Golf").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100005322", "SportsAndEntertainment"); });
        GameObject.Find("MainMenuCanvas/SportsAndEntertainment/Football").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200005061", "SportsAndEntertainment"); });
        GameObject.Find("MainMenuCanvas/SportsAndEntertainment/Soccer").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200005174", "SportsAndEntertainment"); });
        GameObject.Find("MainMenuCanvas/SportsAndEntertainment/Tennis").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100005568", "SportsAndEntertainment"); });
        GameObject.Find("MainMenuCanvas/SportsAndEntertainment/Baseball").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200005067", "SportsAndEntertainment"); });
        GameObject.Find("MainMenuCanvas/SportsAndEntertainment/Hockey").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200005129", "SportsAndEntertainment"); });
        GameObject.Find("MainMenuCanvas/SportsAndEntertainment/Fitness").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100005259", "SportsAndEntertainment"); });
        GameObject.Find("MainMenuCanvas/SportsAndEntertainment/Rollersports").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("200005143", "SportsAndEntertainment"); });
        GameObject.Find("MainMenuCanvas/SportsAndEntertainment/SkiingAndSnowboarding").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100005599", "SportsAndEntertainment"); });

        //MusicalInstruments
        GameObject.Find("MainMenuCanvas/MusicalInstruments/CategoryTitle").GetComponent<Button>().onClick.AddListener(delegate { CloseSubmenu("MusicalInstruments"); });
        // MusicalInstruments has eleven items and is the last submenu block. After it, the method
        // switches from wiring listeners to setting the starting visibility.
        GameObject.Find("MainMenuCanvas/MusicalInstruments/Guitar").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100005413", "MusicalInstruments"); });
        GameObject.Find("MainMenuCanvas/MusicalInstruments/Piano").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100005399", "MusicalInstruments"); });
        GameObject.Find("MainMenuCanvas/MusicalInstruments/Accordion").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100005393", "MusicalInstruments"); });
        GameObject.Find("MainMenuCanvas/MusicalInstruments/Drums").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100005402", "MusicalInstruments"); });
        GameObject.Find("MainMenuCanvas/MusicalInstruments/Violin").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100005418", "MusicalInstruments"); });
        GameObject.Find("MainMenuCanvas/MusicalInstruments/Cello").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100005411", "MusicalInstruments"); });
        GameObject.Find("MainMenuCanvas/MusicalInstruments/Saxophone").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100005427", "MusicalInstruments"); });
        GameObject.Find("MainMenuCanvas/MusicalInstruments/Harmonica").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100005423", "MusicalInstruments"); });
        GameObject.Find("MainMenuCanvas/MusicalInstruments/Flute").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100005422", "MusicalInstruments"); });
        GameObject.Find("MainMenuCanvas/MusicalInstruments/Trumpet").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100005390", "MusicalInstruments"); });
        GameObject.Find("MainMenuCanvas/MusicalInstruments/Trombone").GetComponent<Button>().onClick.AddListener(delegate { ChooseCategory("100005389", "MusicalInstruments"); });



        // Hiding uses CanvasGroup. An alpha of 0 makes the canvas invisible, and turning
        // blocksRaycasts off lets taps pass through to whatever lies underneath. The objects stay
        // active, so Find can still reach them and the listeners added above stay attached.
        MainMenuCanvas.GetComponent<CanvasGroup>().alpha = 0;
        MainMenuCanvas.GetComponent<CanvasGroup>().blocksRaycasts = false;
        // The item and cart canvases start hidden the same way and, like the menu canvas, are
        // reached through fields rather than Find.
        ItemCanvas.GetComponent<CanvasGroup>().alpha = 0;
        ItemCanvas.GetComponent<CanvasGroup>().blocksRaycasts = false;
        CartCanvas.GetComponent<CanvasGroup>().alpha = 0;
        CartCanvas.GetComponent<CanvasGroup>().blocksRaycasts = false;
        // The overlay filter bar starts hidden, so of the two bars only the one inside the scroll
        // content is visible and tappable at launch.
        GameObject.Find("ProductListCanvas/FiltersContainer").GetComponent<CanvasGroup>().alpha = 0;
        GameObject.Find("ProductListCanvas/FiltersContainer").GetComponent<CanvasGroup>().blocksRaycasts = false;
        // All four filter checkmarks are hidden by disabling their Image component. The
        // GameObjects stay active, so enabling the same Image again brings the mark back.
        GameObject.Find("ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/FreeShip/Box/Checkmark").GetComponent<Image>().enabled = false;
        GameObject.Find("ProductListCanvas/FiltersContainer/Panel/FreeShip/Box/Checkmark").GetComponent<Image>().enabled = false;
        GameObject.Find("ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/OnSale/Box/Checkmark").GetComponent<Image>().enabled = false;
        GameObject.Find("ProductListCanvas/FiltersContainer/Panel/OnSale/Box/Checkmark").GetComponent<Image>().enabled = false;
        // Deactivating both ListMask objects collapses the sort lists. This must stay after every
        // Find that reaches into a ListMask, including the two cached animations and the ten
        // sort-entry listeners. Find skips inactive objects, so those lookups would return null
        // and throw.
        GameObject.Find("ProductListCanvas/ScrollRect/Content/FiltersContainer/Panel/Sort/ListMask").SetActive(false);
        GameObject.Find("ProductListCanvas/FiltersContainer/Panel/Sort/ListMask").SetActive(false);
        // WishlistCanvas and PhotoZoom are found by name alone, which searches the whole scene and
        // takes the first active object with that name.
        GameObject.Find("WishlistCanvas").GetComponent<CanvasGroup>().alpha = 0;
        GameObject.Find("WishlistCanvas").GetComponent<CanvasGroup>().blocksRaycasts = false;
        // The BlurBehind component on the main camera starts disabled. Camera.main returns the
        // first enabled camera tagged MainCamera; if there is none, it returns null and this line
        // throws.
        Camera.main.GetComponent<BlurBehind>().enabled = false;
        GameObject.Find("PhotoZoom").GetComponent<CanvasGroup>().alpha = 0;
        GameObject.Find("PhotoZoom").GetComponent<CanvasGroup>().blocksRaycasts = false;
        // Unlike the canvases hidden through CanvasGroup, the discount wheel is deactivated
        // outright. After this, Find can no longer reach it or its children, and code has to go
        // through this field instead.
        DiscountWheelCanvas.SetActive(false);

        // The zoom panel is sized from the screen width in both dimensions, giving nested squares
        // that shrink inward: the background at 95%, the outline at 90%, and the mask and photo at
        // 89%. On a 1080-pixel-wide screen that gives 1026, 972 and 961.2. sizeDelta equals the
        // rect size only when the anchors meet at one point; with stretched anchors it is added to
        // the area between them. The values are taken once here, so a later change of Screen.width
        // does not resize them.
        GameObject.Find("PhotoZoom/Background").GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width-(Screen.width*0.05f), Screen.width-(Screen.width*0.05f));
        // The outline is 5% of the screen width smaller than the background in each dimension,
        // which leaves that much room in total around it.
        GameObject.Find("PhotoZoom/Background/Outline").GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width-(Screen.width*0.1f), Screen.width-(Screen.width*0.1f));
        // The mask is only 1% of the width smaller than the outline, so the gap between outline
        // and mask is much thinner than the gap between background and outline.
        GameObject.Find("PhotoZoom/Background/Outline/ImageMask").GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width-(Screen.width*0.11f), Screen.width-(Screen.width*0.11f));
        // The photo gets the same square size as its mask, so at this point it exactly fills the
        // masked area.
        GameObject.Find("PhotoZoom/Background/Outline/ImageMask/Photo").GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width-(Screen.width*0.11f), Screen.width-(Screen.width*0.11f));
    }
}
