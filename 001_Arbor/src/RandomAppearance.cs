using UnityEngine;

public class RandomAppearance : MonoBehaviour
{
    [SerializeField] private float percent = 100;

    // Start is called before the first frame update
    void Start()
    {
        // 0~100の間でランダムな数字を生成する//
        int rnd = UnityEngine.Random.Range(0, 100);

        // percent が rnd より大きければ有効にする。 
        // rnd の数字によって生成する確率に差があたえられる // 
        bool isValid = percent > rnd;
        gameObject.SetActive(isValid);
    }
}
