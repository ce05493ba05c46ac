/*
 * Fills a loot-box detail popup with drop percentages for the box type passed to ShowDetailBox,
 * reading every rate from the loot-box config on UIConfig.Instance. A classic box only shows its
 * own panel. All other boxes show the focus panel: common, rare and epic rows get per-box rates,
 * and GetItemNameFocus picks the one item whose row gets a focus bonus and is mirrored into a
 * highlighted slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupDetailBoxController : MonoBehaviour
{

	[SerializeField] private GameObject classicO;
	[SerializeField] private GameObject focusO;
	[SerializeField] private Transform itemFocus;
	/// <summary>
	/// Row lists are indexed in step with the config reward lists; each row's child 0 holds an
	/// Image and child 1 the percentage Text.
	/// </summary>
	[SerializeField] private List<Transform> listEpictItem;
	[SerializeField] private List<Transform> listRareItem;
	[SerializeField] private List<Transform> listCommonItem;

	/// <summary>
	/// Each call rewrites the row texts, so reopening for another box type gives a fresh result;
	/// the classic case leaves them untouched.
	/// </summary>
	public void ShowDetailBox(BOX_TYPE curBoxType)
	{
		// Both panels are hidden first so exactly one ends up active for whichever branch runs.
		classicO.SetActive(false);
		focusO.SetActive(false);
		if (curBoxType.Equals(BOX_TYPE.CLASSIC_BOX))
		{
			classicO.SetActive(true);
		}
		else if (curBoxType.Equals(BOX_TYPE.VALIANT_BOX) || 
		         curBoxType.Equals(BOX_TYPE.SPITFIRE_BOX) || 
		         curBoxType.Equals(BOX_TYPE.REDTAIL_BOX) ||
		         curBoxType.Equals(BOX_TYPE.FIZARD_BOX))
		{
			focusO.SetActive(true);
			// Each row list needs at least as many entries as its config list, or indexing throws.
			for (int i = 0; i < UIConfig.Instance.GetLootBoxConfig().GetLootBoxCommon().Count; i++)
			{
				listCommonItem[i].GetChild(1).GetComponent<Text>().text = UIConfig.Instance.GetLootBoxConfig().GetLootBoxCommon()[i].pRareBox + " %";
			}
			for (int i = 0; i < UIConfig.Instance.GetLootBoxConfig().GetLootBoxRare().Count; i++)
			{
				// Reset on every pass so only the matching reward gets the bonus.
				float percentFocus = 0;
				if (GetItemNameFocus(curBoxType) == UIConfig.Instance.GetLootBoxConfig().GetLootBoxRare()[i].itemReward)
				{
					percentFocus = UIConfig.Instance.GetLootBoxConfig().GetInventoryLootBox().percentFocusRare;
					// The highlighted slot copies the matching row's sprites; if no reward
					// matches, it keeps whatever an earlier call set.
					itemFocus.GetComponent<Image>().sprite = listRareItem[i].GetComponent<Image>().sprite;
					itemFocus.GetChild(0).GetComponent<Image>().sprite = listRareItem[i].GetChild(0).GetComponent<Image>().sprite;
					itemFocus.GetChild(1).GetComponent<Text>().text = percentFocus+UIConfig.Instance.GetLootBoxConfig().GetLootBoxRare()[i].pRareBox + " %";
				}
				listRareItem[i].GetChild(1).GetComponent<Text>().text = UIConfig.Instance.GetLootBoxConfig().GetLootBoxRare()[i].pRareBox + percentFocus + " %";
			}
			for (int i = 0; i < UIConfig.Instance.GetLootBoxConfig().GetLootBoxEpic().Count; i++)
			{
				listEpictItem[i].GetChild(1).GetComponent<Text>().text = UIConfig.Instance.GetLootBoxConfig().GetLootBoxEpic()[i].pRareBox + " %";
			}
		}
		else
		{
			// Every other box type, including ones GetItemNameFocus does not list, uses the
			// pEpicBox rates and puts the focus on the epic rows.
			focusO.SetActive(true);
			for (int i = 0; i < UIConfig.Instance.GetLootBoxConfig().GetLootBoxCommon().Count; i++)
			{
				listCommonItem[i].GetChild(1).GetComponent<Text>().text = UIConfig.Instance.GetLootBoxConfig().GetLootBoxCommon()[i].pEpicBox + " %";
			}
			for (int i = 0; i < UIConfig.Instance.GetLootBoxConfig().GetLootBoxRare().Count; i++)
			{
				listRareItem[i].GetChild(1).GetComponent<Text>().text = UIConfig.Instance.GetLootBoxConfig().GetLootBoxRare()[i].pEpicBox + " %";
			}
			for (int i = 0; i < UIConfig.Instance.GetLootBoxConfig().GetLootBoxEpic().Count; i++)
			{
				float percentFocus = 0;
				if (GetItemNameFocus(curBoxType) == UIConfig.Instance.GetLootBoxConfig().GetLootBoxEpic()[i].itemReward)
				{
					percentFocus = UIConfig.Instance.GetLootBoxConfig().GetInventoryLootBox().percentFocusEpic;
					itemFocus.GetComponent<Image>().sprite = listEpictItem[i].GetComponent<Image>().sprite;
					itemFocus.GetChild(0).GetComponent<Image>().sprite = listEpictItem[i].GetChild(0).GetComponent<Image>().sprite;
					itemFocus.GetChild(1).GetComponent<Text>().text = percentFocus+UIConfig.Instance.GetLootBoxConfig().GetLootBoxEpic()[i].pEpicBox + " %";
				}
				listEpictItem[i].GetChild(1).GetComponent<Text>().text = UIConfig.Instance.GetLootBoxConfig().GetLootBoxEpic()[i].pEpicBox + percentFocus + " %";
			}
		}
	}

	/// <summary>
	/// Maps a box type to the pieces item it features.
	/// </summary>
	private ITEM_NAME GetItemNameFocus(BOX_TYPE curBoxType)
	{
		if (curBoxType.Equals(BOX_TYPE.VALIANT_BOX))
		{
			return ITEM_NAME.VALIANT_PIECES;
		}
		if (curBoxType.Equals(BOX_TYPE.SPITFIRE_BOX))
		{
			return ITEM_NAME.SPITFIRE_PIECES;
		}
		if (curBoxType.Equals(BOX_TYPE.REDTAIL_BOX))
		{
			return ITEM_NAME.REDTAIL_PIECES;
		}
		if (curBoxType.Equals(BOX_TYPE.FIZARD_BOX))
		{
			return ITEM_NAME.FIZARD_PIECES;
		}
		if (curBoxType.Equals(BOX_TYPE.PROXIMO_BOX))
		{
			return ITEM_NAME.PROXIMO_PIECES;
		}
		if (curBoxType.Equals(BOX_TYPE.TEMPEST_BOX))
		{
			return ITEM_NAME.TEMPEST_PIECES;
		}
		if (curBoxType.Equals(BOX_TYPE.CORVUS_BOX))
		{
			return ITEM_NAME.CORVUS_PIECES;
		}
		if (curBoxType.Equals(BOX_TYPE.CRYO_BOX))
		{
			return ITEM_NAME.CRYO_PIECES;
		}

		// Any unlisted type, such as CLASSIC_BOX, falls back to VALIANT_PIECES.
		return ITEM_NAME.VALIANT_PIECES;
	}
	
}
