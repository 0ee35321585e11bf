using UnityEngine;

public class SpinWheel : MonoBehaviour
{
	public OptimizeFPS OptimizeFPSScript;

	public Paddle PaddleScript;
	public Main MainScript;
	public AudioClip[] PaddleHit;

	private AudioSource audio;

	bool WheelSpinning = false;
	GameObject Triggers;
	public static bool AllDone;
	public float ExtraDiscount = 0;
	public static bool FastEnough = false;

	void Start()
	{
		rb = GetComponent<Rigidbody2D>();
		audio = GetComponent<AudioSource>();
		
		StartPosition = new Vector2(transform.position.x, transform.position.y);
		Triggers = GameObject.Find("DiscountWheelCanvas/Wheel/Triggers");
		// The triggers stay off until a swipe is fast enough, so paddle contacts during slow
		// swipes set no discount.
		Triggers.SetActive(false);

		AllDone = false;
		FastEnough = false;

		amount = 10000f;
	}

	void Update()
	{
	}


	public float amount;
	private static bool _isMouseDown;

	private float h;
	private float v;


	public void FixedUpdate()
	{
		if (_isMouseDown)
		{
			GameObject Paddle = GameObject.Find("DiscountWheelCanvas/Paddle/Paddle");
			Paddle.GetComponent<PolygonCollider2D>().enabled = true;

			h = -Input.GetAxis("Mouse X") * amount;
			v = Input.GetAxis("Mouse Y") * amount;

			rb.AddTorque(h);
			rb.AddTorque(v);

			print("v: " + v);
			print("h: " + h);

			// h and v are the raw axis times amount (10000). The threshold -50000 is reached when
			// Mouse X is at least 5 (h is negated) or Mouse Y is at most -5.
			if (h <= -50000 || v <= -50000)
			{
				if (FastEnough == false)
				{
					FastEnough = true;

					Triggers.SetActive(true);

					// Layer 2 is Unity's Ignore Raycast layer, so OnMouseDown stops firing on the
					// wheel while it spins.
					gameObject.layer = 2;

					GameObject.Find("DiscountWheelCanvas/Swipe/Faster").GetComponent<CanvasGroup>().alpha = 0;
					StartCoroutine(MainScript.HideWheelText());
				}
			}
		}




		if (FastEnough == true)
		{
			// The prize is read once, when the wheel body comes to rest. AllDone keeps later
			// frames from overwriting it.
			if (rb.IsSleeping() == true)
			{
				if (AllDone == false)
				{
					ExtraDiscount = PaddleScript.DiscountValue;
					AllDone = true;

					gameObject.layer = 4;
				}
			}
		}
	}



	private void OnMouseDown()
	{
		_isMouseDown = true;
	}

	private void OnMouseUp()
	{
		_isMouseDown = false;
		
		if (rb.IsSleeping() == false)
		{
			// The "Faster" hint shows only when the wheel was released still moving and never
			// reached the threshold.
			if (FastEnough == false)
			{
				GameObject.Find("DiscountWheelCanvas/Swipe/Faster").GetComponent<CanvasGroup>().alpha = 1;
			}
		}
	}

	public Rigidbody2D rb;

	Vector2 StartPosition;
}
