/*
 * Runs mouth and laser animations for a row of N characters. Each character has an Arbor state
 * machine in LaserFSMs and a CharacterCustomController in CCCs. The MouthOpen and LaserStart
 * overloads without arguments step through the characters one call at a time, with separate
 * cursors that wrap to 0 past N. Per-character flags set the direction, and UpdateMe eases each
 * mouth weight toward 0 or 100.
 */
using UnityEngine;
using Arbor;
using System.Collections.Generic;
using System.Collections;

public class MouseLaserController : UpdateFromEx
{
    [SerializeField] List<ArborFSM> LaserFSMs;
    [SerializeField] List<CharacterCustomController> CCCs;    // 口パク

    /// <summary>
    /// Both lists are indexed up to N - 1, so they need at least N entries.
    /// </summary>
    private const int N = 10;       // キャラの人数
    int currentIndex_Mouth = 0;
    int currentIndex_Laser = 0;

    //  口パク -------------
    bool[] MouthOpenFlags = new bool[N];
    float[] MouthWeights = new float[N];
    /// <summary>
    /// At 200 units per second, a mouth goes from shut (0) to fully open (100), or back, in half a
    /// second.
    /// </summary>
    float mouthSpeed = 200;

    //  口パク -------------

    void Start()
    {
        for (int i = 0; i < N; i++)
        {
            MouthOpenFlags[i] = false;
            MouthWeights[i] = 0;
        }
    }

    public override void UpdateMe()
    {
        // A mouth at rest still gets SetMouthOpen every frame, since the bounds checks include 0
        // and 100.
        for (int i = 0; i < N; i++)
        {
            // Adding and then clamping keeps the weight at 100 at most, so the <= 100 test keeps
            // it pinned open while the flag is set.
            if (MouthOpenFlags[i] && MouthWeights[i] <= 100)
            {
                MouthWeights[i] += mouthSpeed * Time.deltaTime;
                MouthWeights[i] = Mathf.Min(100, MouthWeights[i]);
                CCCs[i].SetMouthOpen(MouthWeights[i]);
            }
            else if (!MouthOpenFlags[i] && MouthWeights[i] >= 0)
            {
                MouthWeights[i] -= mouthSpeed * Time.deltaTime;
                MouthWeights[i] = Mathf.Max(0, MouthWeights[i]);
                CCCs[i].SetMouthOpen(MouthWeights[i]);
            }
        }
    }

    public void ResetIndex()
    {
        currentIndex_Mouth = 0;
        currentIndex_Laser = 0;
    }

    public void Finish()
    {
        foreach (ArborFSM aFsm in LaserFSMs)
        {
            State idle = aFsm.FindState("Idle");
            aFsm.Transition(idle);
        }
    }

    public void MouthOpenBlackHole()
    {
        MouthOpenFlags[0] = true;
    }

    public void MouthOpen()
    {
        SoundManager.PlaySound_Soft(36, 1);
        MouthOpen(currentIndex_Mouth);
    }

    public void MouthClose()
    {
        StartCoroutine(MouthClose(currentIndex_Mouth));
    }

    public void LaserStart()
    {
        SoundManager.PlaySound_Soft(37, 1);
        LaserStart(currentIndex_Laser);
    }

    public void MouthOpen(int index)
    {
        // The wrap is checked before use, so the eleventh call reaches index 10, which becomes 0,
        // and the cursor is then stored as 1.
        if (index >= N)
        {
            index = 0;
        }

        MouthOpenFlags[index] = true;

        State openMouth = LaserFSMs[index].FindState("OpenMouse");
        LaserFSMs[index].Transition(openMouth);

        // The cursor saves the next index, not the one just used, so MouthClose without arguments
        // closes the character after the last opened one.
        index++;
        currentIndex_Mouth = index;
    }

    public IEnumerator MouthClose(int index)
    {
        yield return new WaitForSeconds(1);
        MouthOpenFlags[index] = false;
    }

    public void LaserStart(int index)
    {
        if (index >= N)
        {
            index = 0;
        }

        State laserStart = LaserFSMs[index].FindState("LaserStart");
        LaserFSMs[index].Transition(laserStart);
        // The mouth snaps fully open here without the flag being set, so UpdateMe starts closing
        // it on the next frame unless the flag was already on. The coroutine clears the flag a
        // second later.
        MouthWeights[index] = 100;
        StartCoroutine(MouthClose(index));

        index++;
        currentIndex_Laser = index;
    }

    /// <summary>
    /// Plays the sound once, then opens every mouth; the loop moves the shared cursor, so it ends
    /// at N.
    /// </summary>
    public void MouthOpenAll()
    {
        SoundManager.PlaySound(36, 1);
        for (int i = 0; i < N; i++)
        {
            MouthOpen(i);
        }
    }

    public void LaserStartAll()
    {
        SoundManager.PlaySound(37, 1);
        for (int i = 0; i < N; i++)
        {
            LaserStart(i);
        }
    }
}
