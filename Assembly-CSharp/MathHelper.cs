/*
 * Static helpers for screen-size ratios, range remapping, angle and distance maths, NGUI widget
 * placement and clip-region resizing. Most methods are pure functions of their arguments. The
 * screen-based members read Screen, PanelFactory or UIRootAdjustment on each call, so their
 * results follow the current resolution and root setup.
 */
using UnityEngine;

public class MathHelper
{
    public enum PositionToThe
    {
        Left,
        Right,
        Top,
        Bottom,
        Center
    }
	
    public const float kBaseScreenHeight = 768f;

    public static float ScreenHeightRatio
    {
        get
        {
            // Integer height divided by a float constant, so there is no integer truncation: 1536
            // pixels gives 2.
            return Screen.height / kBaseScreenHeight; // base
        }
    }

    public static float ScreenScaleHeight
    {
        get
        {
            return ((float)Screen.height / (float) PanelFactory.Instance().GetFixedSizeRoot.manualHeight);
        }
    }

    public static readonly int clippingPanelLowerEdge = -180;

    public static int ClippingPanelMaxHeight
    {
        get
        {
            // With the edge at -180, a 768-pixel screen gives 588.
            return Screen.height - Mathf.Abs(clippingPanelLowerEdge);
        }
    }

    /// <summary>
    /// Three feet make a yard.
    /// </summary>
    public static float Feet2Yards(float feet)
    {
        return feet / 3f;
    }

    public static float ConvertValueTo01(float baseValue, float oldMin, float oldMax)
    {
        // Not clamped: 5 in [0, 10] gives 0.5 and 15 gives 1.5; equal oldMin and oldMax divide by
        // zero and give infinity or NaN.
        float value = (((baseValue) - oldMin) * (1f)) / (oldMax - oldMin);
        return value;
    }

    public static float ConvertValueToRange(float baseValue, float oldMin, float oldMax, float newMin, float newMax)
    {
        // 5 in [0, 10] mapped to [100, 200] gives 150; values outside the old range extrapolate.
        float newValue = ((baseValue - oldMin) * (newMax - newMin)) / (oldMax - oldMin) + newMin;
        return newValue;
    }

    public static float ApplyCurve(float val, float[] curve)
    {
        // Casting truncates toward zero: 0.257 gives index 25 and a fraction of about 0.7,
        // blending curve[25] and curve[26]. Values just below 1 read curve[100], so the curve
        // needs at least 101 entries; values of -0.01 or below give a negative index.
        int index = (int)(val * 100);
        if (index >= 100)
            return 1;

        float fractional = ((val * 100) - index);
        return Mathf.Lerp(curve[index], curve[index + 1], fractional);
    }

    public static Vector3 PositionWidgetRelativeToWidgetHorizontal(UIWidget refWidget, UIWidget posWidget, float padding = 0f, PositionToThe position = PositionToThe.Right)
    {
        return PositionWidgetRelativeToWidgetHorizontal(refWidget, posWidget.gameObject, padding, position);
    }

    public static Vector3 PositionWidgetRelativeToWidgetHorizontal(UIWidget refWidget, GameObject posWidget, float padding = 0f, PositionToThe position = PositionToThe.Right)
    {
        Vector3 posWidgetPos = posWidget.transform.localPosition;

        // Only x changes, and the result is returned, not applied; Top, Bottom and Center return
        // the current position unchanged.
        if (position == PositionToThe.Right)
        {
            posWidgetPos.x = (refWidget.transform.localPosition.x + (refWidget.width * refWidget.transform.localScale.x) + padding);
        }
        else if (position == PositionToThe.Left)
        {
            posWidgetPos.x = (refWidget.transform.localPosition.x - (refWidget.width * refWidget.transform.localScale.x) - padding);
        }

        return posWidgetPos;
    }

    public static Vector3 PositionWidgetRelativeToWidgetVertical(UIWidget refWidget, UIWidget posWidget, float padding = 0f, PositionToThe position = PositionToThe.Top)
    {
        return PositionWidgetRelativeToWidgetVertical(refWidget, posWidget.gameObject, padding, position);
    }

    public static Vector3 PositionWidgetRelativeToWidgetVertical(UIWidget refWidget, GameObject posWidget, float padding = 0f, PositionToThe position = PositionToThe.Top)
    {
        Vector3 posWidgetPos = posWidget.transform.localPosition;

        // Only y changes; Left, Right and Center return the current position unchanged.
        if (position == PositionToThe.Top)
        {
            posWidgetPos.y = (refWidget.transform.localPosition.y + (refWidget.height * refWidget.transform.localScale.y) + padding);
        }
        else if (position == PositionToThe.Bottom)
        {
            posWidgetPos.y = (refWidget.transform.localPosition.y - (refWidget.height * refWidget.transform.localScale.y) - padding);
        }

        return posWidgetPos;
    }

    public static Vector3 TorrifenToUnityPosition(Vector3 pos)
    {
        // Swaps the vertical axis: the other system's z becomes Unity's y, and its y is negated
        // into Unity's z. UnityToTorrifenPosition undoes this.
        return new Vector3(pos.x, pos.z, -pos.y);
    }

    public static Vector3 UnityToTorrifenPosition(Vector3 pos)
    {
        return new Vector3(pos.x, -pos.z, pos.y);
    }

    public static float GetHeading(Vector3 src, Vector3 dest)
    {
        Vector3 vec = dest - src;
        // Atan2(x, z) measures from +z toward +x: a target along +x gives 90, and one along -x
        // gives -90, which Repeat turns into 270.
        float angle = Mathf.Atan2(vec.x, vec.z) * Mathf.Rad2Deg;

        return Mathf.Repeat(angle, 360);
    }

    public static bool InRange(float value, float min, float max, 
                               bool excludeMin = false, bool includeMax = false)
    {
        if (excludeMin && includeMax)
            return value > min && value <= max;
        if (!excludeMin && includeMax)
            return value >= min && value <= max;
        if (excludeMin && !includeMax)
            return value > min && value < max;

        // Default flags give the half-open range [min, max).
        return value >= min && value < max;
    }

    public static bool InRange01(float value, 
                                 bool excludeMin = false, bool includeMax = false)
    {
        return InRange(value, 0, 1, excludeMin, includeMax);
    }

    public static float AddAngles(float a, float b)
    {
        return Mathf.Repeat(a + b, 360);
    }

    public static float GetRelativeAngle(float fromAngle, float toAngle)
    {
        // The result lies in [-180, 180): from 350 to 10, Repeat(-520, 360) is 200, and minus 180
        // gives 20, the short way round.
        float relAngle = Mathf.Repeat(toAngle - fromAngle - 180, 360) - 180;
        return relAngle;
    }

    public static float GetDistanceXY(Vector3 a, Vector3 b)
    {
        Vector3 diff = a - b;
        diff.z = 0;
        return diff.magnitude;
    }

    public static float GetDistanceXZ(Vector3 a, Vector3 b)
    {
        Vector3 diff = a - b;
        diff.y = 0;
        return diff.magnitude;
    }

    public static int RoundToTheRightInt(float number)
    {
        // Halves always round up: 2.5 gives 3 and -2.5 gives -2, whereas Mathf.RoundToInt gives 2
        // for 2.5.
        return Mathf.FloorToInt(number + 0.5f);
    }
	
    public static bool DoWeNeedBiggerPanels
    {
        get
        {
            // Height over width as a rounded percentage: 768 by 1024 gives 75, so false; 640 by
            // 1136 gives 56, so true.
            return (Mathf.RoundToInt(((float)Screen.height / (float)Screen.width) * 100) < 75);
        }
    }

    public static Vector4 ConvertClippingPanel(Vector4 clipRange, int additionalOffset = 0)
    {
        // additionalOffset is subtracted, so a positive value shrinks the region further; a base
        // height of 768 with no offset gives 588.
        int defaultScreenHeight = RoundToTheRightInt(UIRootAdjustment.OldWidthBasedScreenHeight + ( clippingPanelLowerEdge - additionalOffset ));
            
        // y moves by half the height change, so with y as the clip centre the +y edge keeps its
        // place: w going from 768 to 588 gives y += 90.
        float difference = (clipRange.w - defaultScreenHeight) / 2;
        clipRange.w = defaultScreenHeight;
        clipRange.y += difference; 
        return clipRange;
    }

    public static Vector4 ConvertClippingPanelVariableWidth(Vector4 clipRange, int additionalOffset = 0)
    {
        int defaultScreenHeight = RoundToTheRightInt(UIRootAdjustment.WidthBasedScreenHeight + ( clippingPanelLowerEdge - additionalOffset ));
      
        float difference = (clipRange.w - defaultScreenHeight) / 2;
        clipRange.w = defaultScreenHeight;
        clipRange.y += difference; 
        return clipRange;
    }

    public static Vector4 AdjustClippingPanelToHeight(Vector4 clipRange, int height)
    {       
        // Same centre shift as the two methods above, with the target height passed in.
        float difference = (clipRange.w - height) / 2;
        clipRange.w = height;
        clipRange.y += difference; 
        return clipRange;
    }

    public static Vector3 ConvertScrollBar( Vector3 scrollBar, Vector4 clipRange)
    {
        return  new Vector3(scrollBar.x, clipRange.w, scrollBar.z);
    }
   
    public static void ConvertScrollBar( UIScrollBar scrollBar, float clipRegionW)
    {
        // The cast truncates, so 587.9 gives a height of 587; the bar is then placed at y =
        // -clipRegionW.
        scrollBar.foregroundWidget.height = (int)clipRegionW;
        var pos = scrollBar.gameObject.transform.localPosition;
        pos.y = (-clipRegionW);
        scrollBar.transform.localPosition = pos;
    }

    public static bool NeedsHiResIPad
    {
        get { return Screen.width > 1136; }
    }
	
	public static Vector4 InlineWebViewSize(float borderOffsetFactor, float screensizeFactor)
	{
		float width;
		float height;
		GetContentScaledScreenSize(out width, out height);
		
		// x and y are border offsets and z and w the size, all as fractions of the scaled screen:
		// a width of 1024 with factor 0.05 gives an x offset of 51.2.
		return new Vector4(width * borderOffsetFactor, height * borderOffsetFactor, width * screensizeFactor, height * screensizeFactor);
	}
	
	public static void GetContentScaledScreenSize(out float width, out float height)
	{
		float contentScaleFactor = TORRIFENUtilities.DeviceContentScaleFactor();
		
		width = Screen.width / contentScaleFactor;
		height = Screen.height / contentScaleFactor;
	}
	
	public static int WrapValue(int currentValue, int maxValue, int stepSize)
	{
		currentValue += stepSize;			
		// Values run from 1 to maxValue and wrap at both ends: with max 5, 5 + 1 gives 1 and 1 - 1
		// gives 5. Larger overshoots are not taken modulo, so 3 + 10 gives 1.
		if (currentValue < 1)
		{
			currentValue = maxValue;
		}
		if (currentValue > maxValue)
		{
			currentValue = 1;
		}
		
		return currentValue;
	}
}
