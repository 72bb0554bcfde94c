/*
 * Rotates a UI arrow by setting its RectTransform's rotation. The ArrowRect property finds that
 * component on first use, caches it, and logs an error if it is missing.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu( "MiniMap/Map arrow" )]
public class MapArrow : MonoBehaviour {
	RectTransform _arrowRect = null;
	
	
	public RectTransform ArrowRect {
		get {
			// Checking Unity's null test again means a destroyed component is looked up anew.
			if( !_arrowRect ) {
				
				_arrowRect = GetComponent< RectTransform >();
				
				if( !_arrowRect ) {
                    Debug.LogError("RectTransform not found. MapArrow script must by attached to an Image.");
				}
			}
			
			
			return _arrowRect;
		}
	}
	
	// Directly rotates the arrow.
	public void rotate( Quaternion quat ) {
		ArrowRect.rotation = quat;
	}
}
