/*
 * Draws the camera path as red lines between consecutive shot positions of this object's
 * MasterCamera, which is fetched once and cached.
 */
using UnityEngine;

public class visualWaypoint : MonoBehaviour
{
	private MasterCamera mc;

	private void OnDrawGizmos()
	{
		if (mc == null)
			mc = transform.GetComponent<MasterCamera>();

		Gizmos.color = Color.red;

        for (int i = 0; i < mc.m_CameraShotsPosition.Count -1; i++)
            Gizmos.DrawLine(mc.m_CameraShotsPosition[i], mc.m_CameraShotsPosition[i + 1]);
	}
}
