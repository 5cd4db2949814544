/*
 * Combines a fading UI image with objects that slide between two positions. Opening fades the
 * image from clear up to fadeTarget, then slides each translator from initialPos to finalPos and
 * fires the callback when the last slide reports done. Hiding slides them back first, then fades
 * the image down. Either part may be absent: with no image the fade ends on its first frame, and
 * with no translators the callback follows the fade directly.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Translator
{
	public TranslateGO translator;
	public Vector3 initialPos;
	public Vector3 finalPos;
}

public class SlidingAnim : AbstractAnim
{
	private bool startOpenAnim;
	private bool startHideAnim;
	public Image fadingPlane;
	public float fadeSpeed;
	public float fadeTarget;
	public Translator[] translators;
	
	public override void OnHideAnimStart (System.Action onHideAnimFinished)
	{
		base.OnHideAnimStart (onHideAnimFinished);
		
		int count = 0;
		if (translators.Length > 0) {
			foreach (Translator t in translators) {
				t.translator.transform.localPosition = t.finalPos;
				// count is shared by all the slide callbacks, so the fade starts only once every
				// translator has finished.
				t.translator.Translate (t.initialPos, 5f, 0.05f, delegate(object data1) {
					count++;
					if (count == translators.Length) {
						if (fadingPlane != null) {
							fadingPlane.gameObject.SetActive (true);
						}
						startHideAnim = true;
					}
				}, null, true);
			}
		} else {
			if (fadingPlane != null) {
				fadingPlane.gameObject.SetActive (true);
			}
			startHideAnim = true;
		}
	}
	
	public override void OnOpenAnimStart (System.Action onOpenAnimFinished)
	{
		base.OnOpenAnimStart (onOpenAnimFinished);
		
		if (fadingPlane != null) {
			Color c = fadingPlane.color;
			fadingPlane.color = new Color (c.r, c.g, c.b, 0f);
		}
		startOpenAnim = true;

		foreach (Translator t in translators) {
			t.translator.transform.localPosition = t.initialPos;
		}
	}
	
	private void Start ()
	{
		// A fadeTarget left at 0 is treated as 1.
		if (fadeTarget == 0) {
			fadeTarget = 1f;
		}
	}
	
	private void Update ()
	{
		if (startHideAnim) {
			float a = 0;

			Color color = Color.black;
			if (fadingPlane != null) {
				color = fadingPlane.color;
				a = color.a - Time.deltaTime * fadeSpeed;
			}
			if (a < 0.05f) {
				a = 0f;
				startHideAnim = false;
				
				onHideAnimFinished ();
			}
			if (fadingPlane != null) {
				fadingPlane.color = new Color (color.r, color.g, color.b, a);
			}
		} else if (startOpenAnim) {
			float a = 1;

			Color c = Color.black;
			if (fadingPlane != null) {
				c = fadingPlane.color;
				a = c.a + Time.deltaTime * fadeSpeed;
			}

			// Without an image a is 1, which passes this test at once whenever fadeTarget is below
			// 1.05.
			if (a > fadeTarget - 0.05f) {
				a = fadeTarget;
				startOpenAnim = false;
				
				int count = 0;
				if (translators.Length > 0) {
					foreach (Translator t in translators) {
						t.translator.transform.localPosition = t.initialPos;
						t.translator.Translate (t.finalPos, 5f, 0.05f, delegate(object data) {
							count++;
							if (count == translators.Length) {
								onOpenAnimFinished ();
							}
						}, null, true);
					}
				} else {
					onOpenAnimFinished ();
				}
			}
			if (fadingPlane != null) {
				fadingPlane.color = new Color (c.r, c.g, c.b, a);
			}
		}
	}
}
