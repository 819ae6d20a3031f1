/*
 * On Start, scales this object uniformly to fit its parent's height against UIRoot.CanvasH, and
 * also runs in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIScale : MonoBehaviour
{
	[SerializeField]
	private RectTransform _rect;
	[SerializeField]
	private float parHeight;
	// Use this for initialization
	void Start()
	{
		_rect  = this.gameObject.GetComponent<RectTransform>();
        parHeight = this.transform.parent.GetComponent<RectTransform>().rect.height;
		if (parHeight < UIRoot.CanvasH)
		{
			// For example, a parent height of 960 with a canvas height of 1920 gives k = 0.5.
			float k = parHeight / UIRoot.CanvasH;
			this.transform.localScale = new Vector3(k, k, 1);
		}
		else
		{
			this.transform.localScale = Vector3.one;
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
}
