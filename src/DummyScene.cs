using UnityEngine;

/// <summary>
/// Placeholder scene that only logs each lifecycle call. SetValue always returns 0, giving a
/// working ISceneCommon for any scene slot.
/// </summary>
public class DummyScene: MonoBehaviour, ISceneCommon
{
	#region ISceneCommon implementation

	/// <summary>
	/// When scene started
	/// </summary>
	public void BeginScene()
	{
		Debug.Log("Dummy Scene : Begin");
	}
	
	/// <summary>
	/// When scene paused by popup
	/// </summary>
	public void PauseScene()
	{
		Debug.Log("Dummy Scene : Pause");
	}
	
	/// <summary>
	/// When scene resumed from popup
	/// </summary>
	public void ResumeScene()
	{
		Debug.Log("Dummy Scene : Resume");
	}
	
	/// <summary>
	/// When scene is finished
	/// </summary>
	public void EndScene()
	{
		Debug.Log("Dummy Scene : End");
	}

	/// <summary>
	/// Set scene value
	/// </summary>
	/// <param name="value">Scene value</param>
	/// <returns>Notification value</returns>
	public int SetValue(string value)
	{
		Debug.Log("Dummy Scene : Set Value - " + value);
		return 0;
	}

	#endregion
}
