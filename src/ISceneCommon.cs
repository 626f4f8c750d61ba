/// <summary>
/// A scene that ControlMain switches: begun when shown, paused and resumed around popups, ended
/// when left.
/// </summary>
public interface ISceneCommon
{
	/// <summary>
	/// When scene started
	/// </summary>
	void BeginScene();

	/// <summary>
	/// When scene paused by popup
	/// </summary>
	void PauseScene();

	/// <summary>
	/// When scene resumed from popup
	/// </summary>
	void ResumeScene();

	/// <summary>
	/// When scene is finished
	/// </summary>
	void EndScene();

	/// <summary>
	/// Set scene value
	/// </summary>
	/// <param name="value">Scene value</param>
	/// <returns>Notification value</returns>
	int SetValue(string value);
}
