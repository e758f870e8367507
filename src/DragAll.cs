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

    // Update is called once per frame
    void Update()
    {
        Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // A press picks up the word under the cursor; only words lie on movableLayers.
        if (Input.GetMouseButtonDown(0))
        {
            Collider2D hit = Physics2D.OverlapPoint(mouse, movableLayers);
            if (hit != null)
            {
                dragging = hit.transform;
                offset = dragging.position - mouse;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            dragging = null;
        }
        // While held, the word keeps its place relative to the cursor.
        if (dragging != null)
        {
            dragging.position = mouse + offset;
        }
    }
}
