using UnityEngine;

/// <summary>
/// Both Unity callbacks are empty, so this component has no effect.
/// </summary>
public class TimeTest : MonoBehaviour
{
	void Start()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
