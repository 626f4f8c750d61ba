/*
 * Calls the empty Hidden method from both Awake and Start.
 */
using UnityEngine;

public class iOSActivityHidden : MonoBehaviour 
{
	#region Monobehaviors

	void Awake()
	{
		Hidden();
	}
	
	void Start () 
	{
		Hidden();
	}

	#endregion

	#region iOS Methods

	private void Hidden()
	{
	}

	#endregion
}
