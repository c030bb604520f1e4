/*
 * Label that, once racing has started, shows the player car's rank from CarsManager every frame.
 */
using UnityEngine;


/// <summary>
/// 显示排名
/// </summary>
public class ShowRank : MonoBehaviour
{

    private UILabel lable;


    void Start()
    {
        lable = GetComponent<UILabel>();
    }


    void Update()
    {
        if (!GameManager.Instance.startRacing)
        {
            return;
        }

        GameObject car = CarsManager.Instance.GetUserCar();

        lable.text = "rank: " + CarsManager.Instance.GetRank(car);
    }
}
