/*
 * Links the deer to two kinds of riding: Rider3rdPerson for animal mounts and DVehicleChecker for
 * vehicles. DInputManager forwards button presses here, and each handler checks which ride is
 * active before setting flags or triggers on the mount's animal. A dragon gets up, down, fly and
 * fire flags that stay set while the buttons are held. UpdateMe refreshes the ride and get-off
 * buttons from both sources every update.
 */
using MalbersAnimations.HAP;
using MoreMountains.HighroadEngine;
using UnityEngine;

//鹿が Mountable に乗る処理
public class DRider : UpdateFromEx
{
    [SerializeField]
    public DVehicleChecker DVehicleCheckerScript;
    [SerializeField]
    public Rider3rdPerson Rider3rdPersonScript;

    [SerializeField]
    private Collider deerCollisionBox;


    /// <summary>
    /// True when either a vehicle or an animal ride allows getting off; DStatus uses this to
    /// dismount on death.
    /// </summary>
    public bool CanDismount => DVehicleCheckerScript.IsRiding || Rider3rdPersonScript.CanDismount;

    private Transform characterTransform, riderTransform;

    private void Start()
    {
        characterTransform = DeeeerManager.Instance.HeadControllerScript.transform;
        riderTransform = DeeeerManager.Instance.DRiderScript.transform;
    }

    public override void UpdateMe()
    {
        Update_UI();
    }

    //乗り物に乗っているときのハンドル操作
    public void Update_Rider(Vector2 leftStick)
    {
        // The stick steers only while in a vehicle; on an animal this does nothing.
        if (DVehicleCheckerScript.IsRiding)
        {
            InputManager.Instance.Update_Handle(leftStick);
        }
    }

    //騎乗ボタンと降りるボタンのUIの on/off
    private void Update_UI()
    {
        bool haveMountTarget = DVehicleCheckerScript.CanRide() || Rider3rdPersonScript.CanMount;
        UIManager.Instance.RideButton.SetActive(haveMountTarget);
        UIManager.Instance.GetOffButton.SetActive(CanDismount);
    }

    //Mount
    //攻撃を一旦離す
    public bool GetButtonDown_Mount()
    {
        // Releases a held dragon fire and stops vibration first. The animal rider is tried before
        // the vehicle, and the first that handles the press returns true.
        GetButtonUp_Attack();
        DInputManager.Vibrate(0, 0);
        if (Rider3rdPersonScript.GetButtonDown_Mount())
        {
            return true;
        }
        if (DVehicleCheckerScript.GetButtonDown_Mount())
        {
            return true;
        }
        return false;
    }

    public void GetButtonDown_Jump()
    {
        // The two checks are independent, so when both hold, both the jump and the up flag are
        // set.
        if (Rider3rdPersonScript.IsRiding)
        {
            Rider3rdPersonScript.Montura.Animal.SetJump();
        }
        if (Rider3rdPersonScript.IsRidingDragon)
        {
            Rider3rdPersonScript.Montura.Animal.Up = true;
        }
    }

    //ドラゴンの時の火炎攻撃
    public void GetButtonDown_Attack()
    {
        if (Rider3rdPersonScript.IsRiding)
        {
            Rider3rdPersonScript.Montura.Animal.Anim.SetTrigger("Attack");
        }
        if (Rider3rdPersonScript.IsRidingDragon)
        {
            // Attack2 stays true until GetButtonUp_Attack, which runs on Attack release or on a
            // Mount press.
            Rider3rdPersonScript.Montura.Animal.Attack2 = true;
        }
    }

    public void GetButtonUp_Attack()
    {
        if (Rider3rdPersonScript.IsRidingDragon)
        {
            Rider3rdPersonScript.Montura.Animal.Attack2 = false;
        }
    }

    public void GetButtonUp_Jump()
    {
        if (Rider3rdPersonScript.IsRidingDragon)
        {
            // Up is cleared on Jump release and Down follows the Human button, but nothing in this
            // class clears Fly.
            Rider3rdPersonScript.Montura.Animal.Up = false;
        }
    }

    public void GetButtonDown_Human()
    {
        if (Rider3rdPersonScript.IsRidingDragon)
        {
            Rider3rdPersonScript.Montura.Animal.Down = true;
        }
    }

    public void GetButtonUp_Human()
    {
        if (Rider3rdPersonScript.IsRidingDragon)
        {
            Rider3rdPersonScript.Montura.Animal.Down = false;
        }
    }

    public void GetButtonDown_Neck()
    {
        if (Rider3rdPersonScript.IsRidingDragon)
        {
            Rider3rdPersonScript.Montura.Animal.Fly = true;
        }
    }

    public void EnableDeerCollisionBox(bool enable)
    {
        deerCollisionBox.enabled = enable;
    }

    public void TimeScaleChange(bool isZero)
    {
        // Disables the mount's animal while time is stopped and enables it again otherwise; it
        // does nothing without a mount or animal.
        Mountable _mountable = Rider3rdPersonScript.Montura;
        if (_mountable && _mountable.Animal)
        {
            _mountable.Animal.enabled = !isZero;
        }
    }
}
