/*
 * Places every direct child on a circle of `radius` around the local origin in the XY plane.
 * Because the component runs in edit mode and `SetCircle` is called from `OnDrawGizmos`, the
 * layout is reapplied whenever gizmos are drawn.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CircleLayout : MonoBehaviour
{
    public float radius = 3f;
    Vector3 centerPos;
    /// <summary>
    /// Degrees between neighbouring children. With 0, every child lands on the same point.
    /// </summary>
    public float Angle;
    public int ChildCount;
    public float OffsetAngle;

    // Use this for initialization
    void Start()
    {

    }

    void SetCircle()
    {
        centerPos = Vector3.zero;
        ChildCount = transform.childCount;

        for (int i = 0; i < ChildCount; i++)
        {
            // Child i sits at Angle*i + OffsetAngle degrees.
            float x_Pos = centerPos.x + radius * Mathf.Cos((Angle * i + OffsetAngle) * Mathf.Deg2Rad);
            float y_Pos = centerPos.y + radius * Mathf.Sin((Angle * i + OffsetAngle) * Mathf.Deg2Rad);
            transform.GetChild(i).localPosition = new Vector3(x_Pos, y_Pos, 0f);
        }

    }

    void OnDrawGizmos()
    {
        SetCircle();
    }

}
