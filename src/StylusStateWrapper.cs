using UnityEngine;

public class StylusStateWrapper
{
	// Constants for button states
	public const int BUTTON_PRIMARY = 1;
    public const int BUTTON_SECONDARY = 2;
    public const int BUTTON_TERTIARY = 4;
    public const int BUTTON_BACK = 8;
    public const int BUTTON_FORWARD = 16;
	
	// Cache some objects for performance
	static System.IntPtr classActivity = System.IntPtr.Zero;
	static System.IntPtr fieldButtonState = System.IntPtr.Zero;
	
	public static int GetButtonState()
	{
		// The class and field IDs are looked up only on the first call and then reused. Every read
		// needs both handles, so they are kept together. The class is kept as a global reference,
		// because the local one that FindClass returns is freed when the frame ends.
		if (fieldButtonState==System.IntPtr.Zero) {

			// Android plugins are buit into unityPlayerActivitySPen. You
			//  will need to rename this if you don't use this default Activity.
			classActivity = AndroidJNI.NewGlobalRef(AndroidJNI.FindClass(
			    "com.lansarix.utilities.UnityPlayerActivitySPen"));
			fieldButtonState = AndroidJNI.GetStaticFieldID(classActivity,
			    "buttonState", "I");
		
		}
		
		return AndroidJNI.GetStaticIntField(classActivity, fieldButtonState);

	}
	

}
