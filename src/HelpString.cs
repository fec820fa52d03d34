using UnityEngine;

/// <summary>
/// Types the TextMesh's text out over two real seconds, each time its object shows, and then sets
/// completed.
/// </summary>
public class HelpString : MonoBehaviour
{
	public static bool completed;

	private TextMesh textMesh;

	private string fullText;

	private float startTime;

	private bool typing;

	private void OnEnable()
	{
		this.textMesh = base.GetComponent<TextMesh>();
		// Read once, since a later enable may find the text part typed.
		if (this.fullText == null)
		{
			this.fullText = this.textMesh.text;
		}
		this.textMesh.text = string.Empty;
		this.startTime = Time.realtimeSinceStartup;
		this.typing = true;
		HelpString.completed = false;
	}

	private void Update()
	{
		if (!this.typing)
		{
			return;
		}
		int n = (int)Mathf.Min(this.fullText.Length, this.fullText.Length * (Time.realtimeSinceStartup - this.startTime) / 2f);
		this.textMesh.text = this.fullText.Substring(0, n);
		if (n == this.fullText.Length)
		{
			this.typing = false;
			HelpString.completed = true;
		}
	}
}
