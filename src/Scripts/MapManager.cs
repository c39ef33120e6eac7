/*
 * Builds the level-select map. It adds enough row prefabs to the grid to cover MAX_LEVEL, gathers
 * their child ItemLevel components in order and numbers them from 1. Rows alternate between two
 * prefabs, and even rows are mirrored horizontally.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapManager : MonoBehaviour {

    public GameObject itemLevel;
    public GameObject itemLevel2;
    public UIGrid grid;

    private int maxLevel = SpawnerManager.MAX_LEVEL;
    private List<ItemLevel> itemLevelList = new List<ItemLevel>();

	void Start () {
        // Float division keeps a partial row: a MAX_LEVEL of 45 gives 4.5, which rounds up to 5
        // rows.
        double max = System.Math.Ceiling(maxLevel / 10f);
        for (int i = 1; i <= max; i++)
        {
            if (i % 2 == 0)
            {
                GameObject item = NGUITools.AddChild(grid.gameObject, itemLevel2);
                item.transform.localScale = new Vector3(-1, 1, 1);
                foreach (Transform tran in item.transform)
                {
                    ItemLevel itemLv = tran.GetComponent<ItemLevel>();
                    itemLevelList.Add(itemLv);
                }
            }
            else
            {
                GameObject item = NGUITools.AddChild(grid.gameObject, itemLevel);
                foreach (Transform tran in item.transform)
                {
                    ItemLevel itemLv = tran.GetComponent<ItemLevel>();
                    itemLevelList.Add(itemLv);
                }
            }
            
        }
        grid.Reposition();

        for (int i = 0; i < itemLevelList.Count; i++)
        {
            // The second argument is false for indices below the saved max level and true from
            // there on; with a saved max of 3, levels 1 to 3 get false.
            if (i < GameSharePref.GetMaxLevel())
            {
                itemLevelList[i].SetLevel(i + 1, false);
            }
            else
            {
                itemLevelList[i].SetLevel(i + 1, true);
            }
            if (i >= maxLevel)
            {
                itemLevelList[i].gameObject.SetActive(false);
            }
        }
        Rooster.Singleton<Rooster.AdmobManager>.Instance.HideBanner();
	}
    public void OnClickBackMenu()
    {
        Application.LoadLevel("MenuScene");
    }
}
