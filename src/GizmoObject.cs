using UnityEngine;
 
public class GizmoObject : MonoBehaviour
{
    public Color GColor = Color.white;
    public float GSize = 1f;
 
 
    void OnDrawGizmos()
    {
        Gizmos.color = GColor;
        // Ray is half a unit long in the object's forward direction, drawn before the matrix
        // changes so it stays in world space.
        Vector3 direction = transform.TransformDirection(Vector3.forward) / 2f;
        Gizmos.DrawRay(transform.position, direction);
        Matrix4x4 rotationMatrix = Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one * GSize);
        Gizmos.matrix = rotationMatrix;
        // The matrix already scales by GSize, so the unit cube is drawn at GSize in world size.
        Gizmos.DrawCube(Vector3.zero, Vector3.one);
    }
}
