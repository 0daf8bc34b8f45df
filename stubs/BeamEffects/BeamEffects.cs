// Stand-in for the beam-effects asset (BeamParam, BeamWave) used by KoalaBeam: plain, keeps values.
using UnityEngine;

public class BeamParam : MonoBehaviour
{
    public Color BeamColor = Color.white;
    public float Scale = 1f;
    public bool bEnd;

    // Takes the look of another beam.
    public void SetBeamParam(BeamParam p)
    {
        BeamColor = p.BeamColor;
        Scale = p.Scale;
    }
}

public class BeamWave : MonoBehaviour
{
    public Color col = Color.white;
}
