/*
 * Enemy whose TV screen, material slot 1, cycles through the entries of TVManData. Setup waits
 * until the first UpdateMe, which reads the data and starts on a random entry. After that, every
 * TVChangeInterval seconds, it moves to the next entry and wraps at the end. Each change shows the
 * noise material for TVNoiseTime before the new screen. Taking damage plays the voice of the
 * current entry.
 */
using System.Collections;
using UnityEngine;

public class TVMan : EnemyController
{
    [SerializeField]
    private MeshRenderer tvMeshRenderer;

    private int currentTVIndex;
    private float lastChangedTime;
    private TVManData tVManData;
    private bool isInitialized;
    private void Awake()
    {
        order = 2;
    }

    void Initialize()
    {
        isInitialized = true;
        tVManData = ScriptableObjectManager.TVManData;
        lastChangedTime = Time.time;
        StartCoroutine(ChangeTV(true));
    }

    public override void UpdateMe()
    {
        if (!isInitialized)
        {
            Initialize();
        }

        float t = Time.time;

        // The timer restarts when the noise begins, so the interval counts from the start of each
        // change.
        if (t - lastChangedTime > tVManData.TVChangeInterval)
        {
            lastChangedTime = t;
            StartCoroutine(ChangeTV(false));
        }
    }

    public override void GetDamage(float damage)
    {
        base.GetDamage(damage);
        PlayVoice();
    }

    public void PlayVoice()
    {
        SoundManager.PlaySound_OneShot_Soft(tVManData.TVManAssets[currentTVIndex].TVoice);
    }

    IEnumerator ChangeTV(bool isRandom)
    {
        var materials = tvMeshRenderer.materials;
        // Reading Renderer.materials yields per-renderer instances, so the slot-1 instance is
        // destroyed before it is replaced.
        Destroy(materials[1]);
        materials[1] = tVManData.TVNoiseMaterial;

        tvMeshRenderer.materials = materials;

        // During the noise, currentTVIndex still points at the old entry, so PlayVoice plays the
        // previous voice.
        yield return new WaitForSeconds(tVManData.TVNoiseTime);

        if (isRandom)
        {
            currentTVIndex = Random.Range(0, tVManData.TVManAssets.Count);
        }
        else
        {
            currentTVIndex++;

            // With three assets, index 2 advances to 3, which wraps to 0.
            if (currentTVIndex >= tVManData.TVManAssets.Count)
            {
                currentTVIndex = 0;
            }
        }

        materials = tvMeshRenderer.materials;
        Destroy(materials[1]);
        materials[1] = tVManData.TVManAssets[currentTVIndex].TMaterial;

        tvMeshRenderer.materials = materials;
    }
}
