/*
 * Sets every Text under this object, inactive ones included, to the Font/enFonts font with Normal
 * style. It then removes itself so this runs once.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UITest : MonoBehaviour
{
	[SerializeField]
	Text [] AllText;
	[SerializeField]
	private float parHeight;
	// Use this for initialization
	void Start()
	{
		AllText = this.gameObject.GetComponentsInChildren<Text>(true);
		for (int i = 0; i < AllText.Length; i++)
		{
			AllText[i].font = Resources.Load("Font/enFonts", typeof(Font)) as Font;
			AllText[i].fontStyle = FontStyle.Normal;
		} 	
		// DestroyImmediate removes only this component, not the GameObject.
		Object.DestroyImmediate( this);	
	}
	
	// Update is called once per frame
	void Update()
	{		
	}
}
