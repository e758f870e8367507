using UnityEngine;

/// <summary>
/// Its dragging field is null whenever no word is being held; WordInteract waits for that before
/// acting.
/// </summary>
public class DragAll : MonoBehaviour
{
    public Transform dragging;
    private Vector3 offset;

    [SerializeField] private LayerMask movableLayers;
}
