using UnityEngine;

//! The one T in the scene, found the first time it is asked for.
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T m_instance;

	public static T Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = FindObjectOfType<T>();
			}
			return m_instance;
		}
	}
}
