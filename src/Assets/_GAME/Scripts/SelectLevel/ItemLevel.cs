/*
 * A map button for one stage. SetLevel shows the stage number or, when the stage is locked, hides
 * the number and shows the disabled sprite; clicking an unlocked item saves the stage and loads
 * the game scene.
 */
using Rooster;
using UnityEngine;

public class ItemLevel : MonoBehaviour
{
    public UISprite spriteMain;
    public UILabel txtLevel;

    private bool isLock;
    private int level;

    public void SetLevel(int level, bool isLock)
    {
        // Falls back to components found at runtime when the fields were not assigned in the
        // editor.
        if(txtLevel == null)
        {
            txtLevel = transform.GetComponentInChildren<UILabel>();
        }

        if(spriteMain == null)
        {
            spriteMain = GetComponent<UISprite>();
        }

        this.isLock = isLock;

        this.level = level;

        if(isLock)
        {
            txtLevel.gameObject.SetActive(false);
            spriteMain.spriteName = "level_item_disable";
        }
        else
        {
            txtLevel.text = level.ToString();
        }
    }

    void OnClick()
    {
        if (isLock)
            return;
        
		GameSharePref.SetCurrentStage(level);

		Application.LoadLevel("MainGame");
    }
}
