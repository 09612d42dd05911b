/*
 * Writes the attached UISprite's atlas and sprite name to the console every frame.
 */
using UnityEngine;

public class TestObject : MonoBehaviour
{
	private UISprite sprite;

	private void Start()
	{
		sprite = GetComponent<UISprite>();
	}

	/// <summary>
	/// Unity calls Start before the first Update, so sprite is already assigned here.
	/// </summary>
	private void Update()
	{
		Debug.Log(sprite.atlas);
		Debug.Log(sprite.spriteName);
	}
}
