/*
 * Beam emitter that, once BeamStart runs, keeps turning to face a helper object that slides toward
 * the DHitboxScript target. BeamStart spawns a wave effect in the beam's colour and a shot object
 * parented here, which takes this object's BeamParam settings. BeamFinish marks the shot as ending
 * and stops the tracking, so it must follow a BeamStart.
 */
using UnityEngine;

public class KoalaBeam : UpdateFromEx
{
    [SerializeField] private float speed = 1;
    [SerializeField] private bool isLookDeer = true;
    private Transform target;

    public GameObject Shot2;
    public GameObject Wave;

    public float Disturbance;
    public int ShotType;

    private GameObject NowShot;


    private GameObject targetObj;
    private bool isStarted;

    public override void UpdateMe()
    {
        if (!isStarted)
        {
            return;
        }

        if (!isLookDeer)
        {
            return;
        }

        // Each update moves the helper by speed × deltaTime of the remaining gap. For example,
        // speed 1 at 0.02 s closes 2% per frame, so the beam sweeps in and lags behind a moving
        // target.
        Vector3 newPos = Vector3.Lerp(targetObj.transform.position, target.position, Time.deltaTime * speed);
        targetObj.transform.position = newPos;
        transform.LookAt(targetObj.transform);
    }

    public void BeamStart()
    {
        target = DeeeerManager.Instance.DHitboxScript.transform;

        // The helper is created once and reused for later beams.
        if (!targetObj)
        {
            targetObj = new GameObject("Beam Target Object");
        }

        var waveObject = Instantiate(Wave, transform.position, transform.rotation);
        var wave_Param = waveObject.GetComponent<BeamWave>();
        wave_Param.col = GetComponent<BeamParam>().BeamColor;
        NowShot = Instantiate(Shot2, transform.position, transform.rotation);
        NowShot.transform.parent = this.transform;
        var beamParam = GetComponent<BeamParam>();
        Vector3 scale = new Vector3(beamParam.Scale, beamParam.Scale, beamParam.Scale);
        NowShot.transform.localScale = scale;
        NowShot.GetComponent<BeamParam>().SetBeamParam(beamParam);
        isStarted = true;

        // The helper starts 5 units behind the target's facing, so the sweep begins away from the
        // target.
        targetObj.transform.position = target.transform.position - target.transform.forward * 5;
    }

    public void BeamFinish()
    {
        NowShot.GetComponent<BeamParam>().bEnd = true;
        isStarted = false;
    }
}
