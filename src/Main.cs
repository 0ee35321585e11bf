using UnityEngine;
using UnityEngine.UI;
using UniStripe;

public partial class Main : MonoBehaviour
{
	//CONFIGURABLE FIELDS
	[Header("Version Number")]
	[SerializeField]
	private float MarkupAmount;								//  This will increase or decrease prices by a fixed %  --- 0.12 = 12%
	/// <summary>
	/// This public field is serialized, so it shows in the Inspector under the "Version Number"
	/// header declared above MarkupAmount.
	/// </summary>
	public string Version;

	//REFERENCES
	[Header("Script References")]
    public Database DatabaseScript;
	/// <summary>
	/// These public script references stay null until they are assigned in the Inspector or set in
	/// code.
	/// </summary>
	public OptimizeFPS OptimizeFPSScript;
	public Login LoginScript;
	public SpinWheel SpinWheelScript;
	public UniShare UniShareScript;

	/// <summary>
	/// These public objects are assigned in the Inspector. The prefabs among them are instanced,
	/// and the canvases are toggled on and off.
	/// </summary>
	[Header ("Game Object References")]
	public GameObject ProductContainer;						//  Container for our products or prices in the options menu
    public GameObject ProductSpacer;						//  Space after each product (for improved readability)
	public GameObject WishlistHeart;						//  The heart icon to change wish list color
	public GameObject HeartPrefab;							//  The product to add or delete to the wish list
	public GameObject WishlistPrefab;						//  The wish list item
	public GameObject CartPrefab;							//  The product to add to the cart
	public GameObject ItemContainer;						//  Item container for organisation
    public GameObject ItemCanvas;							//  We enable this once a product has been loaded for viewing
	public GameObject ScrollImage;							//  Item info scroll instruction effect
	public GameObject OptionContainer;						//  Item sizes & colors, container
	public GameObject OptionChoiceText;						//  Prefab to display the two different size & color options for products, which have them
	public GameObject OptionChoiceImage;					//  Prefab to display the option when its an image
	public GameObject ListToPageExpander;					//  This expands the scroll while the user is in the product list, to avoid snapping back the bottom
	public GameObject RatingContainer;						//  To put the individual star ratings in
	public GameObject AverageRatingContainer;				//  To put the average star rating in
	public GameObject WishlistCanvas;						//  The entire wishlist
	public GameObject CartCanvas;							//  The entire cart
	public GameObject InactivePool;							//  Otherwise we cannot disable within unity grid layout group (need to disable GameObject container)
	public GameObject ProductListPanel;						//  Contains only products
	public GameObject ProductListCanvas;					//  We enable this to show our generated products
	public GameObject DiscountWheelCanvas;					//  The popup for spinning the discount wheel
	public InputField SearchBox;							//  The search box
	public AudioClip Click;									//  Main menu aduio source
	public AudioClip Ding;									//  For item clicking
	public AudioClip Whoosh;								//  For item entering
	public AudioClip Close;									//  For item exiting
	public AudioClip Boop;                                  //  Replace menu transition click
    public GameObject MainMenuCanvas;						//  Enable the menu after loading
	/// <summary>
	/// One sprite per card brand, kept next to each other so each brand maps to its own icon.
	/// </summary>
	public Sprite CardVisa;
	public Sprite CardMastercard;
	public Sprite CardAmex;
	public Sprite CardDiscover;
	public Sprite CardJCB;
	public Sprite CardDiners;

	//PRIVATE COMPONENTS
	private GameObject[] AllItems;							//  All products within Unity3D
	/// <summary>
	/// These private references are not serialized. They must be filled in code before first use,
	/// or they stay null.
	/// </summary>
	private ScrollRect ProductListCanvasScrollRect;			//  Scroll rect
	private Animation DropDownAnim;							//  Drop down menu animation
	private Animation DropDown2Anim;						//  Second drop down menu animation
	/// <summary>
	/// Public, unlike the private components around it, so it can be assigned in the Inspector. The
	/// clips below play through an AudioSource such as this one.
	/// </summary>
	public AudioSource Audio;

	//VARIABLES
	//  Booleans
	public static bool InitialFilters;						//  Has the user entered a menu?
	public bool ProductsLoaded;								//  Indicates whether products have been loaded
	private bool ReviewsLoaded;								//  Indicates whether reviews have been loaded
	/// <summary>
	/// One flag per option slot, matching the three numbered ChoiceId, Option and Choice fields.
	/// </summary>
	private bool Option1Selected;							//  Indicates if option 1 is selected for the given product
	private bool Option2Selected;							//  Indicates if option 2 is selected for the given product
	private bool Option3Selected;							//  Indicates if option 3 is selected for the given product
	private bool WishlistClick;								//  Triggers the load wishlist menu function
	private bool CartClick;									//  Triggers the load cart menu function
	private bool HistoryClick;								//  Triggers the order history checkbox
	private bool CartIsOpen;								//  Cart open / closed
	private bool WishlistIsOpen;							//  Wishlist open / closed
	private bool Sort1IsOpen;								//  Sort drop down
	private bool Sort2IsOpen;								//  Second sort drop down
	private bool StopGetProducts;							//  This prevents anything from happening while get products is running
	private bool SubMenuIsOpen;                             //  This manages the opening / closing animation of the sub menu
	private bool MainLayoutGroupActive;						//  Keeps track of if the top menu is active
	private bool ItemPageActive;							//  This means the item page is active
	private int BatterySaverLevel;							//  0 - 0 - 1 (0 means not activated all levels unchecked)
	private bool Sounds;									//  State of the sounds!
	private bool ShareDiscountCompleted;                    //  Indicates if the share discount operation completed, in order to show the spin again button
	private bool ShareDiscountSucceeded;                    //  Indicates if the share discount operation succeeded
	private bool FirstLoad;									//  This means the user has viewed at least one product item page (bool used to decide of levels ctrl state to be at default)
	private bool FromItemPage;								//  Indicates we are shopping, and the wishlist / cart menus should expect a layout change
	/// <summary>
	/// Starts as true, so the page path is assumed available until code clears this flag.
	/// </summary>
	private bool UniWebViewLoaded=true;						//  Used to decide if the UniStripe Popup or Page is to be used
	/// <summary>
	/// Static, like InitialFilters. The count is shared across instances and is not shown in the
	/// Inspector.
	/// </summary>
	public static int WishNum;								//  Saves the amount of items on the wishlist
	public static int CartNum;								//  Saves the amount of items on the cart
	/// <summary>
	/// Static as well. Any script can read it without holding a reference to Main.
	/// </summary>
	public static int OrderNum;								//  Row number for a given card or paypal order
	private int ItemPosY;									//  Used to determine and save the user's item scrolling activity
	private int NumOptions;									//  This refers to the number of size choices for the dynamically generated menu
	/// <summary>
	/// Counts pages of products fetched so far, so the next request can continue from where the
	/// list ends.
	/// </summary>
	private int page;										//  This keeps track of the product list scrolling for when scrolling to the bottom to fetch more products
	/// <summary>
	/// Kept separate from page so review paging does not disturb product list paging.
	/// </summary>
	private int ReviewPage;									//  This keeps track of the reviews list page for when scrolling to the bottom of the page
	private int Quantity;									//  The product quantity (of items within the cart)
	private int NativeScreenWidth;							//  The native screen resolution for the device
	private int NativeScreenHeight;							//  The native screen resolution for the device
	private float ExtraDiscount;
	private int Province;									//  The province ID, for stripe error testing, using alias numbers beforehand
	private bool DropDownCountrySelected;					//  To track the first time this menu has been activated
	//  Strings
	private string CurrentPage;								//  Keeps track of the current default store category (front end link set up) ex: NEW
	private string IPCountryCode;							//  The IP country code sent by our php
	private string Sort;									//  The product sort order
	private string FreeShipping;							//  Flag the product to only show free shipping items
	private string OnSale;									//  Flag the product to only show on sale items
	private string CurrentKeyword;							//  Keep track of our search keyword
	private string CategoryID;								//  We don't use the word category as we will have subcategories, better to have numeric matching so we can set custom subcategories as a string
	/// <summary>
	/// Stores which SKU the loaded reviews belong to, so they can be matched to the current
	/// product.
	/// </summary>
	private string ReviewSKU;								//  To store current SKU for which we are loading reviews
	/// <summary>
	/// Each numbered ChoiceId, Option and Choice field pairs with the matching Option1Selected to
	/// Option3Selected flag, so the three sets share the same numbering.
	/// </summary>
	private string ChoiceId1, ChoiceId2, ChoiceId3;			//  The product ID choice for product options (size & color)
	private string ChoiceId;								//  The product ID (choice) for where children variants are available
	private string Option1, Option2, Option3;				//  The option ID (size) for where size and color options are supported
	private string Choice1, Choice2, Choice3;				//  This is used for colors, and the string contains just the price
	private string SkuProducts;								//  All products uploaded in the aws database with the same SKU (but different size options available) 
	/// <summary>
	/// Holds a single letter, "C" or "W", that selects which menu is meant.
	/// </summary>
	private string MenuType;								// "C" or "W" for wishlist or cart
	private string FirstName;
	private string LastName;
	private string FBFirstName;								//  Serving to update the database
	private string FBLastName;								//  Serving to update the database
	private string Email;
	private string CountryCode;
	private string ProvinceCode;
	/// <summary>
	/// Private and not serialized, so the token lives only in memory for this run and never appears
	/// in the Inspector or saved scene data.
	/// </summary>
	private string _token;									//  Stripe "cartToken" to piggyback within our POST http request to PHP
	/// <summary>
	/// Holds the last Stripe error object, kept alongside the token for the same checkout.
	/// </summary>
	private UniStripeError _error;                          //  The return object for stripe errors.

	//PRIVATE COMPONENTS INITIALIZER
	private float TotalPrice;								//  Used to cache and send the total cost to stripe
	private string ZoomedImageURL;							//  The picture the open zoom waits for
}
