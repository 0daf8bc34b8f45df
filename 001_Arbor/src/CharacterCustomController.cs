/*
 * Chooses between a male and a female CharacterCustomization by IsFemale and initializes the
 * chosen one once. The player's character takes its gender and setup from YouManager, while other
 * characters are randomized or reset. The remaining methods forward gender switching, saving and
 * facial expressions to whichever model is current.
 */
using AdvancedCustomizableSystem;
using UnityEngine;

public class CharacterCustomController : MonoBehaviour
{
    public bool IsYou;
    public bool IsFemale = false;
    [SerializeField]
    CharacterCustomization male, female;
    [SerializeField]
    bool isRandomStart = false;
    bool setUpFin;

    public CharacterCustomization CurrentCharacter
    {
        get
        {
            if (IsFemale) return female;
            return male;
        }
    }

    private void Start()
    {
        Setup();
    }

    public void Setup()
    {
        // The flag makes Setup run only once, so calling it before Start keeps Start from applying
        // it again.
        if (setUpFin) return;
        setUpFin = true;

        if (IsYou)
        {
            // Without a YouManager instance the player's character is left unconfigured.
            if (YouManager.Instance)
            {
                IsFemale = YouManager.Instance.IsFemale;
                if (IsFemale) CurrentCharacter.ResetSkin();
                if (YouManager.Instance.YouSetup != null)
                    CurrentCharacter.SetCharacterSetup(YouManager.Instance.YouSetup);
                else CurrentCharacter.ResetAll();
            }
        }
        else
        {
            if (isRandomStart)
                CurrentCharacter.Randomize(IsFemale);
            else CurrentCharacter.ResetAll();
        }
    }


    public void ChangeGender()
    {
        // Only the newly current model gets Setup; the other model is left alone.
        IsFemale = !IsFemale;
        CurrentCharacter.Setup();
    }


    public void SaveToFile()
    {
        CurrentCharacter.SaveToFile("");
    }

    public void HitSun()
    {
        CurrentCharacter.SetMouthOpen(100f);
        CurrentCharacter.SetFaceShape(FaceShapeType.Eye_Close, 80f);
    }
    public void SetMouthOpen(float weight) => CurrentCharacter.SetMouthOpen(weight);

}
