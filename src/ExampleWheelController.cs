using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
	public float acceleration;
	public Renderer motionVectorRenderer;

	Rigidbody m_Rigidbody;

	void Start()
	{
		m_Rigidbody = GetComponent<Rigidbody>();
		// Raised so spin can reach the 100 that the motion amount below divides by.
		m_Rigidbody.maxAngularVelocity = 100f;
	}

	void Update()
	{
		if (Input.GetKey(KeyCode.UpArrow))
		{
			// Up arrow torques around negative local x, which the sign flip below turns into a
			// positive motion amount.
			m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
		}
		else if (Input.GetKey(KeyCode.DownArrow))
		{
			m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);
		}

		// For example, -25 rad/s gives 0.25, the top of the clamp that follows.
		float motionAmount = -m_Rigidbody.angularVelocity.x / 100f;

		// This is a handy trick to determine how "intense" the motion
		// vector effects should be, and it has some flaws but it works
		// quite well for demo purpose in our case
		// You don't need to do that in your own project
		if (motionVectorRenderer)
			motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motionAmount, -0.25f, 0.25f));
	}

	static class Uniforms
	{
		internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
	}
}
