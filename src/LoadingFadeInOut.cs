/*
 * Fades a sprite plane the opposite way to a plain cover fade. Open raises alpha from clear to
 * opaque. Hide waits one second in a coroutine, then snaps the plane opaque and lowers it to
 * clear. Each calls the stored callback at the end.
 */
using UnityEngine;
using System.Collections;

public class LoadingFadeInOut : AbstractAnim
{
	private bool startHideAnim;
	private bool startOpenAnim;
	public SpriteRenderer fadingPlane;
	public float fadeInSpeed;
	
	
	public override void OnHideAnimStart (System.Action onHideAnimFinished)
	{
		base.OnHideAnimStart (onHideAnimFinished);
		// Started by method name so the one-second delay runs as a coroutine; the hide flag is
		// raised only after that delay.
		StartCoroutine ("StartHideAnim");
	}
	
	public override void OnOpenAnimStart (System.Action onOpenAnimFinished)
	{
		base.OnOpenAnimStart (onOpenAnimFinished);
		
		Color c = fadingPlane.color;
		fadingPlane.color = new Color (c.r, c.g, c.b, 0f);
		
		startOpenAnim = true;
	}
	
	private IEnumerator StartHideAnim ()
	{	
		yield return new WaitForSeconds (1f);

		Color c = fadingPlane.color;
		fadingPlane.color = new Color (c.r, c.g, c.b, 1f);
				
		startHideAnim = true;
	}
	
	private void Start ()
	{
	}
	
	private void Update ()
	{
		// Open is checked before hide, and each snaps to its target once within 0.05 of it.
		if (startOpenAnim) {
			Color c = fadingPlane.color;
			float a = c.a + Time.deltaTime * fadeInSpeed;
			if (a > 0.95f) {
				a = 1f;
				startOpenAnim = false;
				
				onOpenAnimFinished ();
			}
			fadingPlane.color = new Color (c.r, c.g, c.b, a);
		} else if (startHideAnim) {
			Color c = fadingPlane.color;
			float a = c.a - Time.deltaTime * fadeInSpeed;
			if (a < 0.05f) {
				a = 0f;
				startHideAnim = false;
				
				onHideAnimFinished ();
			}
			fadingPlane.color = new Color (c.r, c.g, c.b, a);
		}
	}
}
