/*
 * Once, in Start, sets this object's UISprite name from UserData.SelectedConstruction, so the
 * value must be stored before the object starts. Values 1 to 8 each pick a building sprite. Any
 * other value leaves the sprite unchanged, including the -1 that ClerkStoryBox stores when it
 * starts.
 */
using UnityEngine;

public class ChangeSprite : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        UISprite sprite = this.GetComponent<UISprite>();

        switch (UserData.SelectedConstruction)
        {
            case 1:
                sprite.spriteName = "Warehouse";
                break;
            case 2:
                sprite.spriteName = "BambooForest";
                break;
            case 3:
                sprite.spriteName = "Woods";
                break;
            case 4:
                sprite.spriteName = "Hospital";
                break;
            case 5:
                sprite.spriteName = "HeroStatue";
                break;
            case 6:
                sprite.spriteName = "Challenge";
                break;
            case 7:
                sprite.spriteName = "Temple";
                break;
            case 8:
                sprite.spriteName = "MartialClub";
                break;
            default:
                break;
        }
    }
}
