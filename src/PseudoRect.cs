using UnityEngine;

public class PseudoRect
{
	public PseudoRect ()
	{
	}
	
	//Method to set Reference Rect
	public static Rect SetRect (float x, float y, float width, float height)
	{
		float xRatio = (((float)x) / ((float)800));
		
		float yRatio = (((float)y) / ((float)480));
				
		float widthRatio = (((float)width) / ((float)800));
		
		float heightRatio = (((float)height) / ((float)480));
		
		float posX = xRatio * Screen.width;
		
		float posY = yRatio * Screen.height;
		
		float sizeX = widthRatio * Screen.width;
		
		float sizeY = heightRatio * Screen.height;
		
		Rect tempRect = new Rect (posX, posY, sizeX, sizeY);
		
		return tempRect;
	}

	public static Rect SetRect (Rect rect)
	{
		float xRatio = (((float)rect.x) / ((float)800));
		
		float yRatio = (((float)rect.y) / ((float)480));
				
		float widthRatio = (((float)rect.width) / ((float)800));
		
		float heightRatio = (((float)rect.height) / ((float)480));
		
		float posX = xRatio * Screen.width;
		
		float posY = yRatio * Screen.height;
		
		float sizeX = widthRatio * Screen.width;
		
		float sizeY = heightRatio * Screen.height;

		Rect tempRect = new Rect (posX, posY, sizeX, sizeY);
		
		return tempRect;
	}

	public static Vector2 SetPoint (Vector2 point)
	{
		float temp = (((float)point.x) / ((float)800));
		
		float temp1 = (((float)point.y) / ((float)480));
		
		float posX = temp * Screen.width;
		
		float posY = temp1 * Screen.height;
		
		return new Vector2 (posX, posY);
	}

	public static float SetPointAtXAxis (float point)
	{
		float temp = (((float)point) / ((float)800));
		float posX = temp * Screen.width;
		return posX;
	}

	public static float SetPointAtYAxis (float point)
	{
		float temp = (((float)point) / ((float)480));
		float posY = temp * Screen.height;
		return posY;
	}
}
