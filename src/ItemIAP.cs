using UnityEngine;

/// <summary>
/// Only holds idItem for other code; Start and Update do nothing.
/// </summary>
public class ItemIAP : MonoBehaviour
{
	public int idItem;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
