/*
 * Fades a sprite plane in Update. A hide starts the plane clear and raises its alpha to opaque. An
 * open starts it opaque and lowers it to clear. Each one calls its stored callback when it
 * finishes.
 */
using UnityEngine;

public class FadeInOutAnim : AbstractAnim
{
	private bool startOpenAnim;
	private bool startHideAnim;
	public SpriteRenderer fadingPlane;
	public float fadeSpeed;
	
	public override void OnHideAnimStart (System.Action onHideAnimFinished)
	{
		base.OnHideAnimStart (onHideAnimFinished);
		
		Color c = fadingPlane.color;
		fadingPlane.color = new Color (c.r, c.g, c.b, 0f);
		
		startHideAnim = true;
	}
	
	public override void OnOpenAnimStart (System.Action onOpenAnimFinished)
	{
		base.OnOpenAnimStart (onOpenAnimFinished);
		
		Color c = fadingPlane.color;
		fadingPlane.color = new Color (c.r, c.g, c.b, 1f);
		
		startOpenAnim = true;
	}
	
	private void Start ()
	{
	}
	
	/// <summary>
	/// Hide is checked first, so if both flags are set the open waits until the hide ends. At
	/// fadeSpeed 2 and 60 fps, alpha moves about 0.033 per frame, which takes roughly half a
	/// second.
	/// </summary>
	private void Update ()
	{
		if (startHideAnim) {
			Color c = fadingPlane.color;
			float a = c.a + Time.deltaTime * fadeSpeed;
			// Within 0.05 of the end, alpha snaps to the end value; the callback runs before that
			// final colour is written.
			if (a > 0.95f) {
				a = 1f;
				startHideAnim = false;
				
				onHideAnimFinished ();
			}
			fadingPlane.color = new Color (c.r, c.g, c.b, a);
		} else if (startOpenAnim) {
			Color c = fadingPlane.color;
			float a = c.a - Time.deltaTime * fadeSpeed;
			if (a < 0.05f) {
				a = 0f;
				startOpenAnim = false;
				
				onOpenAnimFinished ();
			}
			fadingPlane.color = new Color (c.r, c.g, c.b, a);
		}
	}
}
