/*
 * Base for managed screens: ScreenManager calls OnShow, with optional data, and OnHide, and event
 * handlers are attached through SetEventHandlers.
 */
using UnityEngine;

public abstract class AbstractScreen : MonoBehaviour
{
	protected ScreenEnum screen;
	public IViewEventHandler viewEventHandler;
	public IModelEventHandler modelEventHandler;

	public abstract void OnShow (object optionalData = null);
	public abstract void OnHide ();

	public void SetEventHandlers (IViewEventHandler viewEventHandler, IModelEventHandler modelEventHandler)
	{
		this.viewEventHandler = viewEventHandler;
		this.modelEventHandler = modelEventHandler;
	}

	public virtual void OnButtonClickEvent (GameObject param)
	{

	}

	public virtual void OnDestroy ()
	{
		// Removing a key that is not present returns false without throwing.
		ScreenManager.screens.Remove (screen);
	}
}
