using UnityEngine;

public class Paddle : MonoBehaviour
{
	public int DiscountValue = 0;

	void OnTriggerEnter2D(Collider2D collision)
	{
		// Plays on every trigger contact.
		GetComponent<AudioSource>().Play();

		// DiscountValue keeps the last named trigger passed. A collider with any other name leaves
		// the value unchanged.
		if (collision.gameObject.name == "Trigger1") { DiscountValue = 1; }
		if (collision.gameObject.name == "Trigger2") { DiscountValue = 2; }
		if (collision.gameObject.name == "Trigger3") { DiscountValue = 3; }
		if (collision.gameObject.name == "Trigger5") { DiscountValue = 5; }
		if (collision.gameObject.name == "Trigger10") { DiscountValue = 10; }
	}
}
