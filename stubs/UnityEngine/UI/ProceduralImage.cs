// Stand-in for the "Procedural UI Image" asset's component: an Image with rounded edges, which
// are not drawn here.
namespace UnityEngine.UI.ProceduralImage
{
    public class ProceduralImage : Image { }
}
