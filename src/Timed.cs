/*
 * Raises the material's _Amount float from 0 at m_fDestruktionSpeed per second and wraps it back
 * to 0 at 1.5; for example, speed 0.1 repeats the cycle every 15 seconds.
 */
using UnityEngine;

public class Timed : MonoBehaviour
{
	public Material m_Mat;
	public float m_fTime = 0; 
	public float m_fDestruktionSpeed = 0.1f;
	void Start () 
	{
		m_Mat = GetComponent<Renderer>().material;
	}
	 
	// Update is called once per frame
	void Update () 
	{
		m_fTime += Time.deltaTime * m_fDestruktionSpeed;
		
		if (m_fTime >= 1.5)
		{
			m_fTime = 0;
		}


		m_Mat.SetFloat("_Amount", m_fTime);
	}
}
