/*
 * Holds inspector references to post-process volumes, a post-process layer, a flare layer and a
 * panel colour, with no behaviour.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class NXPostProcessDisabler : MonoBehaviour
{
    [SerializeField] private System.Collections.Generic.List<PostProcessVolume> _postProcessVolume;
    [SerializeField] private PostProcessLayer _postProcessLayer;
    [SerializeField] private FlareLayer _flareLayer;

    private UnityEngine.UI.Image _diedPanel;
    [SerializeField] private Color _diedPanelColor;
}
