/*
 * Base for screen and pop-up animations: the start methods only store the finish callback, which
 * subclasses invoke when their animation ends.
 */
using UnityEngine;

public abstract class AbstractAnim : MonoBehaviour
{
	protected System.Action onHideAnimFinished;
	protected System.Action onOpenAnimFinished;
	public virtual void OnOpenAnimStart (System.Action onOpenAnimFinished)
	{
		this.onOpenAnimFinished = onOpenAnimFinished;
	}
	
	public virtual void OnHideAnimStart (System.Action onHideAnimFinished)
	{		
		this.onHideAnimFinished = onHideAnimFinished;
	}
}
