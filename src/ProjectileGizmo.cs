/*
 * Shows a projectile's 2D collider in the Scene view, green by default. OnEnable runs in edit mode
 * too because of ExecuteInEditMode, and caches a BoxCollider2D if one exists, otherwise a
 * CircleCollider2D. Each OnDrawGizmos call reads the collider's current values, so inspector
 * changes appear immediately. The gizmo color and matrix are saved first and restored at the end.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ProjectileGizmo : MonoBehaviour
{
    private BoxCollider2D boxCollider2D;
    private CircleCollider2D circleCollider2D;
    private bool isBoxCollider;
    public Color m_Color = Color.green;

    private Vector2 size;
    private Vector2 offset;
    private Vector3 beginPoint, endPoint;

    void OnEnable()
    {
        if (transform.HasComponent<BoxCollider2D>())
        {
            boxCollider2D = GetComponent<BoxCollider2D>();
            isBoxCollider = true;
        }
        else if (transform.HasComponent<CircleCollider2D>())
        {
            circleCollider2D = GetComponent<CircleCollider2D>();
            isBoxCollider = false;
        }
    }

    void OnDrawGizmos()
    {
        // 保存变量
        Matrix4x4 mat = Gizmos.matrix;
        // Drawing in local space lets the collider's own offset, size and radius be used directly,
        // with the object's scale and rotation applied.
        Gizmos.matrix = transform.localToWorldMatrix;
        Color preColor = Gizmos.color;
        Gizmos.color = m_Color;
        if (isBoxCollider)
        {
            size = boxCollider2D.size;
            offset = boxCollider2D.offset;
            // Corners are offset plus or minus half the size; e.g. size (1, 4) and offset (0, 0)
            // give edges at x = ±0.5 and y = ±2.
            beginPoint = new Vector3(offset.x - size.x / 2, offset.y - size.y / 2, 0);
            endPoint = new Vector3(offset.x + size.x / 2, offset.y - size.y / 2, 0);
            Gizmos.DrawLine(beginPoint, endPoint);
            beginPoint = new Vector3(offset.x + size.x / 2, offset.y - size.y / 2, 0);
            endPoint = new Vector3(offset.x + size.x / 2, offset.y + size.y / 2, 0);
            Gizmos.DrawLine(beginPoint, endPoint);
            beginPoint = new Vector3(offset.x + size.x / 2, offset.y + size.y / 2, 0);
            endPoint = new Vector3(offset.x - size.x / 2, offset.y + size.y / 2, 0);
            Gizmos.DrawLine(beginPoint, endPoint);
            beginPoint = new Vector3(offset.x - size.x / 2, offset.y + size.y / 2, 0);
            endPoint = new Vector3(offset.x - size.x / 2, offset.y - size.y / 2, 0);
            Gizmos.DrawLine(beginPoint, endPoint);
        }else if (circleCollider2D != null)
        {
            offset = circleCollider2D.offset;
            // A circle collider is drawn as a filled sphere, not as an outline.
            Gizmos.DrawSphere(offset, circleCollider2D.radius);
        }
        Gizmos.color = preColor;
        Gizmos.matrix = mat;
    }
}
