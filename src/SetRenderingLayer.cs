using UnityEngine;

/// <summary>
/// Makes Start run in the editor too, so the sort order shows without playing.
/// </summary>
[ExecuteInEditMode]
public class SetRenderingLayer : MonoBehaviour
{
    //Just sets the rendering layer. E.g. so it's behind something.
    public string sortingLayer;
    public int sortingOrder;
    void Start()
    {
        GetComponent<Renderer>().sortingLayerName = sortingLayer;
        GetComponent<Renderer>().sortingOrder = sortingOrder;
    }
}
