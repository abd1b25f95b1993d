/// <summary>
/// Events that join the menu scripts: screen changes and top bar redraws. Raising one with no
/// subscriber does nothing.
/// </summary>
public static class ActionHandler {
	public static event System.Action<int> ref_UIScreens;
	public static event System.Action ref_UpdateUI;

	public static void setUIScreen(int screenIndex){
		if (ref_UIScreens != null)
			ref_UIScreens (screenIndex);
	}

	public static void Update_UI(){
		if (ref_UpdateUI != null)
			ref_UpdateUI ();
	}
}
