/*
 * Scales and centres this object's sprite to the main orthographic camera's view, matching the
 * view's width in landscape and its height in portrait. Example: orthographic size 5 and aspect
 * 16/9 give a view 17.78 by 10, and a 10-wide sprite is scaled up by 1.778.
 */
using UnityEngine;

public class FullScreenSprite : MonoBehaviour {

	public FullScreenSprite () {}

	private void Awake () 
	{
		SpriteRenderer sr = GetComponent<SpriteRenderer> ();
		
		// Orthographic size is half the view height, so doubling it gives the full height in world
		// units.
		float screenHeight = Camera.main.orthographicSize * 2.0f;
		Vector2 screenSize = new Vector2 (Camera.main.aspect * screenHeight,
			screenHeight);
		
		// Bounds are measured at scale 1, so the ratio below multiplies the existing local scale.
		Vector2 spriteSize = sr.sprite.bounds.size;
		
		Vector2 scale = transform.localScale;
		if (screenSize.x >= screenSize.y) 
		{ 
			scale *= screenSize.x / spriteSize.x;	// Landscape orientation
		} 
		else 
		{ 
			scale *= screenSize.y / spriteSize.y;	// Portrait orientation
		}
		
		// Moves the sprite to the world origin so the scaled sprite is centred on it.
		transform.position = Vector2.zero;
		transform.localScale = scale;		
	}
}
