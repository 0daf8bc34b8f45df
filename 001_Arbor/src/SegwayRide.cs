/*
 * Animates a segway from the Vertical and Horizontal axes: the two tires spin about local Y at
 * rates from the sum and difference of the inputs, and the body tilts with forward input.
 */
using UnityEngine;
using UnityEngine.UI;

public class SegwayRide : UpdateFromEx
{
    [SerializeField] GameObject tire_r;   //セグウェイのタイヤを格納。
    [SerializeField] GameObject tire_l;
    [SerializeField] float tire_speed = 1000f; //回転速度
    [SerializeField] GameObject segwayBody;   //セグウェイ本体を格納。

    public override void UpdateMe()
    {
        float y = Input.GetAxis("Vertical");    //前後左右に対応するAxis
        float x = Input.GetAxis("Horizontal");

        //左右のタイヤを回転。前後左右の入力に応じて回転させています。
        tire_l.transform.Rotate(0, (y + x) * Time.deltaTime * tire_speed, 0);
        // Horizontal input adds to one tire and subtracts from the other; for example, y=0 and x=1
        // turns them in opposite directions at tire_speed degrees per second.
        tire_r.transform.Rotate(0, (y - x) * Time.deltaTime * tire_speed, 0);

        //前後に動いている時に、ちょっと前後に傾く処理
        segwayBody.transform.localEulerAngles = new Vector3(-180, 90 - 20 * y, 90);
    }
}
