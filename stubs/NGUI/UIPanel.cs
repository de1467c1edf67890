// Small working replacement for NGUI's UIPanel: keeps its draw order (depth, sorting order); nothing is drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public int depth;
	public bool useSortingOrder;
	public int sortingOrder;
}
