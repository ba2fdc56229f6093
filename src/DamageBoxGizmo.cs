/*
 * Draws the outline of the attached 2D collider in the Scene view so a damage area can be seen
 * while editing. OnEnable, which also runs in edit mode because of ExecuteInEditMode, checks for a
 * BoxCollider2D first and only then for a CircleCollider2D, caching the one it finds and setting
 * isBoxCollider. On each repaint OnDrawGizmos reads that collider's current size, offset or
 * radius, so inspector edits show at once, and restores the previous gizmo color and matrix when
 * done.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DamageBoxGizmo : MonoBehaviour
{
    private BoxCollider2D boxCollider2D;
    private CircleCollider2D circleCollider2D;
    private bool isBoxCollider;
    public Color m_Color = Color.red;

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
        // With the local-to-world matrix, the collider's local offset and size can be used as they
        // are, and Gizmos applies the object's position, rotation and scale.
        Gizmos.matrix = transform.localToWorldMatrix;
        Color preColor = Gizmos.color;
        Gizmos.color = m_Color;
        if (isBoxCollider)
        {
            size = boxCollider2D.size;
            offset = boxCollider2D.offset;
            // The four lines walk the rectangle's bottom, right, top and left edges; e.g. size (2,
            // 1) with offset (0.5, 0) gives corners from (-0.5, -0.5) to (1.5, 0.5).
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
        }
        else if (circleCollider2D != null)
        {
            offset = circleCollider2D.offset;
            // The circle is drawn as a wire sphere centered on the collider offset.
            Gizmos.DrawWireSphere(offset, circleCollider2D.radius);
        }
        Gizmos.color = preColor;
        Gizmos.matrix = mat;
    }
}
