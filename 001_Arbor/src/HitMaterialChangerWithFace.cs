/*
 * Adds a toggle between two face objects to the material swap: the first hit shows Faces[1] and
 * hides Faces[0], and the next hit reverses this.
 */
using UnityEngine;
public class HitMaterialChangerWithFace : HitMaterialChanger
{
    [SerializeField] private GameObject[] Faces = new GameObject[2];
    private int index;

    public override void MaterialChange()
    {
        base.MaterialChange();
        index++;
        index %= 2;
        Faces[index].SetActive(true);
        Faces[1 - index].SetActive(false);
    }
}
