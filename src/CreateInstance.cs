/*
 * Holds one shared T per closed generic type, built once when that type initializes.
 */
using UnityEngine;

public class CreateInstance<T> where T : new()
{
	public GameObject m_GameObject;
	public Transform m_Transf;
	protected static readonly T m_Instance = new T();
	protected CreateInstance(){}

	public static T Instance{ get { return m_Instance;}}
}
