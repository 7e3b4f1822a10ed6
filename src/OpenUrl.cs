using UnityEngine;

public class OpenUrl : MonoBehaviour {

	public string m_AppUrl;

	#region Lock callbacks
	/// <summary>
	/// Ons the access granted from lock
	/// </summary>
	public void AccessGranted()
	{
		// Opens m_AppUrl exactly as set in the Inspector. The lock calls this once access is
		// granted.
		Application.OpenURL(m_AppUrl);
	}

	/// <summary>
	/// Ons the access denied from lock
	/// </summary>
	public void AccessDenied()
	{
	}
	#endregion
}
