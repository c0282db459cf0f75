using UnityEngine;

public class UvsOffset : MonoBehaviour {
	
	private Material m_material;
	public float m_speed;
	public Vector2 m_direction = Vector2.zero;
	
	// Use this for initialization
	void Start () {
	
		m_material = renderer.material;
	}
	
	// Update is called once per frame
	void Update () {
	
		// Speed is divided by 100 and applied every frame, so scrolling speed depends on frame
		// rate.
		Vector2 offset = new Vector2(m_direction.x * (m_speed / 100.0f),  m_direction.y *(m_speed / 100.0f));
		m_material.mainTextureOffset +=offset;
	}
}
