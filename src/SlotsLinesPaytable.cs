/*
 * Fills the pay-lines grid with one row per line from LinePaths on first enable; isInit stops
 * later enables from adding rows again.
 */
using UnityEngine;

public class SlotsLinesPaytable : MonoBehaviour {

	public GameObject LinePrefab;
	public UIGrid PayTableLinesGrid;

	private bool isInit = false;

	private void OnEnable()
	{
		if(!isInit)
			Init();
	}

	private void Init()
	{
		for(int i =0; i<LinePaths.GetLinesCount(); i++)
		{
			GameObject line = Instantiate(LinePrefab);
			line.transform.SetParent(PayTableLinesGrid.transform);
			line.transform.localScale = Vector3.one;
			line.transform.localPosition = Vector3.zero;
			line.name = "Line_"+i;
			line.GetComponent<PayLinesFill>().Setup(i);
		}
		PayTableLinesGrid.Reposition();
		isInit = true;
	}
}
