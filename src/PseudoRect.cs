/*
 * Scales coordinates from an 800 by 480 reference layout to the current screen: x and width are
 * scaled by Screen.width / 800, and y and height by Screen.height / 480.
 */
using UnityEngine;

public class PseudoRect
{
	public PseudoRect ()
	{
	}
	
	//Method to set Reference Rect
	public static Rect SetRect (float x, float y, float width, float height)
	{
		// Example: x 400 and width 200 on a 1600-wide screen give ratios of 0.5 and 0.25, which
		// become 800 and 400.
		float xRatio = x / 800f;
		
		float yRatio = y / 480f;
				
		float widthRatio = width / 800f;
		
		float heightRatio = height / 480f;
		
		float posX = xRatio * Screen.width;
		
		float posY = yRatio * Screen.height;
		
		float sizeX = widthRatio * Screen.width;
		
		float sizeY = heightRatio * Screen.height;
		
		return new Rect (posX, posY, sizeX, sizeY);
	}

	/// <summary>
	/// Same scaling as the four-value overload, with the values taken from rect.
	/// </summary>
	public static Rect SetRect (Rect rect)
	{
		float xRatio = rect.x / 800f;
		
		float yRatio = rect.y / 480f;
				
		float widthRatio = rect.width / 800f;
		
		float heightRatio = rect.height / 480f;
		
		float posX = xRatio * Screen.width;
		
		float posY = yRatio * Screen.height;
		
		float sizeX = widthRatio * Screen.width;
		
		float sizeY = heightRatio * Screen.height;

		return new Rect (posX, posY, sizeX, sizeY);
	}

	/// <summary>
	/// Scales position only; the point (800, 480) maps to the screen's far corner.
	/// </summary>
	public static Vector2 SetPoint (Vector2 point)
	{
		float xRatio = point.x / 800f;
		
		float yRatio = point.y / 480f;
		
		float posX = xRatio * Screen.width;
		
		float posY = yRatio * Screen.height;
		
		return new Vector2 (posX, posY);
	}

	public static float SetPointAtXAxis (float point)
	{
		float xRatio = point / 800f;
		return xRatio * Screen.width;
	}

	public static float SetPointAtYAxis (float point)
	{
		float yRatio = point / 480f;
		return yRatio * Screen.height;
	}
}
