/*
 * Draws a LineRenderer from this object to the warp target of the parent GimmickBlock, with both
 * ends placed on the plane z = −0.6.
 */
using UnityEngine;

public class DrawWarpLine : MonoBehaviour
{
    public void DrawLine()
    {
        LineRenderer line = GetComponent<LineRenderer>();
        Vector3 parentPos = GetComponentInParent<GimmickBlock>().GetWarpToObj().transform.position;
        Vector3[] pos = { new Vector3(this.transform.position.x, this.transform.position.y, -0.6f), new Vector3(parentPos.x, parentPos.y, -0.6f)};

        line.SetPositions(pos);
    }

}
