/*
 * Points and sizes an aim arrow. SetRotationNPower turns a 2D direction into a yaw with a fixed
 * small tilt, and maps a power of 0 to 1 onto the tip's width and a green-to-red colour. Each half
 * runs only when its input differs from the previous call. The arrow starts hidden.
 */
using UnityEngine;

public class CAimArrow : CObject {

	public GameObject m_ArrowTip;	
	public Material m_ArrowMaterial;
	public SkinnedMeshRenderer m_ArrowRenderer;

	public float m_fMinWidth = 1.0f;
	public float m_fMaxWidth = 2.0f;

	Vector2 m_vecPreviousDirection;
	float m_fPrevPower;

	protected override void OnStart() {
		base.OnStart();
		SetArrow(false);
	}

	public void SetArrow(bool a_Active) {
		m_ArrowRenderer.gameObject.active = a_Active;
	}

	public void SetRotationNPower( Vector2 vPointA, float a_power ) {
		if( m_vecPreviousDirection != vPointA ) {
       		// Measures the angle from +y instead of +x and wraps it into 0..2π. For example, (0,1)
       		// gives 0 here, which becomes a yaw of 180 degrees after the next step.
       		float a = Mathf.Atan2( vPointA.y, vPointA.x ) - (Mathf.PI / 2);
			if(a < 0.0f) {
				a+= Mathf.PI*2.0f;
			}
			
			a = (Mathf.Rad2Deg*a) + 180.0f;
			transform.rotation = Quaternion.Euler(new Vector3(6.43f ,a , 0 ));
			m_vecPreviousDirection = vPointA;
		}

		if(m_fPrevPower != a_power) {
			float width = Mathf.Lerp(m_fMinWidth,m_fMaxWidth, a_power);
			Color col = Color.Lerp(Color.green, Color.red, a_power);

			m_ArrowMaterial.SetColor("_Color",col);

			Vector3 scale = m_ArrowTip.transform.localScale;
			scale.y = width;
			m_ArrowTip.transform.localScale = scale;
			m_fPrevPower = a_power;
		}
	}
}
