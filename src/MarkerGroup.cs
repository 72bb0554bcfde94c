/*
 * Gives access to this object's RectTransform, which RequireComponent ensures exists, looking it
 * up on first access and caching it.
 */
using UnityEngine;

using UnityEngine.UI;

[RequireComponent( typeof( RectTransform ) )]
[AddComponentMenu( "MiniMap/Marker Group" )]
public class MarkerGroup : MonoBehaviour {
    RectTransform _rectTransform = null;

    public RectTransform MarkerGroupRect {
        get {
            if( !_rectTransform ) {

                _rectTransform = GetComponent< RectTransform >();
            }

            return _rectTransform;
        }
    }
}
