using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
	public float acceleration;
	public Renderer motionVectorRenderer;

	Rigidbody m_Rigidbody;

	// Use this for initialization
	void Start()
	{
		m_Rigidbody = GetComponent<Rigidbody>();
		m_Rigidbody.maxAngularVelocity = 100;
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetKey(KeyCode.UpArrow))
		{
			m_Rigidbody.AddRelativeTorque(new Vector3(-1 * acceleration, 0, 0), ForceMode.Acceleration);
		}
		else if (Input.GetKey(KeyCode.DownArrow))
        {
			m_Rigidbody.AddRelativeTorque(new Vector3(1 * acceleration, 0, 0), ForceMode.Acceleration);		
		}


		// Spin speed is divided by 100 and clamped to ±0.25, so any x spin of 25 rad/s or more
		// saturates the shader value.
		var w = -m_Rigidbody.angularVelocity.x / 100;
		if (motionVectorRenderer)
			motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(w, -0.25f, 0.25f));
	}

	// “Uniforms” class defines shader uniform properties (just a shortcut for shader.PropertyToID)
	static class Uniforms
	{
		/// <summary>
		/// The property ID is looked up once, so the per-frame SetFloat avoids a string lookup.
		/// </summary>
		internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
	}
}
