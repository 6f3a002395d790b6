/*
 * Holds the settings of one launcher button that CameraNavigation reads when the button is gazed
 * at or tapped, and moves the button toward the camera while it is hovered.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonScript : MonoBehaviour
{

	public SpriteRenderer iconSprite;
    public enum Type
    { WebLink, App, BackgroundImage, BackgroundColor, BackToLauncher, OpenPanel };
    public Type type;
	public string tooltipText;
	public string webadress;
	public string id;
	public Material backgroundImage;
	public Color backgroundColor;
	public GameObject panelToClose;
	public GameObject panelToOpen;

	private string typeName;
	private bool hover;
	public float newX = 11.0f;
	private Vector3 originalPos;

	void Start ()
	{
		originalPos = transform.position;
		// Until Start runs, originalPos is zero and typeName is null, so GetTypeName returns null
		// before then.
		typeName = type.ToString ();
	}
	
	public string GetTypeName ()
	{
		return typeName;
	}

	public Vector3 getHoverPosition ()
	{
		Vector3 cameraPosition = Camera.main.gameObject.transform.position;
		// Moves 37.5% of the way from the resting position toward the camera; e.g. resting at z 10
		// with the camera at z 0 gives 10 + (0 - 10) * 0.375 = 6.25.
		return originalPos + (cameraPosition - originalPos) * 0.375f;
	}

	public void HoverOn ()
	{
		// The hover flag stops repeated calls from moving the button again; only objects whose
		// name starts with ApplicationButton also raise their icon above their own sprite.
		if (!hover) {
			hover = true;
			transform.position = getHoverPosition ();
			if (name.StartsWith ("ApplicationButton")) {
				iconSprite.sortingOrder=2;
				GetComponent<SpriteRenderer>().sortingOrder=1;
			}
		}
	}

	public void HoverOff ()
	{
		if (hover) {
			hover = false;
			transform.position = originalPos;
			if (name.StartsWith ("ApplicationButton")) {
				iconSprite.sortingOrder=1;
				GetComponent<SpriteRenderer>().sortingOrder=0;
			}
		}
	}
}
