using UnityEngine;

/// <summary>
/// Gives its TextMesh a shadow: a child copy in MUI_TextButtonTemplate's shadow colour and offset,
/// whose text follows on each TextChanged message.
/// </summary>
public class MUI_CreateTextShadow : MonoBehaviour
{
	TextMesh tm;
	TextMesh shadow;

	void Awake()
	{
		tm = GetComponent<TextMesh>();
		// A clone of a shadowed text already holds its shadow.
		Transform t = transform.Find("TextShadow");
		if (t)
			shadow = t.GetComponent<TextMesh>();
		else
		{
			GameObject g = new GameObject("TextShadow");
			g.transform.parent = transform;
			g.transform.localPosition = MUI_TextButtonTemplate.shadowTextOffset;
			g.transform.localRotation = Quaternion.identity;
			g.transform.localScale = Vector3.one;
			shadow = g.AddComponent<TextMesh>();
		}
		shadow.color = MUI_TextButtonTemplate.shadowTextColor;
		TextChanged();
	}

	void TextChanged()
	{
		// A TextChanged before Awake (from an inactive window's OnEnable) waits for Awake's copy.
		if (!shadow)
			return;
		shadow.text = tm.text;
		shadow.characterSize = tm.characterSize;
		shadow.fontSize = tm.fontSize;
	}
}
