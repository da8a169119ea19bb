using UnityEngine;

/// <summary>
/// Layout runs from OnDrawGizmos, so it updates in the editor and only while gizmos are drawn.
/// </summary>
[ExecuteInEditMode]
public class CircleLayout : MonoBehaviour
{
    public float radius = 3f;
    Vector3 centerPos;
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
            // Child i sits at Angle*i + OffsetAngle degrees. 3.14/180 is a rough
            // degrees-to-radians factor, so large angles drift slightly.
            float x_Pos = centerPos.x + radius * Mathf.Cos((Angle * i + OffsetAngle) * 3.14f / 180);
            float y_Pos = centerPos.y + radius * Mathf.Sin((Angle * i + OffsetAngle) * 3.14f / 180);
            transform.GetChild(i).localPosition = new Vector3(x_Pos, y_Pos, 0f);
        }

    }

    void OnDrawGizmos()
    {
        SetCircle();
    }

}
