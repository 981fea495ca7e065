/// <summary>
/// Callback type for settings changes, receiving the chosen quality level, high or low.
/// </summary>
public delegate void SettingsEventHandler(SETTING_EVENT e);

public enum SETTING_EVENT{
	QUALITY_HIGH,
	QUALITY_LOW
}
