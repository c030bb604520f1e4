/*
 * One slot on a spinning reward wheel holding an item and an amount; Start finds the label and
 * icon if they are not assigned, then draws the reward. If the slot holds the Car05 car and the
 * player already owns it, the slot becomes 500 gems before it is drawn.
 */
using UnityEngine;

/// <summary>
/// 转盘上的物品
/// </summary>
public class TurnTableItem : MonoBehaviour
{

    public UILabel label;

    public UISprite icon;

    public GameItem gameitem;

    //转到这个物体的概率
    public float weight;

    //数量
    public int num = 1;


    public void Start()
    {
        if (label == null)
        {
            label = transform.GetComponentInChildren<UILabel>();
        }

        if (icon == null)
        {
            // Without an assigned icon, a child named Sprite carrying a UISprite must exist.
            icon = transform.FindChild("Sprite").GetComponent<UISprite>();
        }



        ShowReward();
    }


    public void ShowReward()
    {
        // The swap changes gameitem and num themselves, not only the display, so later reads of
        // this slot see Gems and 500.
        if (gameitem == GameItem.Car05 && PlayerData.HasBuyCar(CarName.Car05))
        {
            gameitem = GameItem.Gems;
            num = 500;
        }

        // The amount gets an x prefix, e.g. num 500 reads x500.
        label.text = "x" + num;

        ShowIcon();
    }

    public void ShowIcon()
    {
        // Items with no case keep the sprite the icon already had; Car05 shows BigCar while Drop5
        // shows car05.
        switch (gameitem)
        {
            case GameItem.Gems:
                icon.spriteName = "DiamondReward";
                break;

            case GameItem.Coin:
                icon.spriteName = "CoinReward";
                break;

            case GameItem.Car05:
                icon.spriteName = "BigCar";
                break;

            case GameItem.Drop5:
                icon.spriteName = "car05";
                break;

            case GameItem.Drop2:
                icon.spriteName = "car02";
                break;

            case GameItem.Drop3:
                icon.spriteName = "car03";
                break;

            case GameItem.Drop4:
                icon.spriteName = "car04";
                break;

            case GameItem.Drop6:
                icon.spriteName = "car06";
                break;
            case GameItem.Drop7:
                icon.spriteName = "screw";
                break;
            case GameItem.Drop8:
                icon.spriteName = "flower";
                break;
            case GameItem.Drop9:
                icon.spriteName = "crown";
                break;
            case GameItem.Drop10:
                icon.spriteName = "cowboy";
                break;
            case GameItem.Drop11:
                icon.spriteName = "guitar";
                break;
            case GameItem.Drop12:
                icon.spriteName = "truncheon";
                break;
        }
    }
}
