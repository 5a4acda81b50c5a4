/*
 * Builds the symbol pay table once and keeps its numbers in step with the current bet. While
 * enabled it listens to SlotsGameController.OnBetChange and turns the stake into a multiplier of
 * whole hundreds. Refresh passes that multiplier to each regular symbol row.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlotsPaytable : MonoBehaviour {

	public GameObject SymbolTilePrefab;
	public UIGrid PayTableGrid;

	private bool isInit = false;
	private SlotsGameController slotsGameController;
	private List<SlotsPaytableItem> symbols;
	/// <summary>
	/// Stake divided by 100 with integer division: a bet of 500 gives 5, so a base value of 10
	/// shows as 50. It stays 1 if no controller is found.
	/// </summary>
	private int betModif = 1;

	private void OnEnable()
	{
		slotsGameController = GameObject.FindObjectOfType<SlotsGameController>();
		if(slotsGameController!=null)
		{
			betModif = slotsGameController.Bet;
			betModif /= 100;
			slotsGameController.OnBetChange += OnBetChange;
		}

		// Init runs after betModif is set, so its first Refresh already shows scaled values.
		if(!isInit)
			Init();
	}
	
	private void OnDisable()
	{
		if(slotsGameController!=null)
		{
			slotsGameController.OnBetChange -= OnBetChange;
		}
	}

	private void OnBetChange(object sender, System.EventArgs args)
	{
		if(slotsGameController!=null)
		{
			betModif = slotsGameController.Bet;
			betModif/= 100;
			Refresh();
		}
	}

	private void Refresh()
	{
		for(int i = 0; i < symbols.Count; i++)
		{
			symbols[i].Refresh(betModif);
		}
	}

	private void Init()
	{
		if(symbols==null)
		{
			symbols = new List<SlotsPaytableItem>();
		}
		int idxSlot = Settings.GetSlotsIndex(Settings.CurrentSlotsToLoad);
		foreach(KeyValuePair<Symbol, SymbolInfo> item in SymbolMap.GetMap(idxSlot))
		{
			GameObject slot = Instantiate(SymbolTilePrefab);
			slot.transform.parent = PayTableGrid.transform;
			slot.transform.localScale = new Vector3(1,1,1);
			slot.transform.localPosition = new Vector3(0,0,0);
			
			SlotsPaytableItem pItem = slot.GetComponent<SlotsPaytableItem>();
			pItem.SetImage(item.Key.ImageFile);
			// Scatter and bonus rows get fixed text and are left out of symbols, so Refresh never
			// overwrites their labels.
			if(item.Key.Name.Equals(SymbolMap.SCATTER))
			{
				pItem.SetValuesx2(string.Empty);
				pItem.SetValuesx3(SymbolMap.scatterMap[3]+string.Empty);
				pItem.SetValuesx4(SymbolMap.scatterMap[4]+string.Empty);
				pItem.SetValuesx5(SymbolMap.scatterMap[5]+string.Empty);
			}else if(item.Key.Name.Equals(SymbolMap.BONUS))
			{
				pItem.SetValuesx2(string.Empty);
				pItem.SetValuesx3("3 chest");
				pItem.SetValuesx4("4 chest");
				pItem.SetValuesx5("5 chest");
			}else
			{
				// Revenue entries 0 to 3 feed the 2-, 3-, 4- and 5-of-a-kind labels.
				pItem.SetValuesx2(item.Value.Revenue[0]);
				pItem.SetValuesx3(item.Value.Revenue[1]);
				pItem.SetValuesx4(item.Value.Revenue[2]);
				pItem.SetValuesx5(item.Value.Revenue[3]);
				
				symbols.Add(pItem);
			}
		}
		PayTableGrid.Reposition();
		Refresh();
		isInit = true;
	}
}
