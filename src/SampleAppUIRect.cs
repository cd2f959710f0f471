/*
 * Stores x, y, width and height as fractions of the screen width, and rect multiplies all four by
 * Screen.width on each read, so 0.1 on a 1080-pixel-wide screen gives 108.
 */
using UnityEngine;

public class SampleAppUIRect {
    private float mX;
    private float mY;
    private float mWidth;
    private float mHeight;
	
	public SampleAppUIRect(float x, float y, float W, float H){
        mX = x; 
        mY = y; 
        mWidth = W; 
        mHeight = H;
    }
	
    public Rect rect {
        get {
			return new Rect(mX* Screen.width, mY * Screen.width, mWidth * Screen.width, mHeight * Screen.width);
        }
    }
}
