// Small working replacement for NGUI's UIButtonColor: the state colours a button keeps (nothing is tinted here).
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color defaultColor = Color.white;
	public Color hover = Color.white;
	public Color pressed = Color.white;
	public Color disabledColor = Color.gray;
	public float duration = 0.2f;

	protected virtual void OnEnable()
	{
	}
}
