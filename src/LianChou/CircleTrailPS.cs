/*
 * Orbits trail_go around vecPoint about vecAxis, five degrees every frame.
 */
using UnityEngine;

public class CircleTrailPS : MonoBehaviour
{
	public GameObject trail_go;
	public Vector3 vecPoint; //中心点
	public Vector3 vecAxis; // 转动轴线

	void Start () 
	{
		
	}

	void Update () 
	{
		trail_go.transform.RotateAround(vecPoint, vecAxis, 5);
	}
}
