/*
 * Runs the first-play tutorial as a sequence of steps tracked by currentIndex, which stays -1
 * until the panel opens three seconds after Start. Each frame, Update runs the check for the
 * current step. A passed check calls Clear with its step number, and Next ticks that step's check
 * mark, scrolls the list and moves on. After the last check mark, the done flag is saved and the
 * panel closes five seconds later. When the flag is already saved, the panel is hidden and the
 * component is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using AdvancedCustomizableSystem;

public class TutorialManager : SingletonMonoBehaviour<TutorialManager>
{

    public bool IsPlayingTutorial;

    void Start()
    {
        if (!SaveDataManager.Instance.Load(SaveKeyUtility.TutorialDone, false))
        {
            IsPlayingTutorial = true;
            UIManager.Instance.ThirilLevel.gameObject.SetActive(false);
            StartCoroutine(WaitAndOpen());
        }
        else
        {
            UIManager.Instance.TutorialPanel.gameObject.SetActive(false);
            enabled = false;
            return;
        }


        // Check marks start hidden and appear one per cleared step.
        foreach (var cm in CheckMarks)
        {
            cm.SetActive(false);
        }
        hitBox = DeeeerManager.Instance.DHitboxScript.transform;
        // Baseline for the move step, taken from the deer's hitbox at Start.
        firstPosition = hitBox.position;
        head = DeeeerManager.Instance.HeadControllerScript;
    }

    IEnumerator WaitAndOpen()
    {

        yield return new WaitForSeconds(3);
        UIManager.Instance.TutorialPanel.SetActive(true);
        currentIndex = 0;
    }

    void Update()
    {
        if (currentIndex == 0)
        {
            Check_Move();
        }
        if (currentIndex == 1)
        {
            Check_Jump();
        }
        if (currentIndex == 2)
        {
            Check_Human();
        }
        if (currentIndex == 3)
        {
            Check_Attack();
        }
        if (currentIndex == 4)
        {
            Check_Neck();
        }
    }
    void Check_Move()
    {
        // Cleared once the hitbox is more than 3 units from where it started.
        if (Vector3.Distance(hitBox.position, firstPosition) > 3) Clear(0);
    }
    void Check_Jump()
    {
        if (InputUtility.GetButtonDown("Jump"))
        {
            Clear(1);
        }
    }

    float humanTime;
    void Check_Human()
    {
        if (InputUtility.GetButton("Human"))
        {
            // Needs the Human button held with the stick off centre for over 2 seconds in a row;
            // letting go of either resets the timer.
            if (InputUtility.LeftStick.x != 0 || InputUtility.LeftStick.y != 0)
            {
                humanTime += Time.deltaTime;
                if (humanTime > 2) Clear(2);
                return;
            }
        }
        humanTime = 0;
    }

    void Check_Attack()
    {
        if (InputUtility.GetButtonDown("Attack"))
        {
            Clear(3);
        }
    }

    void Check_Break()
    {
    }
    float stuckTime;
    void Check_Neck()
    {
        if (head.IsStuck)
        {
            stuckTime += Time.deltaTime;
            // The head must stay stuck for over 0.3 seconds without a break.
            if (stuckTime > 0.3f) Clear(4);
        }
        else
        {
            stuckTime = 0;
        }
    }
    [SerializeField] RectTransform content;
    [SerializeField] float h = 95;
    [SerializeField] float duration = 1;

    [SerializeField] List<GameObject> CheckMarks;

    int currentIndex = -1;

    public void Next()
    {
        var cm = CheckMarks[currentIndex];
        cm.SetActive(true);

        cm.transform
          .DOPunchScale(Vector3.one * 0.7f, 0.1f)
          .OnComplete(() => cm.transform.localScale = Vector3.one);

        // Uses the index before it is incremented, so clearing step 0 scrolls to 0, step 1 to h
        // (95 by default) and step 2 to 190.
        content.DOLocalMoveY(
            endValue: h * (currentIndex)
            , duration: duration);

        currentIndex++;

        // Completion depends on CheckMarks.Count, not on the five checks in Update.
        if (currentIndex >= CheckMarks.Count)
        {
            TutorialDone();
        }
        else
        {
            SoundManager.PlaySound_PitchRandom(5, 10);
        }


    }

    HeadController head;
    Transform hitBox;

    Vector3 firstPosition;

    void TutorialDone()
    {
        IsPlayingTutorial = false;
        UIManager.Instance.ThirilLevel.SetActive(true);
        SoundManager.PlaySound(7, 1);
        SaveDataManager.Instance.Save(SaveKeyUtility.TutorialDone, true);
        StartCoroutine(WaitAndClose());
    }

    IEnumerator WaitAndClose()
    {
        yield return new WaitForSeconds(5f);
        UIManager.Instance.TutorialPanel.SetActive(false);
    }

    public void Clear(int index)
    {
        // Ignores clears for any step other than the current one, so a repeated or early clear
        // does nothing.
        if (currentIndex == index)
        {
            Next();
        }
    }

}
