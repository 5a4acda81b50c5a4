using UnityEngine;

/// <summary>
/// Inherits all pointer and loading behaviour from MenuBonus; the empty methods add nothing.
/// </summary>
public class MenuBlackJackLoad : MenuBonus
{
		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}
}
