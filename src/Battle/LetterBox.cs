/*
 * On screens narrower than 16:10, shrinks the target cameras into a centered 16:9 band and shows
 * two sprite bars above and below it through a separate belt camera. All work is done once in
 * Awake, and wider screens leave every camera and bar unchanged.
 */
using UnityEngine;

namespace DRADELOR.Battle
{
	public class LetterBox : MonoBehaviour
	{
	    [SerializeField] Camera beltCamera;
	    [SerializeField] SpriteRenderer upper;
	    [SerializeField] SpriteRenderer lower;
	    [SerializeField] Camera[] targetCameras;

	    void Awake()
		{
			var screenRatio = (float)Screen.width / Screen.height;
			var targetRatio = 16f / 9f;
		    if (screenRatio < 1.6f)
		    {
		        // On a 4:3 screen, 1.333 / 1.778 = 0.75, so blank is 0.125 and the band runs from
		        // 0.125 to 0.875 of the height.
		        var adjustSize = screenRatio / targetRatio;
		        beltCamera.enabled = true;
		        upper.gameObject.SetActive(true);
		        lower.gameObject.SetActive(true);
		        float blank = (1f - adjustSize) / 2;
		        var r = new Rect(0f, blank, 1, adjustSize);
		        for (var i = 0; i < targetCameras.Length; i++)
		        {
		            targetCameras[i].rect = r;
		        }

		        // This is the belt camera's visible width in world units, and scale stretches the
		        // sprite's width to match it.
		        var scaleRatio = beltCamera.orthographicSize*2*screenRatio;
		        var scale = scaleRatio/(upper.sprite.texture.width/upper.sprite.pixelsPerUnit);

		        lower.transform.localScale = upper.transform.localScale = new Vector3(scale, scale, 1);

		        // posY is half the band's height in world units and adjustY is half a bar's scaled
		        // height, so each bar starts at the band's edge.
		        var posY = beltCamera.orthographicSize*screenRatio/targetRatio;
                var adjustY = scaleRatio*(upper.sprite.texture.height/(float)upper.sprite.texture.width)/2;
		        upper.transform.localPosition = new Vector3(0, posY+adjustY, 0);
		        lower.transform.localPosition = new Vector3(0, -posY - adjustY, 0);
		    }
		}
	}
}
