/*
 * Makes this object's material cycle through half-intensity red, green and yellow, 0.3 s per
 * colour. The sequence restarts endlessly with linear easing. Multiplying a Color by 0.5 halves
 * its alpha as well.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using ExtensityMethodLibrary;

public class ColorDoor : MonoBehaviour {
    private Material mat;
	// Use this for initialization
	void Start () {
		    mat = GetComponent<Renderer>().material;
        var seq = DOTween.Sequence();
        seq.Append(mat.DOColor(Color.red * 0.5f, 0.3f));
        seq.Append(mat.DOColor(Color.green * 0.5f ,0.3f));
        seq.Append(mat.DOColor(Color.yellow * 0.5f , 0.3f));
        seq.SetLoops(-1,LoopType.Restart).SetEase(Ease.Linear);
	}
}
