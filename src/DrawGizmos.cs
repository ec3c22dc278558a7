/*
 * Marks its object's position in the editor with a small green sphere.
 */
using UnityEngine;

public class DrawGizmos : MonoBehaviour 
{
	void Start () 
    {
	
	}
	
	void Update () 
    {
	
	}

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(transform.position, 0.2f);
    }
}
