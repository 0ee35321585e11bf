using UnityEngine;

public class OptimizeFPS : MonoBehaviour
{
	bool IncreasingFPS = false;

	public static int MaxFPS;

	public Main MainScript;


	void Start()
	{
	}

	
	void Update()
	{
		// GetMouseButton(0) also reports a held touch, so the app runs at MaxFPS only while the
		// screen is pressed.
		if (Input.GetMouseButton(0))
		{
			Application.targetFrameRate = MaxFPS;
		}
		else
		{
			Application.targetFrameRate = 8;
		}
	}

	public void IncreaseFPS()
	{
		Application.targetFrameRate = MaxFPS;
	}

	public void DecreaseFPS()
	{
		Application.targetFrameRate = 8;
	}
}
