/*
 * Maps a clicked button's name to a ButtonType and passes it to the registered handler.
 */
using UnityEngine;
using System;

public abstract class PopUpBase : MonoBehaviour
{
	protected Action<ButtonType> PopUpHandler;
	public abstract void OnShow ();
	public abstract void OnHide ();

	public virtual void Start ()
	{
	}

	public void AddPopUpHandler (Action<ButtonType> handler)
	{
		this.PopUpHandler = handler;
	}

	public virtual void OnButtonClick (GameObject button)
	{
		// Any name not listed below stays OK.
		ButtonType t = ButtonType.OK;
		switch (button.name) {
		case "BtnClose":
			t = ButtonType.CLOSE;
			break;
		
		case "BtnCancel":
			t = ButtonType.CANCEL;
			break;
		
		case "BtnOk":
			t = ButtonType.OK;
			break;
		}
	
		if (PopUpHandler != null) {
			PopUpHandler (t); 
			// The handler is cleared after use, so it fires at most once.
			this.PopUpHandler = null;
		}
	}
}
