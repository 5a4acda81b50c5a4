using UnityEngine;

/// <summary>
/// Short status message about the connection, shown on top of the current screen.
/// </summary>
public class Toast : MonoBehaviour
{
	public enum Type
	{
		CONNECTING,
		NO_CONNECTION
	}

	/// <summary>
	/// The message label. Only the label is shown and hidden, so this component stays active and
	/// can be found.
	/// </summary>
	public UILabel Label;

	private static Toast instance;

	/// <summary>
	/// The scene's toast; a bare one (messages only logged) is created when the scene has none.
	/// </summary>
	public static Toast Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<Toast>();

				if (instance == null)
				{
					instance = new GameObject("Toast").AddComponent<Toast>();
				}
			}
			return instance;
		}
	}

	public void Show(Type type)
	{
		string text = textFor(type);
		Debug.Log("Toast: " + text);

		if (Label != null)
		{
			Label.text = text;
			Label.gameObject.SetActive(true);
		}
	}

	public void Hide()
	{
		if (Label != null)
		{
			Label.gameObject.SetActive(false);
		}
	}

	private string textFor(Type type)
	{
		switch (type)
		{
			case Type.CONNECTING:
				return "Connecting...";
			case Type.NO_CONNECTION:
				return "No internet connection";
		}
		return string.Empty;
	}
}
