/*
 * Scales layout from an 800x480 reference screen to the actual screen. init computes the per-axis
 * scale and the aspect once and caches them. GetScaleRect multiplies a rect by that scale, while
 * GetScreenAspect reads the live screen size on each call.
 */
using UnityEngine;

public class GlobalDefine
{
	public const float STANDARD_SCREEN_WIDTH = 800.0f ;
	public const float STANDARD_SCREEN_HEIGHT = 480.0f ;
	public const float STANDARD_SCREEN_ASPECT = STANDARD_SCREEN_WIDTH / STANDARD_SCREEN_HEIGHT ;

	public static Vector2 screenScale ;
	private static bool isInit = false ;
	private static float currentScreenAspect = 1.66f;
	public static void init() {
		if( isInit )
			return;

		screenScale.x = Screen.width / STANDARD_SCREEN_WIDTH ;
		screenScale.y = Screen.height / STANDARD_SCREEN_HEIGHT ;

		currentScreenAspect = (float)Screen.width / (float)Screen.height ;

		isInit = true ;
	}

	public static float GetScreenAspect() {
		return (float)Screen.width / (float)Screen.height ;
	}

	public static float ScreenAspect {
		get {
			if( !isInit )
				init() ;
			return currentScreenAspect ;
		}
	}

	public static Rect GetScaleRect( Rect rect ) {
		init () ;
		// On a 1280x720 screen the scale is (1.6, 1.5), so the rect (100, 50, 200, 40) becomes
		// (160, 75, 320, 60).
		rect.x *= screenScale.x ;
		rect.width *= screenScale.x ;
		rect.y *= screenScale.y ;
		rect.height *= screenScale.y ;
		return rect ;
	}

	public static bool IsGalaxyY() {
		if( Screen.width == 320 && Screen.height == 240 )
			return true ;
		return false ;
	}
}
