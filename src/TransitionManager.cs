using UnityEngine;

/// <summary>
/// Opens one of its child panels at a time, animating the open one out first.
/// </summary>
public class TransitionManager : MonoBehaviour
{
	/// <summary>
	/// The newest instance wins; an earlier one is replaced after the warning.
	/// </summary>
	public static TransitionManager Instance;

	private PanelAnimation CurrentPanel;

	void Awake ()
	{
		if (Instance != null) {
			Debug.LogWarning ("Multiple instances of Transition Manager are not Allowed");
		}
		Instance = this;
	}

	public void Open (string panelName)
	{
		HideCurrent ();
		// Hidden panels are inactive, so they are searched for among inactive children too.
		foreach (PanelAnimation panel in GetComponentsInChildren<PanelAnimation> (true)) {
			if (panel.name == panelName) {
				CurrentPanel = panel;
				panel.AnimateIn ();
				return;
			}
		}
		Debug.LogWarning ("No panel named " + panelName);
	}

	public void HideCurrent ()
	{
		if (CurrentPanel != null) {
			CurrentPanel.AnimateOut ();
			CurrentPanel = null;
		}
	}
}
