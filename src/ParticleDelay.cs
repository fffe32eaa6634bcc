/*
 * Copies m_delayTime into a private field at start, in edit mode as well; Update does nothing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParticleDelay : MonoBehaviour {
	public float m_delayTime;
	private float m_preDelay = -1;
	// Use this for initialization
	void Start () {
        m_preDelay = m_delayTime;
	}

    void Update()
    {
      
    }
}
