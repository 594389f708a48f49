/*
 * Moves trail_go clockwise around an fX by fY rectangle centred on this object's local position,
 * at fSpeed units per second, starting from the top-left corner. The corners are recomputed on
 * Start and on OnEnable, so re-enabling the object restarts the loop from top-left. Each Update
 * checks the edges in order and steps along the first one that matches, with z forced to 0.
 */
using UnityEngine;

public class CudeTrailPS : MonoBehaviour 
{
	public GameObject trail_go;
	public float fX = 5.0f;
	public float fY = 2.0f;
	public float fSpeed = 2.0f;
	private Vector3 posLeftTop;
	private Vector3 posRightTop;
	private Vector3 posLeftBottom;
	private Vector3 posRightBottom;

	void Start()
	{
		// With fX 5 and fY 2 at the origin, the top-left corner is (-2.5, 1) and the bottom-right
		// is (2.5, -1).
		posLeftTop = new Vector3(transform.localPosition.x - fX / 2.0f, transform.localPosition.y + fY / 2.0f, 0);
		posRightTop = new Vector3(transform.localPosition.x + fX / 2.0f, transform.localPosition.y + fY / 2.0f, 0);
		posLeftBottom = new Vector3(transform.localPosition.x - fX / 2.0f, transform.localPosition.y - fY / 2.0f, 0);
		posRightBottom = new Vector3(transform.localPosition.x + fX / 2.0f, transform.localPosition.y - fY / 2.0f, 0);
		trail_go.transform.localPosition = posLeftTop;
	}

	void OnEnable()
	{
		posLeftTop = new Vector3(transform.localPosition.x - fX / 2.0f, transform.localPosition.y + fY / 2.0f, 0);
		posRightTop = new Vector3(transform.localPosition.x + fX / 2.0f, transform.localPosition.y + fY / 2.0f, 0);
		posLeftBottom = new Vector3(transform.localPosition.x - fX / 2.0f, transform.localPosition.y - fY / 2.0f, 0);
		posRightBottom = new Vector3(transform.localPosition.x + fX / 2.0f, transform.localPosition.y - fY / 2.0f, 0);
		trail_go.transform.localPosition = posLeftTop;
	}

	void Update()
	{
		if (trail_go.transform.localPosition.x < (transform.localPosition.x + fX / 2.0f) && trail_go.transform.localPosition.y >= (transform.localPosition.y + fY / 2.0f))
		{
			// Top edge, moving right. With fSpeed 2 and a deltaTime of 0.02, each step is 0.04, so
			// a 5-unit edge takes about 125 frames.
			trail_go.transform.localPosition = new Vector3(trail_go.transform.localPosition.x + fSpeed * Time.deltaTime,
															trail_go.transform.localPosition.y,
															0);
		}
		else if (trail_go.transform.localPosition.x >= (transform.localPosition.x + fX / 2.0f) && trail_go.transform.localPosition.y >= (transform.localPosition.y - fY / 2.0f))
		{
			// Right edge, moving down. The point may pass a corner by up to one step before the
			// next branch takes over.
			trail_go.transform.localPosition = new Vector3(trail_go.transform.localPosition.x,
															trail_go.transform.localPosition.y - fSpeed * Time.deltaTime,
															0);
		}
		else if (trail_go.transform.localPosition.x >= (transform.localPosition.x - fX / 2.0f) && trail_go.transform.localPosition.y <= (transform.localPosition.y - fY / 2.0f))
		{
			// Bottom edge, moving left.
			trail_go.transform.localPosition = new Vector3(trail_go.transform.localPosition.x - fSpeed * Time.deltaTime,
															trail_go.transform.localPosition.y,
															0);
		}
		else if (trail_go.transform.localPosition.x <= (transform.localPosition.x - fX / 2.0f) && trail_go.transform.localPosition.y <= (transform.localPosition.y + fY / 2.0f))
		{
			// Left edge, moving up until the y test of the first branch holds again.
			trail_go.transform.localPosition = new Vector3(trail_go.transform.localPosition.x,
															trail_go.transform.localPosition.y + fSpeed * Time.deltaTime,
															0);
		}
	}
}
